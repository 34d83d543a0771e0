/*
 * Declares the contract for an I/O info block: digital inputs and outputs share one array type,
 * analog inputs and outputs share another, and ManualUpdate returns a bool whose meaning is left
 * to the implementer.
 */
namespace RENLAVIA.Communication
{
    public interface ITF_RENLAVIA_ST_IO_Info
    {
        bool ManualUpdate();

        ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo DigitalInputs
        {
            get;
            set;
        }

        ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo DigitalOutputs
        {
            get;
            set;
        }

        ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo AnalogInputs
        {
            get;
            set;
        }

        ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo AnalogOutputs
        {
            get;
            set;
        }
    }
}
