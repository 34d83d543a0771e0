/*
 * Analog signal kinds, numbered like ET_AnalogType, so values cast across directly.
 */
using RENLAVIA.Communication;

namespace RENLAVIA.Communication
{
    public enum ET_IO_AnalogInfo_Type: int
    {
       Unknown = 0,
       Voltage = 1,
       Voltage_p = 2,
       Current = 3,
       Current_0 = 4
    }

}
