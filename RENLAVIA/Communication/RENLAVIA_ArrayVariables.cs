/*
 * Each interface wraps one controller array behind an integer indexer. Arrays of structures only
 * return the element, whose own properties are then read or written. Arrays of BYTE, WORD, DWORD,
 * REAL and STRING also let an element be assigned directly.
 */
namespace RENLAVIA.Communication
{
    /// <summary>
    /// Typed indexers over controller arrays; the valid index range comes from RENLAVIA_IArray.
    /// </summary>
    public interface ITF_RENLAVIA_ARRAY_OF_ST_COMM_Motor : RENLAVIA_IArray
    {
        ITF_RENLAVIA_ST_COMM_Motor this[int Index1] { get; }
    }
    public interface ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Init : RENLAVIA_IArray
    {
        ITF_RENLAVIA_ST_CONFIG_Init this[int Index1] { get; }
    }
    public interface ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Modes : RENLAVIA_IArray
    {
        ITF_RENLAVIA_ST_CONFIG_Modes this[int Index1] { get; }
    }
    public interface ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo : RENLAVIA_IArray
    {
        ITF_RENLAVIA_ST_IO_AnalogInfo this[int Index1] { get; }
    }
    public interface ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo : RENLAVIA_IArray
    {
        ITF_RENLAVIA_ST_IO_DigitalInfo this[int Index1] { get; }
    }


    public interface ITF_RENLAVIA_ARRAY_OF_BYTE : RENLAVIA_IArray
    {
        byte this[int Index1] { get; set; }
    }
    /// <summary>
    /// Elements are 16-bit unsigned, 0 to 65535; the analog input and output arrays of
    /// ITF_RENLAVIA_ST_COMM_IO use this type.
    /// </summary>
    public interface ITF_RENLAVIA_ARRAY_OF_WORD : RENLAVIA_IArray
    {
        ushort this[int Index1] { get; set; }
    }
    /// <summary>
    /// DWORD elements are 32-bit unsigned, and REAL elements are 32-bit floats.
    /// </summary>
    public interface ITF_RENLAVIA_ARRAY_OF_DWORD : RENLAVIA_IArray
    {
        uint this[int Index1] { get; set; }
    }
    public interface ITF_RENLAVIA_ARRAY_OF_REAL : RENLAVIA_IArray
    {
        float this[int Index1] { get; set; }
    }
    public interface ITF_RENLAVIA_ARRAY_OF_STRING : RENLAVIA_IArray
    {
        string this[int Index1] { get; set; }
    }
}
