/*
 * Describes, as nested interfaces, the communication structure shared with the controller.
 * ITF_RENLAVIA_ST_COMM groups global status, global commands, a system and licence area, a
 * per-axis Motor array, an IO block, general exchange arrays and two counters. Each motor splits
 * into Config, Cmd and Stat, and Stat nests the state bits. Where a member name has a lowercase
 * prefix, it matches the type: x bool, r float, i Int16, di Int32, w UInt16, by byte, s string.
 */
using System;

namespace RENLAVIA.Communication
{
    public interface ITF_RENLAVIA_ST_COMM_Cmd
    {
        bool xEnable { get; set; }
        bool xDisable { get; set; }
        bool xReset { get; set; }
        bool xStopAll { get; set; }
        bool xHome { get; set; }
        bool xStartCycle { get; set; }
        bool xStopCycle { get; set; }
        bool xPause { get; set; }
        float rVelOveride { get; set; }
    }

    public interface ITF_RENLAVIA_ST_COMM_Motor_Config
    {
        bool xInfinite { get; set; }
        float rMinPosition { get; set; }
        float rMaxPosition { get; set; }
        float rMaxVelocity { get; set; }
        float rMaxAcceleration { get; set; }
        float rMaxDeceleration { get; set; }
    }

    /// <summary>
    /// Holds one axis's set-points as floats beside one bool per action, including absolute,
    /// relative, velocity and homing starts.
    /// </summary>
    public interface ITF_RENLAVIA_ST_COMM_Motor_Cmd
    {
        float rPosition { get; set; }
        float rVelocity { get; set; }
        float rAcceleration { get; set; }
        float rDeceleration { get; set; }
        float rNewPosition { get; set; }
        bool xEnable { get; set; }
        bool xDisable { get; set; }
        bool xResetErrors { get; set; }
        bool xStartHome { get; set; }
        bool xStartAbs { get; set; }
        bool xStartRel { get; set; }
        bool xStartVelPos { get; set; }
        bool xStartVelNeg { get; set; }
        bool xStop { get; set; }
        bool xSetPos { get; set; }
        bool xWriteEncoder { get; set; }
        bool xReleaseBreak { get; set; }
    }

    /// <summary>
    /// State bits of one axis, reached through Stat.stMotorState.
    /// </summary>
    public interface ITF_RENLAVIA_ST_COMM_Motor_MotorState
    {
        bool xEnabled { get; set; }
        bool xHomed { get; set; }
        bool xMoving { get; set; }
        bool xHoming { get; set; }
        bool xAbsmoveReady { get; set; }
        bool xRelMoveReady { get; set; }
        bool xError { get; set; }
    }

    public interface ITF_RENLAVIA_ST_COMM_Motor_Stat
    {
        ITF_RENLAVIA_ST_COMM_Motor_MotorState stMotorState { get; set; }
        float rActualPosition { get; set; }
        float rActualVelocity { get; set; }
        float rActualCurrent { get; set; }
        Int16 iState { get; set; }
    }

    /// <summary>
    /// Element type of the Motor array; its valid indices come from RENLAVIA_IArray.
    /// </summary>
    public interface ITF_RENLAVIA_ST_COMM_Motor
    {
        ITF_RENLAVIA_ST_COMM_Motor_Config Config { get; set; }
        ITF_RENLAVIA_ST_COMM_Motor_Cmd Cmd { get; set; }
        ITF_RENLAVIA_ST_COMM_Motor_Stat Stat { get; set; }
    }

    
    /// <summary>
    /// Licence data is a 16-bit command word, a 16-bit point count and an authorisation string,
    /// kept beside the system flags.
    /// </summary>
    public interface ITF_RENLAVIA_ST_COMM_System
    {
        bool xVirtualMode { get; set; }
        bool xSoftwareLicense { get; set; }
        bool xRestartController { get; set; }
        bool xUpdateIOinfo { get; set; }

        UInt16 wLicenseCommand { get; set; }
        UInt16 wNumberOfLicensePoints { get; set; }
        string sAuthorisationString { get; set; }
    }

    /// <summary>
    /// Flags named for all axes or some axes sit beside cycle flags, the active mode as a byte, the
    /// current program line as a 32-bit integer, XY velocity, an error number, and status and error
    /// texts.
    /// </summary>
    public interface ITF_RENLAVIA_ST_COMM_Stat
    {
        bool xAllAxesReady { get; set; }
        bool xAllAxesEnabled { get; set; }
        bool xAllAxesHomed { get; set; }
        bool xSomeAxesEnabled { get; set; }
        bool xSomeAxesInError { get; set; }
        bool xSomeAxesMoving { get; set; }

        bool xLimitActive  { get; set; }
        bool xCycleBusy  { get; set; }
        bool xCyclePaused  { get; set; }
        bool xResetSercosBusy  { get; set; }
        byte byActualMode  { get; set; }

        Int32 diActualLineNr  { get; set; }
        float rActualVelocityXY  { get; set; }

        Int16 iErrorNr  { get; set; }

        string sStatus  { get; set; }
        string sError  { get; set; }
    }
    /// <summary>
    /// Digital signals are byte arrays and analog signals 16-bit word arrays; beside each live
    /// array sit arrays named for set, mask and force values.
    /// </summary>
    public interface ITF_RENLAVIA_ST_COMM_IO
    {
        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs { get; set; }
        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs_ForceSet { get; set; }
        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs_ForceMask { get; set; }

        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs { get; set; }
        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_Set { get; set; }
        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_Mask { get; set; }
        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceSet { get; set; }
        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceMask { get; set; }
        ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceValue { get; set; }
        ITF_RENLAVIA_ARRAY_OF_WORD AnalogInputs { get; set; }
        ITF_RENLAVIA_ARRAY_OF_WORD AnalogInputs_ForceValue { get; set; }
        ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs { get; set; }
        ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs_SetValue { get; set; }
        ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs_ForceValue { get; set; }
    }

    public interface ITF_RENLAVIA_ST_COMM
    {
        ITF_RENLAVIA_ST_COMM_Stat Stat { get; set; }
        ITF_RENLAVIA_ST_COMM_Cmd Cmd { get; set; }
        ITF_RENLAVIA_ST_COMM_System System { get; set; }
        ITF_RENLAVIA_ARRAY_OF_ST_COMM_Motor Motor { get; set; }
        ITF_RENLAVIA_ST_COMM_IO IO { get; set; }
        /// <summary>
        /// General exchange arrays of 32-bit unsigned, float and string values.
        /// </summary>
        ITF_RENLAVIA_ARRAY_OF_DWORD InterfaceW { get; set; }
        ITF_RENLAVIA_ARRAY_OF_REAL InterfaceR { get; set; }
        ITF_RENLAVIA_ARRAY_OF_STRING InterfaceS { get; set; }
        /// <summary>
        /// Both counters are 16-bit signed, ranging from -32768 to 32767.
        /// </summary>
        short iPLCCounter { get; set; }
        short iPCCounter { get; set; }
    }
}
