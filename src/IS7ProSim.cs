/*
 * Declares the managed COM view of the simulator. IS7ProSim lists every operation with a fixed
 * dispatch id, so as a dual interface it can be bound by vtable or through IDispatch. S7ProSim
 * joins it with the event interface so callers create and use the simulator through one type. All
 * data moves through ref object parameters: a write passes a boxed value whose type sets the
 * width, and a read returns a boxed value whose type follows the requested data type constant.
 * Connect or ConnectExt must succeed before reads, writes and scans.
 */
namespace spscomcl
{
    using System.Runtime.InteropServices;

    // Every call on S7ProSimClass goes through this vtable, so the methods keep the class's order.
    [ComImport]
    [Guid("93CB0889-7A44-40D7-9508-3B8A8A0DEAEF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IS7ProSim
    {
        /// <summary>
        /// StartIndex is a byte offset; the tests read one element at a time and see a count of 2
        /// refused.
        /// </summary>
        [DispId(1)] void ReadOutputImage(int StartIndex, int ElementsToRead, ImageDataTypeConstants DataType, ref object pData);
        [DispId(2)] void WriteInputImage(int StartIndex, ref object pData);
        [DispId(3)] void ReadOutputPoint(int ByteIndex, int BitIndex, PointDataTypeConstants DataType, ref object pData);
        [DispId(4)] void WriteInputPoint(int ByteIndex, int BitIndex, ref object pData);
        [DispId(5)] void ExecuteSingleScan();
        [DispId(6)] void Connect();
        [DispId(7)] void Disconnect();
        [DispId(8)] void BeginScanNotify();
        [DispId(9)] void EndScanNotify();
        [DispId(10)] void ExecuteNmsScan(int MsNumber);
        [DispId(11)] void ExecuteNScans(int NScanNumber);
        [DispId(12)] ScanModeConstants GetScanMode();
        [DispId(13)] void SetScanMode(ScanModeConstants newVal);
        [DispId(14)] void Pause();
        [DispId(15)] void Continue();
        [DispId(16)] PauseStateConstants GetPauseState();
        [DispId(17)] void SavePLC(string FileName);
        [DispId(18)] void HotStartWithSavedValues(int val);
        [DispId(19)] string GetState();
        [DispId(20)] void SetState(string newVal);
        /// <summary>
        /// An empty plcFile starts with cleared memory in RUN, while StartPLCSimExt loads a file
        /// written by SavePLC.
        /// </summary>
        [DispId(21)] void StartPLCSim(string plcFile);
        [DispId(22)] void SetStartUpSwitch(RestartSwitchPositionConstants postion);
        [DispId(23)] RestartSwitchPositionConstants GetStartUpSwitch();
        [DispId(24)] void ReadDataBlockValue(int BlockNum, int ByteIndex, int BitIndex, PointDataTypeConstants DataType, ref object pData);
        [DispId(25)] void WriteDataBlockValue(int BlockNum, int ByteIndex, int BitIndex, ref object pData);
        [DispId(26)] void ReadFlagValue(int ByteIndex, int BitIndex, PointDataTypeConstants DataType, ref object pData);
        [DispId(27)] void WriteFlagValue(int ByteIndex, int BitIndex, ref object pData);
        [DispId(29)] void ConnectExt(int InstanceNumber);
        [DispId(30)] void StartPLCSimExt(string plcFile);
    }

    // The coclass interface: new S7ProSim() creates an S7ProSimClass.
    [ComImport]
    [Guid("93CB0889-7A44-40D7-9508-3B8A8A0DEAEF")]
    [CoClass(typeof(S7ProSimClass))]
    public interface S7ProSim : IS7ProSim, IS7ProSimEvents_Event
    {
    }

    // The class's event interfaces; no event is named, so they have no members.
    [ComImport]
    [Guid("907D6E72-11B6-4167-9871-68ADCF57F445")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IS7ProSimEvents
    {
    }

    public interface IS7ProSimEvents_Event
    {
    }
}
