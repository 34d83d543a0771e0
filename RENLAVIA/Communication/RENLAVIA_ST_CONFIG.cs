/*
 * Describes the configuration block: an Init array of per-axis limits, zero and motion limits for
 * automatic and manual moves, and a Modes array of named parameter sets. It also holds byte counts
 * of axes and IO, and network settings as strings.
 */
namespace RENLAVIA.Communication
{
    public interface ITF_RENLAVIA_ST_CONFIG_Init
    {
        string Name { get; set; }
        float rMin { get; set; }
        float rMax { get; set; }
        float rZero { get; set; }
        float rMaxVel { get; set; }
        float rMaxAcc { get; set; }
        float rMaxDec { get; set; }
        float rJerk { get; set; }
        float rManuVel { get; set; }
        float rManuAcc { get; set; }
        float rManuDec { get; set; }
    }
    public interface ITF_RENLAVIA_ST_CONFIG_Modes
    {
        string Name { get; set; }
        float Velocity { get; set; }
        float Acceleration { get; set; }
        float Deceleration { get; set; }
        float Dummy1 { get; set; }
        float Dummy2 { get; set; }
        float Dummy3 { get; set; }
        /// <summary>
        /// IOMask and IOSet are 16-bit words, so each mode covers up to 16 IO bits.
        /// </summary>
        ushort IOMask { get; set; }
        ushort IOSet { get; set; }
        float OffsetX { get; set; }
        float OffsetY { get; set; }
        float Data1 { get; set; }
        float Data2 { get; set; }
        float Data3 { get; set; }
        float Data4 { get; set; }
        float Data5 { get; set; }
        float Data6 { get; set; }
    }
    public interface ITF_RENLAVIA_ST_CONFIG
    {
        ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Init Init { get; set; }
        ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Modes Modes { get; set; }
        /// <summary>
        /// The counts are bytes, so each ranges from 0 to 255.
        /// </summary>
        byte byNrOfAxes { get; set; }
        byte byNrOfDigitalInputs { get; set; }
        byte byNrOfDigitalOutputs { get; set; }
        byte byNrOfAnalogInputs { get; set; }
        byte byNrOfAnalogOutputs { get; set; }
        string IPAddress { get; set; }
        string NetWork { get; set; }
        string NetMask { get; set; }
        string GateWay { get; set; }
    }
}
