/*
 * Analog IO entries carry a title, signal kind and double factor; digital entries carry a title,
 * number and text array.
 */
using System;

namespace RENLAVIA.Communication
{
    public interface ITF_RENLAVIA_ST_IO_AnalogInfo
    {
        string Title { get; set; }
        ET_IO_AnalogInfo_Type AnalogType { get; set; }
        double Factor { get; set; }
    }
    public interface ITF_RENLAVIA_ST_IO_DigitalInfo
    {
        ITF_RENLAVIA_ARRAY_OF_STRING Texts { get; set; }
        string Title { get; set; }
        Int16 Number { get; set; }
    }
}
