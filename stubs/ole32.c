/* Stand-in for the COM runtime (ole32's CoCreateInstance) and the PLC simulator's COM
   server, which these machines lack: it serves one simulated CPU through IS7ProSim's vtable. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef int HR;
typedef unsigned short *BSTR;
typedef struct { unsigned short vt, r1, r2, r3; union { unsigned char b; short i; int l; } u; } VAR;
#define OK 0
#define E_NOTIMPL ((HR)0x80004001)
#define E_FAIL ((HR)0x80004005)
#define E_INVALIDARG ((HR)0x80070057)
enum { VT_I2 = 2, VT_I4 = 3, VT_BOOL = 11, VT_UI1 = 17, VT_UI2 = 18, VT_UI4 = 19 };

static struct { unsigned char in[256], out[256], flags[256], db[16][256]; } mem;
static int refs, connected, running, paused, mode, startup, notify;
static const struct { unsigned d1; unsigned short d2, d3; unsigned char d4[8]; } clsid =
    { 0x83CC0D83, 0xFEDA, 0x11D1, { 0xBE, 0x76, 0x00, 0x60, 0xB0, 0x68, 0x16, 0xCF } };

static void scan(void) { if (running && !paused) memcpy(mem.out, mem.in, 256); }

static int width(int type) { return type == 1 || type == 2 ? 1 : type == 3 ? 2 : type == 4 ? 4 : 0; }

/* Reads and writes of an area; a is NULL where the address names none. */
static HR rd(unsigned char *a, int byte, int bit, int type, VAR *v)
{
    int w = width(type), i;
    unsigned x = 0;
    if (!connected) return E_FAIL;
    if (!a || !w || byte < 0 || byte + w > 256 || (type == 1 && (bit < 0 || bit > 7))) return E_INVALIDARG;
    for (i = 0; i < w; i++) x = x << 8 | a[byte + i];
    if (type == 1) { v->vt = VT_BOOL; v->u.i = -(x >> bit & 1); }
    else if (w == 1) { v->vt = VT_UI1; v->u.b = x; }
    else if (w == 2) { v->vt = VT_I2; v->u.i = (short)x; }
    else { v->vt = VT_I4; v->u.l = (int)x; }
    return OK;
}

static HR wr(unsigned char *a, int byte, int bit, VAR *v, int bits)
{
    int w, i;
    unsigned x;
    if (!connected) return E_FAIL;
    if (!a) return E_INVALIDARG;
    switch (v->vt) {
    case VT_BOOL: w = bits ? 0 : -1; x = v->u.i != 0; break;
    case VT_UI1: w = 1; x = v->u.b; break;
    case VT_I2: case VT_UI2: w = 2; x = (unsigned short)v->u.i; break;
    case VT_I4: case VT_UI4: w = 4; x = (unsigned)v->u.l; break;
    default: w = -1;
    }
    if (w < 0 || byte < 0 || byte + (w ? w : 1) > 256 || (!w && (bit < 0 || bit > 7))) return E_INVALIDARG;
    if (!w) a[byte] = x ? a[byte] | 1 << bit : a[byte] & ~(1 << bit);
    for (i = w - 1; i >= 0; i--, x >>= 8) a[byte + i] = x;
    if (a == mem.in && mode == 1) scan();
    return OK;
}

static unsigned char *block(int n) { return n >= 1 && n <= 16 ? mem.db[n - 1] : NULL; }

/* A BSTR's UTF-16 text as UTF-8, for file names and states. */
static char *text(BSTR s, char *buf, int size)
{
    int n = 0, i, len = s ? ((unsigned *)s)[-1] / 2 : 0;
    for (i = 0; i < len && n < size - 4; i++) {
        unsigned c = s[i];
        if (c < 0x80) buf[n++] = c;
        else if (c < 0x800) { buf[n++] = 0xC0 | c >> 6; buf[n++] = 0x80 | (c & 63); }
        else { buf[n++] = 0xE0 | c >> 12; buf[n++] = 0x80 | (c >> 6 & 63); buf[n++] = 0x80 | (c & 63); }
    }
    buf[n] = 0;
    return buf;
}

static HR start(void *t, BSTR file)
{
    char name[4096];
    FILE *f = NULL;
    int ok;
    memset(&mem, 0, sizeof mem);
    ok = !*text(file, name, sizeof name) || ((f = fopen(name, "rb")) && fread(&mem, sizeof mem, 1, f) == 1);
    if (f) fclose(f);
    if (!ok) return E_FAIL;
    running = 1;
    return OK;
}

