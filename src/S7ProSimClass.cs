/*
 * Declares a managed proxy for a COM class identified by its GUID, plus the enums its methods take
 * and return. Creating S7ProSimClass makes the runtime activate that COM object. Each extern
 * method forwards through interop to the dispatch member with the matching DispId, so no logic
 * runs in managed code. Data crosses as VARIANTs, strings as BSTRs and enums as plain ints, and
 * events come through the IS7ProSimEvents source interface. Nothing here enforces a call order or
 * checks argument ranges; any such rule belongs to the COM server.
 */
namespace spscomcl
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("83CC0D83-FEDA-11D1-BE76-0060B06816CF")]
    [ComSourceInterfaces(typeof(IS7ProSimEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public partial class  S7ProSimClass: IS7ProSim,  S7ProSim,  IS7ProSimEvents_Event
    {
        /// <summary>
        /// pData is marshaled as a VARIANT in both directions: the caller passes any object in and
        /// gets back what the COM side stored there. DataType should be 2, 3 or 4 from
        /// ImageDataTypeConstants, but an enum is an int underneath, so an out-of-range cast value
        /// still reaches the server unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void ReadOutputImage(
          [In] int StartIndex, 
          [In] int ElementsToRead, 
          [In] [ComAliasName("spscomcl.ImageDataTypeConstants")] ImageDataTypeConstants DataType, 
          [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object pData);

        /// <summary>
        /// There is no element count or data type here, so the VARIANT built from pData's runtime
        /// type carries all size and type information. pData is marked In without Out, so it is
        /// marshaled toward the COM side only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void WriteInputImage(
          [In] int StartIndex, 
          [In] 
          [MarshalAs(UnmanagedType.Struct)] 
          ref object pData);

        /// <summary>
        /// ByteIndex and BitIndex address one location. DataType adds S7_Bit = 1 to the three
        /// widths; implicit numbering then makes S7_Byte 2, S7_Word 3 and S7_DoubleWord 4, the same
        /// ints as the image enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void ReadOutputPoint(
          [In] int ByteIndex, 
          [In] int BitIndex, 
          [In] [ComAliasName("spscomcl.PointDataTypeConstants")] PointDataTypeConstants DataType, 
          [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object pData);

        /// <summary>
        /// As with WriteInputImage, the width written comes only from pData's runtime type, since
        /// there is no DataType parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void WriteInputPoint(
          [In] int ByteIndex, 
          [In] int BitIndex, 
          [In] [MarshalAs(UnmanagedType.Struct)] ref object pData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void ExecuteSingleScan();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void Connect();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void Disconnect();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void BeginScanNotify();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void EndScanNotify();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void ExecuteNmsScan([In] int MsNumber);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void ExecuteNScans([In] int NScanNumber);

        /// <summary>
        /// Returns an int that the runtime reads as ScanModeConstants, where SingleScan is 0 and
        /// ContinuousScan 1. ComAliasName only records the COM type name and adds no check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        [return: ComAliasName("spscomcl.ScanModeConstants")]
        public virtual extern ScanModeConstants GetScanMode();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void SetScanMode([In] [ComAliasName("spscomcl.ScanModeConstants")] ScanModeConstants newVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void Pause();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern void Continue();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        [return: ComAliasName("spscomcl.PauseStateConstants")]
        public virtual extern PauseStateConstants GetPauseState();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern void SavePLC([In] [MarshalAs(UnmanagedType.BStr)] string FileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern void HotStartWithSavedValues([In] int val);

        /// <summary>
        /// The BSTR result is converted to a managed string, and SetState sends one back the same
        /// way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetState();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void SetState([In] [MarshalAs(UnmanagedType.BStr)] string newVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void StartPLCSim([In] [MarshalAs(UnmanagedType.BStr)] string plcFile);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void SetStartUpSwitch([In] [ComAliasName("spscomcl.RestartSwitchPositionConstants")] RestartSwitchPositionConstants postion);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        [return: ComAliasName("spscomcl.RestartSwitchPositionConstants")]
        public virtual extern RestartSwitchPositionConstants GetStartUpSwitch();

        /// <summary>
        /// Adds BlockNum to the byte and bit addressing used by ReadFlagValue. The In/Out VARIANT
        /// returns the value as in the other reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern void ReadDataBlockValue(
          [In] int BlockNum,
          [In] int ByteIndex,
          [In] int BitIndex,
          [In] [ComAliasName("spscomcl.PointDataTypeConstants")] PointDataTypeConstants DataType,
          [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object pData);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern void WriteDataBlockValue(
          [In] int BlockNum, 
          [In] int ByteIndex, 
          [In] int BitIndex, 
          [In] [MarshalAs(UnmanagedType.Struct)] ref object pData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void ReadFlagValue(
          [In] int ByteIndex,
          [In] int BitIndex,
          [In] [ComAliasName("spscomcl.PointDataTypeConstants")] PointDataTypeConstants DataType,
          [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object pData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern void WriteFlagValue(
          [In] int ByteIndex, 
          [In] int BitIndex, 
          [In] [MarshalAs(UnmanagedType.Struct)] ref object pData);

        /// <summary>
        /// Unlike Connect, this variant passes an InstanceNumber int through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern void ConnectExt([In] int InstanceNumber);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern void StartPLCSimExt([In] [MarshalAs(UnmanagedType.BStr)] string plcFile);
    }
    /// <summary>
    /// No explicit values, so numbering starts at 0; that int is what crosses to the COM side.
    /// </summary>
    public enum ScanModeConstants
    {
        SingleScan,
        ContinuousScan
    }

    public enum ImageDataTypeConstants
    {
        S7Byte = 2,
        S7Word = 3,
        S7DoubleWord = 4
    }

    public enum PointDataTypeConstants
    {
        S7_Bit = 1,
        S7_Byte,
        S7_Word,
        S7_DoubleWord
    }

    /// <summary>
    /// Running is 0, Paused 1 and Disabled 2, as returned by GetPauseState.
    /// </summary>
    public enum PauseStateConstants
    {
        Running,
        Paused,
        Disabled
    }

    /// <summary>
    /// WarmStart is 0, HotStart 1 and ColdStart 2. These ints are what SetStartUpSwitch sends and
    /// GetStartUpSwitch returns.
    /// </summary>
    public enum RestartSwitchPositionConstants
    {
        WarmStart,
        HotStart,
        ColdStart
    }

    /// <summary>
    /// The __MIDL___ enums repeat the members and values of the five named enums above. Being
    /// separate C# types, they convert to the ones the methods take only by cast; for example,
    /// casting __MIDL___MIDL_itf_S7wspsmx_0000_0002.S7Word to ImageDataTypeConstants gives S7Word,
    /// both 3.
    /// </summary>
    public enum __MIDL___MIDL_itf_S7wspsmx_0000_0001
    {
        SingleScan,
        ContinuousScan
    }

    public enum __MIDL___MIDL_itf_S7wspsmx_0000_0002
    {
        S7Byte = 2,
        S7Word = 3,
        S7DoubleWord = 4
    }

    public enum __MIDL___MIDL_itf_S7wspsmx_0000_0003
    {
        S7_Bit = 1,
        S7_Byte,
        S7_Word,
        S7_DoubleWord
    }

    public enum __MIDL___MIDL_itf_S7wspsmx_0000_0004
    {
        Running,
        Paused,
        Disabled
    }
    public enum __MIDL___MIDL_itf_S7wspsmx_0000_0005
    {
        WarmStart,
        HotStart,
        ColdStart
    }

    /// <summary>
    /// This set repeats the same values in a different order from the S7wspsmx set, so match them
    /// by value and name, not by position in the list.
    /// </summary>
    public enum __MIDL___MIDL_itf_spscomcl_0000_0000_0001
    {
        S7Byte = 2,
        S7Word = 3,
        S7DoubleWord = 4
    }

    public enum __MIDL___MIDL_itf_spscomcl_0000_0000_0002
    {
        S7_Bit = 1,
        S7_Byte,
        S7_Word,
        S7_DoubleWord
    }
    public enum __MIDL___MIDL_itf_spscomcl_0000_0000_0003
    {
        SingleScan,
        ContinuousScan
    }

    public enum __MIDL___MIDL_itf_spscomcl_0000_0000_0004
    {
        Running,
        Paused,
        Disabled
    }

    public enum __MIDL___MIDL_itf_spscomcl_0000_0000_0005
    {
        WarmStart,
        HotStart,
        ColdStart
    }
}
