using RENLAVIA.PD3Ctrl_Identification_V3;

namespace RENLAVIA.Communication
{
    /// <summary>
    /// Types of variable read
    /// </summary>
    public enum ET_ReadType { Continuous, ReadOnce, None }
    /// <summary>
    /// Types of variable write
    /// </summary>
    public enum ET_WriteType { UpdateOnChange, WriteOnce, None }

    /// <summary>
    /// Controller-side data model. The V2 and V3 protocol classes implement it, and
    /// CommunicationVersion selects between them.
    /// </summary>
    public interface ITF_PD3
    {
        /// <summary>
        /// Initialised reports whether this has run.
        /// </summary>
        void Initialise(ITF_RENLAVIA_ST_Identification Identification);

        bool Initialised { get; }
        
        ITF_RENLAVIA_ST_COMM PCComm { get; set; }

        ITF_RENLAVIA_ST_CONFIG PCConfig { get; set; }

        ITF_RENLAVIA_ST_IO_Info IONames { get; set; }
    }

}
