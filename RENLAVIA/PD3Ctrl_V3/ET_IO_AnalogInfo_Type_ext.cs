/*
 * Extension methods that read and write ET_IO_AnalogInfo_Type as a 16-bit integer code on the
 * controller. They translate stored codes 0 to 4 into the enum members and back. The getter goes
 * through GetValue_Int16 and the setter through SetValue_Int16, using the same unit, base address
 * and bit address.
 */
using ControllerComm;
using System;

namespace RENLAVIA.PD3Ctrl_V3
{
    /// <summary>
    ///  ET_IO_AnalogInfo_Type 를 얻기.
    /// </summary>
    public static class ET_IO_AnalogInfo_Type_ext
    {
        /// <summary>
        /// 값 얻기.
        /// </summary>
        public static RENLAVIA.Communication.ET_IO_AnalogInfo_Type GetValue_ET_IO_AnalogInfo_Type(this class_ControllerCommunication comm, Int32 UnitID, Int32 baseAddress, Int32 bitAdres)
        {
            Int16 value = comm.GetValue_Int16(UnitID, baseAddress, bitAdres);
            // Codes outside 0 to 4, including negative ones, come back as Unknown, the same result
            // as code 0, so a caller cannot tell them apart.
            switch (value)
            {
                case 0: return
                      RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Unknown;
                case 1: return
                      RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Voltage;
                case 2: return
                      RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Voltage_p;
                case 3: return
                      RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Current;
                case 4: return
                      RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Current_0;
                default: return
                     RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Unknown;
            }
        }
        /// <summary>
        /// 값 설정.
        /// </summary>
        public static void SetValue_ET_IO_AnalogInfo_Type(this class_ControllerCommunication comm, Int32 UnitID, Int32 baseAddress, Int32 BitAdres, RENLAVIA.Communication.ET_IO_AnalogInfo_Type value)
        {
            // Starting at 0 means an enum value with no case below is written as code 0. A write
            // happens in every case.
            Int16 value_out = 0;
            switch (value)
            {
                case RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Unknown: value_out = 0; break;
                case RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Voltage: value_out = 1; break;
                case RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Voltage_p: value_out = 2; break;
                case RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Current: value_out = 3; break;
                case RENLAVIA.Communication.ET_IO_AnalogInfo_Type.Current_0: value_out = 4; break;
                default: break;
            }
            comm.SetValue_Int16(UnitID, baseAddress, BitAdres, value_out);
        }
    }
}
