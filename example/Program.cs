/*
 * Drives a simulated PLC end to end: starts it with an empty file name, connects, sets input bits
 * I0.3 and I0.5 and input byte IB1, runs one scan, and prints the outputs. It then writes and
 * reads back flag word MW10 and DB1.DBD4 before disconnecting.
 */
using System;
using spscomcl;

class Program
{
    static void Main()
    {
        S7ProSim plc = new S7ProSim();
        plc.StartPLCSim("");
        plc.Connect();
        object bit = true, value = (byte)0x5A;
        plc.WriteInputPoint(0, 3, ref bit);
        plc.WriteInputPoint(0, 5, ref bit);
        plc.WriteInputImage(1, ref value);
        // Inputs written above reach the outputs only through a scan, so reading before this call
        // would show the old values.
        plc.ExecuteSingleScan();
        object output = null, outputs = null, image = null;
        plc.ReadOutputPoint(0, 3, PointDataTypeConstants.S7_Bit, ref output);
        plc.ReadOutputPoint(0, 0, PointDataTypeConstants.S7_Byte, ref outputs);
        plc.ReadOutputImage(1, 1, ImageDataTypeConstants.S7Byte, ref image);
        Console.WriteLine("Q0.3 = {0}, QB0 = {1}, QB1 = {2}", output, outputs, image);
        object flag = (short)1234, data = 56789, read = null;
        plc.WriteFlagValue(10, 0, ref flag);
        plc.ReadFlagValue(10, 0, PointDataTypeConstants.S7_Word, ref read);
        Console.WriteLine("MW10 = {0}", read);
        plc.WriteDataBlockValue(1, 4, 0, ref data);
        plc.ReadDataBlockValue(1, 4, 0, PointDataTypeConstants.S7_DoubleWord, ref read);
        Console.WriteLine("DB1.DBD4 = {0}", read);
        plc.Disconnect();
    }
}
