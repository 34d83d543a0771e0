using ControllerComm;

namespace PD3Control
{
	/// <summary>
	/// All = 0 means every axis; single axes are numbered from 1.
	/// </summary>
	public enum ET_Axes
	{
		All = 0,
		X = 1,
		Y = 2,
		Z = 3,
		D = 4,
		A1 = 5,
		A2 = 6,
		A3 = 7,
		A4 = 8
	}

    /// <summary>
    /// Axis codes match ET_Axes; values of 100 and above are non-axis error sources.
    /// </summary>
    public enum ET_ErrorType
    {
        All = 0 ,
        X = 1,
        Y = 2,
        Z = 3,
        D = 4,
        A1 = 5,
        A2 = 6,
        A3 = 7,
        A4 = 8,
        Control = 100,
        PLC = 101,
        AllAxes = 102
	};

    /// <summary>
    /// Numeric values match ET_IO_AnalogInfo_Type so the two can be cast one to the other.
    /// </summary>
    public enum ET_AnalogType
    {
        Unknown=0,
        Voltage=1,
        Voltage_p=2,
        Current=3,
        Current_0=4
    }

        /// <summary>
        /// (string LogMessage) gets invoked when a loggs message is created
        /// </summary>
	public delegate void delegateOnLogData(string LogMessage);
	/// <summary>
	/// (string ErrorText) gets invoked when an error occurs
	/// </summary>
	public delegate void delegateOnError(string ErrorText);

	/// <summary>
	/// When re-init, the reset of the communication functionality must be re-connected to the form
	/// </summary>
	public delegate void delegateOnCommunicationReinitialisation(class_ControllerCommunication newCommunication);

	/// <summary>
	/// Passes the export file and the G-code file of a started cycle.
	/// </summary>
	public delegate void delegateOnStart(string ExportFile, string GCodeFile);
}
