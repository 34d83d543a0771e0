/*
 * Converts between ET_IO_AnalogInfo_Type and the 16-bit code the controller holds, as extension
 * methods on the communication object. The getter reads an Int16 at the given unit, address and
 * offset and maps the codes 0 to 4 onto the five members. The setter maps back with the same
 * table, so each member has exactly one code.
 */
using RENLAVIA.Communication;
using System;

namespace RENLAVIA.PD3Ctrl_V2
{
    public static class ET_IO_AnalogInfo_Type_ext
    {
        static public ET_IO_AnalogInfo_Type GetValue_ET_IO_AnalogInfo_Type(this ControllerComm.class_ControllerCommunication comm, int UnitID, int baseAddress, int bitAdres)
        {
            Int16 result = comm.GetValue_Int16(UnitID, baseAddress, bitAdres);
            switch (result)
            {
                case 0: return (ET_IO_AnalogInfo_Type.Unknown);
                case 1: return (ET_IO_AnalogInfo_Type.Voltage);
                case 2: return (ET_IO_AnalogInfo_Type.Voltage_p);
                case 3: return (ET_IO_AnalogInfo_Type.Current);
                case 4: return (ET_IO_AnalogInfo_Type.Current_0);
            }
            // Any code outside 0 to 4, such as 7 or -1, also reads as Unknown.
            return (ET_IO_AnalogInfo_Type.Unknown);
        }
        static public void SetValue_ET_IO_AnalogInfo_Type(this ControllerComm.class_ControllerCommunication comm, int UnitID, int baseAddress, int BitAdres, ET_IO_AnalogInfo_Type value)
        {
            Int16 result = 0;

            switch (value)
            {
                case ET_IO_AnalogInfo_Type.Unknown: result = 0; break;
                case ET_IO_AnalogInfo_Type.Voltage: result = 1; break;
                case ET_IO_AnalogInfo_Type.Voltage_p: result = 2; break;
                case ET_IO_AnalogInfo_Type.Current: result = 3; break;
                case ET_IO_AnalogInfo_Type.Current_0: result = 4; break;
            }
            comm.SetValue_Int16(UnitID, baseAddress, BitAdres, result);
        }
    }
}