static HR qi(void **t, const void *iid, void **out) { *out = t; refs++; return OK; }
static unsigned addref(void *t) { return ++refs; }
static unsigned release(void *t) { return --refs; }
static HR notimpl(void *t) { return E_NOTIMPL; }
static HR readimage(void *t, int start, int n, int type, VAR *v)
{
    return rd(n == 1 && type > 1 ? mem.out : NULL, start, 0, type, v);
}
static HR writeimage(void *t, int start, VAR *v) { return wr(mem.in, start, 0, v, 0); }
static HR readpoint(void *t, int byte, int bit, int type, VAR *v) { return rd(mem.out, byte, bit, type, v); }
static HR writepoint(void *t, int byte, int bit, VAR *v) { return wr(mem.in, byte, bit, v, 1); }
static HR nscans(void *t, int n)
{
    if (!connected) return E_FAIL;
    while (n-- > 0) scan();
    return OK;
}
static HR singlescan(void *t) { return nscans(t, 1); }
static HR msscan(void *t, int ms)
{
    struct timespec a, b;
    if (!connected) return E_FAIL;
    clock_gettime(CLOCK_MONOTONIC, &a);
    do { scan(); clock_gettime(CLOCK_MONOTONIC, &b); }
    while ((b.tv_sec - a.tv_sec) * 1000 + (b.tv_nsec - a.tv_nsec) / 1000000 < ms);
    return OK;
}
static HR connect(void *t) { connected = 1; return OK; }
static HR disconnect(void *t) { connected = 0; return OK; }
static HR connectext(void *t, int n) { return n == 1 ? connect(t) : E_FAIL; }
static HR beginnotify(void *t) { notify = 1; return OK; }
static HR endnotify(void *t) { notify = 0; return OK; }
static HR getmode(void *t, int *r) { *r = mode; return OK; }
static HR setmode(void *t, int m) { mode = m; return OK; }
static HR pause(void *t) { paused = 1; return OK; }
static HR cont(void *t) { paused = 0; return OK; }
static HR getpause(void *t, int *r) { *r = !running ? 2 : paused; return OK; }
static HR save(void *t, BSTR file)
{
    char name[4096];
    FILE *f = fopen(text(file, name, sizeof name), "wb");
    int ok = f && fwrite(&mem, sizeof mem, 1, f) == 1;
    if (f && fclose(f)) ok = 0;
    return ok ? OK : E_FAIL;
}
static HR hotstart(void *t, int val) { running = 1; return OK; }
static HR getcpustate(void *t, BSTR *r)
{
    const char *s = running ? "RUN" : "STOP";
    int i, n = strlen(s);
    unsigned *p = malloc(4 + 2 * n + 2);
    *p = 2 * n;
    *r = (BSTR)(p + 1);
    for (i = 0; i <= n; i++) (*r)[i] = s[i];
    return OK;
}
static HR setcpustate(void *t, BSTR s)
{
    char b[16];
    text(s, b, sizeof b);
    if (strcmp(b, "RUN") && strcmp(b, "STOP")) return E_INVALIDARG;
    running = !strcmp(b, "RUN");
    return OK;
}
static HR setswitch(void *t, int p) { startup = p; return OK; }
static HR getswitch(void *t, int *r) { *r = startup; return OK; }
static HR readdb(void *t, int n, int byte, int bit, int type, VAR *v) { return rd(block(n), byte, bit, type, v); }
static HR writedb(void *t, int n, int byte, int bit, VAR *v) { return wr(block(n), byte, bit, v, 1); }
static HR readflag(void *t, int byte, int bit, int type, VAR *v) { return rd(mem.flags, byte, bit, type, v); }
static HR writeflag(void *t, int byte, int bit, VAR *v) { return wr(mem.flags, byte, bit, v, 1); }

static void *vtable[] = {
    qi, addref, release, notimpl, notimpl, notimpl, notimpl,
    readimage, writeimage, readpoint, writepoint, singlescan, connect, disconnect,
    beginnotify, endnotify, msscan, nscans, getmode, setmode, pause, cont, getpause,
    save, hotstart, getcpustate, setcpustate, start, setswitch, getswitch,
    readdb, writedb, readflag, writeflag, connectext, start
};
static void *cpu = vtable;

int CoCreateInstance(const void *id, void *outer, unsigned context, const void *iid, void **out)
{
    if (memcmp(id, &clsid, sizeof clsid)) return 0x80040154;
    refs++;
    *out = &cpu;
    return OK;
}
