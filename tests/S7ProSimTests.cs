/*
 * Checks the simulator's interop surface against a live instance. xUnit builds a new instance of
 * the class for each test, so the constructor restarts, resumes, selects single scans and connects
 * before every test. The helpers wrap the ref object calls, and each test asserts on the boxed
 * type and value read back: byte, short, int or bool, following the requested data type.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using spscomcl;
using static spscomcl.PointDataTypeConstants;
using static spscomcl.ImageDataTypeConstants;
using Xunit;

// One simulated CPU serves every test, so they all stay in this class and run one after another.
public class S7ProSimTests
{
    readonly S7ProSim plc = new S7ProSim();

    public S7ProSimTests()
    {
        plc.StartPLCSim("");
        // Undoes a Pause left by an earlier test, because a paused CPU ignores scan calls.
        plc.Continue();
        // In single scan mode the outputs change only on an explicit scan call, which the scan
        // tests rely on.
        plc.SetScanMode(ScanModeConstants.SingleScan);
        plc.Connect();
    }

    object Flag(int index, int bit, PointDataTypeConstants type)
    {
        object value = null;
        plc.ReadFlagValue(index, bit, type, ref value);
        return value;
    }

    object Output(int index)
    {
        object value = null;
        plc.ReadOutputPoint(index, 0, S7_Byte, ref value);
        return value;
    }

    void Input(int index, object value) => plc.WriteInputImage(index, ref value);

    void SetFlag(int index, int bit, object value) => plc.WriteFlagValue(index, bit, ref value);

    [Fact]
    public void ConnectExtAndDisconnect()
    {
        plc.Disconnect();
        // With no connection, reads and scans throw COMException and instance 2 cannot be
        // connected, but instance 1 can.
        Assert.Throws<COMException>(() => Flag(0, 0, S7_Byte));
        Assert.Throws<COMException>(() => plc.ExecuteSingleScan());
        Assert.Throws<COMException>(() => plc.ConnectExt(2));
        plc.ConnectExt(1);
        Assert.Equal((byte)0, Flag(0, 0, S7_Byte));
    }

    [Fact]
    public void StartClearsMemoryOrLoadsASavedFile()
    {
        string file = Path.GetTempFileName();
        SetFlag(3, 0, (short)-2);
        plc.SavePLC(file);
        plc.SetState("STOP");
        plc.StartPLCSim("");
        // The empty file name cleared the saved flag word -2 and left the CPU in RUN, even though
        // it had been set to STOP.
        Assert.Equal((short)0, Flag(3, 0, S7_Word));
        Assert.Equal("RUN", plc.GetState());
        plc.StartPLCSimExt(file);
        Assert.Equal((short)-2, Flag(3, 0, S7_Word));
        File.Delete(file);
        Assert.Throws<COMException>(() => plc.StartPLCSimExt(file));
    }

    [Fact]
    public void ImagesAreBigEndianAndTakeTheirWidthFromTheValue()
    {
        // The short fills IB2 and IB3 and the int fills IB4 to IB7, high byte first, so a byte
        // read at 2 gives 0x12.
        Input(2, (short)0x1234);
        Input(4, 0x789ABCDE);
        plc.ExecuteSingleScan();
        object value = null;
        plc.ReadOutputImage(2, 1, S7Word, ref value);
        Assert.Equal((short)0x1234, value);
        plc.ReadOutputImage(2, 1, S7Byte, ref value);
        Assert.Equal((byte)0x12, value);
        plc.ReadOutputImage(4, 1, S7DoubleWord, ref value);
        Assert.Equal(0x789ABCDE, value);
    }

    [Fact]
    public void PointsSetSingleBits()
    {
        object on = true, off = false;
        plc.WriteInputPoint(5, 1, ref on);
        plc.WriteInputPoint(5, 6, ref on);
        // Clearing bit 6 leaves only bit 1 set, so QB5 reads 2.
        plc.WriteInputPoint(5, 6, ref off);
        plc.ExecuteSingleScan();
        object bit = null;
        plc.ReadOutputPoint(5, 1, S7_Bit, ref bit);
        Assert.Equal(true, bit);
        Assert.Equal((byte)2, Output(5));
    }

    [Fact]
    public void DataBlocksAreSeparate()
    {
        object value = 70000u, read = null;
        plc.WriteDataBlockValue(2, 8, 0, ref value);
        plc.ReadDataBlockValue(2, 8, 0, S7_DoubleWord, ref read);
        // The uint 70000 comes back as an int through S7_DoubleWord, while the same offset in DB3
        // still holds 0.
        Assert.Equal(70000, read);
        plc.ReadDataBlockValue(3, 8, 0, S7_DoubleWord, ref read);
        Assert.Equal(0, read);
    }

    [Fact]
    public void FlagsHoldBitsAndBytes()
    {
        SetFlag(7, 3, true);
        Assert.Equal((byte)8, Flag(7, 0, S7_Byte));
        Assert.Equal(true, Flag(7, 3, S7_Bit));
    }

    [Fact]
    public void ScansCopyInputsToOutputs()
    {
        plc.BeginScanNotify();
        Input(0, (byte)1);
        Assert.Equal((byte)0, Output(0));
        plc.ExecuteNScans(2);
        Assert.Equal((byte)1, Output(0));
        Input(0, (byte)2);
        plc.ExecuteNmsScan(5);
        Assert.Equal((byte)2, Output(0));
        // In continuous mode the output follows the input with no scan call.
        plc.SetScanMode(ScanModeConstants.ContinuousScan);
        Assert.Equal(ScanModeConstants.ContinuousScan, plc.GetScanMode());
        Input(0, (byte)3);
        Assert.Equal((byte)3, Output(0));
        plc.EndScanNotify();
    }

    [Fact]
    public void PauseStopsScans()
    {
        plc.Pause();
        Assert.Equal(PauseStateConstants.Paused, plc.GetPauseState());
        Input(0, (byte)9);
        plc.ExecuteSingleScan();
        // The output stays 0 from the cleared start because the scan was ignored while paused.
        Assert.Equal((byte)0, Output(0));
        plc.Continue();
        Assert.Equal(PauseStateConstants.Running, plc.GetPauseState());
    }

    [Fact]
    public void StateIsRunOrStop()
    {
        plc.SetState("STOP");
        Assert.Equal("STOP", plc.GetState());
        // STOP reports the pause state Disabled, and a near-miss string such as STOPPED throws.
        Assert.Equal(PauseStateConstants.Disabled, plc.GetPauseState());
        Assert.Throws<ArgumentException>(() => plc.SetState("STOPPED"));
    }

    [Fact]
    public void StartUpSwitchKeepsItsPosition()
    {
        plc.SetStartUpSwitch(RestartSwitchPositionConstants.ColdStart);
        Assert.Equal(RestartSwitchPositionConstants.ColdStart, plc.GetStartUpSwitch());
    }

    [Fact]
    public void HotStartKeepsValues()
    {
        SetFlag(1, 0, (byte)7);
        plc.SetState("STOP");
        // Unlike StartPLCSim with an empty name, the hot start returns to RUN and keeps flag byte
        // MB1 at 7.
        plc.HotStartWithSavedValues(0);
        Assert.Equal("RUN", plc.GetState());
        Assert.Equal((byte)7, Flag(1, 0, S7_Byte));
    }

    [Fact]
    public void BadAddressesAndTypesAreRefused()
    {
        object value = null;
        // The refused cases are a word at byte 255, bit 8, type 5, a negative index, a double, a
        // bool image write, two image elements, and blocks 17 and 0.
        Assert.Throws<ArgumentException>(() => Flag(255, 0, S7_Word));
        Assert.Throws<ArgumentException>(() => Flag(0, 8, S7_Bit));
        Assert.Throws<ArgumentException>(() => Flag(0, 0, (PointDataTypeConstants)5));
        Assert.Throws<ArgumentException>(() => SetFlag(-1, 0, (byte)1));
        Assert.Throws<ArgumentException>(() => SetFlag(0, 0, 1.5));
        Assert.Throws<ArgumentException>(() => Input(0, true));
        Assert.Throws<ArgumentException>(() => plc.ReadOutputImage(0, 2, S7Byte, ref value));
        Assert.Throws<ArgumentException>(() => plc.ReadDataBlockValue(17, 0, 0, S7_Byte, ref value));
        Assert.Throws<ArgumentException>(() => plc.WriteDataBlockValue(0, 0, 0, ref value));
    }
}
