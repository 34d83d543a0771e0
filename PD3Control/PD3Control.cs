using System;
using System.Collections.Generic;
using System.Threading;
using ControllerComm;
using PD3Control.Communication;
using RENLAVIA.Communication;
using RENLAVIA.PD3Ctrl_Identification_V3;

namespace PD3Control
{
    /// <summary>
    /// (string Name, string errorTxt) gets invoked when the error flag of a motor rises
    /// </summary>
    public delegate void delegateOnMotorError(string Name, string errorTxt);

    /// <summary>
    /// The machine object the controls connect to: it identifies the PLC, builds the matching PLC
    /// data map and keeps it up to date while connected. Events of the cyclic update (OnError,
    /// MotorData.OnMotorError) are raised on its own thread, not on the UI thread.
    /// </summary>
    public class PD3Control
    {
        /// <summary>
        /// Time between two communication cycles in ms.
        /// </summary>
        private const int CYCLETIME = 50;

        private ITF_PD3 plc = null;
        private Thread cycleThread = null;
        private volatile bool cycleRunning = false;

        public event delegateOnError OnError;
        public event delegateOnCommunicationReinitialisation OnCommunicationReinitialisation;
        public event delegateOnStart OnStartEvent;

        public PD3Control()
        {
            Port = 502;
            Status = new StatusData(this);
            ClearLists();
        }

        /// <summary>
        /// IP address of the PLC; there is no default, it comes from the program's settings.
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// Modbus TCP port of the PLC.
        /// </summary>
        public int Port { get; set; }

        public IOList<AnalogData> AnalogInput { get; private set; }
        public IOList<AnalogData> AnalogOutput { get; private set; }
        public IOList<DigitalData> DigitalInputs { get; private set; }
        public IOList<DigitalData> DigitalOutputs { get; private set; }
        public IOList<MotorData> Motor { get; private set; }
        public StatusData Status { get; private set; }

        internal ITF_PD3 PLC
        {
            get { return plc; }
        }

        /// <summary>
        /// Reads the identification, builds the PLC data map of that version and starts the
        /// cyclic update. Failures are reported through OnError.
        /// </summary>
        public void Connect()
        {
            Disconnect();
            try
            {
                if (string.IsNullOrEmpty(IPAddress))
                {
                    OnError?.Invoke("No PLC IP address set");
                    return;
                }

                // identification record (unit 255, address 0)
                PD3_Ident ident = new PD3_Ident();
                if (!ConnectChannel(ident)) return;
                bool read = ident.Update();
                ident.Disconnect();
                if (!read)
                {
                    OnError?.Invoke("Reading the PLC identification failed");
                    return;
                }

                ITF_RENLAVIA_ST_Identification id = ident.Identification;
                CommunicationVersion.ET_Version version;
                switch (id.stVersion.iMajor)
                {
                    case 2: version = CommunicationVersion.ET_Version.V2_0_0; break;
                    case 3: version = CommunicationVersion.ET_Version.V3_0_0; break;
                    default:
                        if (id.stVersion.iMajor < 2)
                        {
                            OnError?.Invoke(string.Format("PLC identification cannot be used (version {0}.{1}.{2})", id.stVersion.iMajor, id.stVersion.iMinor, id.stVersion.iPatch));
                            return;
                        }
                        version = CommunicationVersion.ET_Version.LastVersion;
                        break;
                }

                ITF_PD3 newPlc = CommunicationVersion.GetPLCCommunicationObject(version);
                newPlc.Initialise(id);
                class_ControllerCommunication comm = (class_ControllerCommunication)newPlc;
                if (!ConnectChannel(comm)) return;
                if (!comm.Update() || !newPlc.IONames.ManualUpdate())
                {
                    comm.Disconnect();
                    OnError?.Invoke("Reading the PLC data failed");
                    return;
                }

                plc = newPlc;
                BuildLists();
                OnCommunicationReinitialisation?.Invoke(comm);

                cycleRunning = true;
                cycleThread = new Thread(Cycle);
                cycleThread.Name = "PD3ControlCycle";
                cycleThread.IsBackground = true;
                cycleThread.Start();
            }
            catch (Exception ex)
            {
                OnError?.Invoke("Connecting to the PLC failed: " + ex.Message);
            }
        }

        public void Disconnect()
        {
            cycleRunning = false;
            if (cycleThread != null && cycleThread != Thread.CurrentThread) cycleThread.Join();
            cycleThread = null;
            if (plc != null) ((class_ControllerCommunication)plc).Disconnect();
            plc = null;
            ClearLists();
        }

        /// <summary>
        /// Starts a cycle on the PLC and passes the files of that cycle to the listeners.
        /// </summary>
        public void StartCycle(string ExportFile, string GCodeFile)
        {
            if (plc == null)
            {
                OnError?.Invoke("Start refused: not connected to the PLC");
                return;
            }
            plc.PCComm.Cmd.xStartCycle = true;
            OnStartEvent?.Invoke(ExportFile, GCodeFile);
        }

        /// <summary>
        /// Connects a channel to the configured PLC and waits until the attempt has ended.
        /// </summary>
        private bool ConnectChannel(class_ControllerCommunication comm)
        {
            comm.IPAddress = IPAddress;
            comm.Port = Port.ToString();
            int attempts = comm.Diagnostics.ConnectionCounter;
            int deadline = Environment.TickCount + (int)comm.TimeOut;
            comm.Connect();
            while (!comm.Connected() && comm.Diagnostics.ConnectionCounter == attempts && Environment.TickCount < deadline)
                Thread.Sleep(10);
            if (comm.Connected()) return true;
            comm.Disconnect();
            OnError?.Invoke(string.Format("PLC not reachable at {0}:{1}", IPAddress, Port));
            return false;
        }

        private void BuildLists()
        {
            ITF_RENLAVIA_ST_COMM_IO io = plc.PCComm.IO;
            ITF_RENLAVIA_ST_IO_Info names = plc.IONames;
            // V2 does not map AnalogOutputs_SetValue: its outputs are set through AnalogOutputs
            ITF_RENLAVIA_ARRAY_OF_WORD aoSet = plc.GetVersion() == CommunicationVersion.ET_Version.V2_0_0 ? io.AnalogOutputs : io.AnalogOutputs_SetValue;

            var ai = new List<AnalogData>();
            for (int i = 1; i <= Math.Min(plc.PCConfig.byNrOfAnalogInputs, io.AnalogInputs.Max[0]); i++)
                ai.Add(new AnalogData(io.AnalogInputs, null, names.AnalogInputs[i], i));
            var ao = new List<AnalogData>();
            for (int i = 1; i <= Math.Min(plc.PCConfig.byNrOfAnalogOutputs, io.AnalogOutputs.Max[0]); i++)
                ao.Add(new AnalogData(io.AnalogOutputs, aoSet, names.AnalogOutputs[i], i));
            var di = new List<DigitalData>();
            for (int i = 1; i <= Math.Min(plc.PCConfig.byNrOfDigitalInputs, io.DigitalInputs.Max[0]); i++)
                di.Add(new DigitalData(io.DigitalInputs, null, null, i));
            var dout = new List<DigitalData>();
            for (int i = 1; i <= Math.Min(plc.PCConfig.byNrOfDigitalOutputs, io.DigitalOutputs.Max[0]); i++)
                dout.Add(new DigitalData(io.DigitalOutputs, io.DigitalOutputs_Set, io.DigitalOutputs_Mask, i));
            var motors = new List<MotorData>();
            for (int i = 1; i <= Math.Min(plc.PCConfig.byNrOfAxes, plc.PCComm.Motor.Max[0]); i++)
                motors.Add(new MotorData(this, plc.PCComm.Motor[i], plc.PCConfig.Init[i], i));

            AnalogInput = new IOList<AnalogData>(ai);
            AnalogOutput = new IOList<AnalogData>(ao);
            DigitalInputs = new IOList<DigitalData>(di);
            DigitalOutputs = new IOList<DigitalData>(dout);
            Motor = new IOList<MotorData>(motors);
        }

        private void ClearLists()
        {
            AnalogInput = new IOList<AnalogData>(new List<AnalogData>());
            AnalogOutput = new IOList<AnalogData>(new List<AnalogData>());
            DigitalInputs = new IOList<DigitalData>(new List<DigitalData>());
            DigitalOutputs = new IOList<DigitalData>(new List<DigitalData>());
            Motor = new IOList<MotorData>(new List<MotorData>());
        }

        /// <summary>
        /// The cyclic update: exchanges the data with the PLC and watches the motors' error flags.
        /// </summary>
        private void Cycle()
        {
            class_ControllerCommunication comm = (class_ControllerCommunication)plc;
            IOList<MotorData> motors = Motor;
            bool lastOk = true;
            while (cycleRunning)
            {
                try
                {
                    bool ok = comm.Update();
                    if (!ok && lastOk) OnError?.Invoke(comm.Connected() ? "PLC communication error" : "PLC connection lost");
                    lastOk = ok;
                    for (int i = 1; i <= motors.Count; i++)
                        motors[i].CheckError();
                }
                catch (Exception ex)
                {
                    OnError?.Invoke("PLC update failed: " + ex.Message);
                }
                Thread.Sleep(CYCLETIME);
            }
        }
    }

    /// <summary>
    /// A list of the PLC's inputs, outputs or motors, numbered from 1.
    /// </summary>
    public class IOList<T>
    {
        private List<T> items;

        internal IOList(List<T> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int nr]
        {
            get { return items[nr - 1]; }
        }
    }

    /// <summary>
    /// One analog channel: Value is the IO word times the channel's factor from the IO names.
    /// </summary>
    public class AnalogData
    {
        private ITF_RENLAVIA_ARRAY_OF_WORD actual;
        private ITF_RENLAVIA_ARRAY_OF_WORD setValue;
        private ITF_RENLAVIA_ST_IO_AnalogInfo info;
        private int nr;

        internal AnalogData(ITF_RENLAVIA_ARRAY_OF_WORD actual, ITF_RENLAVIA_ARRAY_OF_WORD setValue, ITF_RENLAVIA_ST_IO_AnalogInfo info, int nr)
        {
            this.actual = actual;
            this.setValue = setValue;
            this.info = info;
            this.nr = nr;
        }

        public ET_AnalogType SignalType
        {
            get { return (ET_AnalogType)(int)info.AnalogType; }
        }

        /// <summary>
        /// A factor of 0 (not configured) leaves the IO word as it is.
        /// </summary>
        private double Factor
        {
            get { return info.Factor == 0 ? 1.0 : info.Factor; }
        }

        /// <summary>
        /// Setting it (outputs only) writes the output's set value.
        /// </summary>
        public double Value
        {
            get { return actual[nr] * Factor; }
            set
            {
                if (setValue == null) return;
                setValue[nr] = Convert.ToUInt16(value / Factor);
            }
        }
    }

    /// <summary>
    /// One byte of digital inputs or outputs; bit 0 is the first IO of the byte.
    /// </summary>
    public class DigitalData
    {
        private ITF_RENLAVIA_ARRAY_OF_BYTE actual;
        private ITF_RENLAVIA_ARRAY_OF_BYTE set;
        private ITF_RENLAVIA_ARRAY_OF_BYTE mask;
        private int nr;

        internal DigitalData(ITF_RENLAVIA_ARRAY_OF_BYTE actual, ITF_RENLAVIA_ARRAY_OF_BYTE set, ITF_RENLAVIA_ARRAY_OF_BYTE mask, int nr)
        {
            this.actual = actual;
            this.set = set;
            this.mask = mask;
            this.nr = nr;
        }

        public byte Value
        {
            get { return actual[nr]; }
        }

        public bool BitValue(byte bit)
        {
            return (Value & (1 << bit)) != 0;
        }

        /// <summary>
        /// Outputs only: the mask bit selects the output to drive, the set bit gives its level.
        /// </summary>
        public void SetBitValue(byte bit, bool value)
        {
            if (set == null) return;
            byte b = (byte)(1 << bit);
            set[nr] = value ? (byte)(set[nr] | b) : (byte)(set[nr] & ~b);
            mask[nr] = (byte)(mask[nr] | b);
        }
    }

    public class StatusData
    {
        private PD3Control owner;

        internal StatusData(PD3Control owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The G-code line the PLC is running (0 while not connected).
        /// </summary>
        public int ActualLineNr
        {
            get { return owner.PLC == null ? 0 : owner.PLC.PCComm.Stat.diActualLineNr; }
        }
    }

    /// <summary>
    /// One axis of the machine, mapped onto PCComm.Motor[n] and PCConfig.Init[n].
    /// </summary>
    public class MotorData
    {
        public class InitData
        {
            private ITF_RENLAVIA_ST_CONFIG_Init init;

            internal InitData(ITF_RENLAVIA_ST_CONFIG_Init init)
            {
                this.init = init;
            }

            public double ManualVelocity { get { return init.rManuVel; } }
            public double ManualAcceleration { get { return init.rManuAcc; } }
            public double ManualDeceleration { get { return init.rManuDec; } }
        }

        private PD3Control owner;
        private ITF_RENLAVIA_ST_COMM_Motor motor;
        private ITF_RENLAVIA_ST_CONFIG_Init config;
        private int nr;
        private bool lastError = false;

        public event delegateOnMotorError OnMotorError;

        internal MotorData(PD3Control owner, ITF_RENLAVIA_ST_COMM_Motor motor, ITF_RENLAVIA_ST_CONFIG_Init config, int nr)
        {
            this.owner = owner;
            this.motor = motor;
            this.config = config;
            this.nr = nr;
            Init = config == null ? null : new InitData(config);
        }

        /// <summary>
        /// Manual velocity, acceleration and deceleration from the configuration; null until the
        /// configuration is read.
        /// </summary>
        public InitData Init { get; private set; }

        public double ActualPosition { get { return motor.Stat.rActualPosition; } }
        public bool Enabled { get { return motor.Stat.stMotorState.xEnabled; } }
        public bool Homed { get { return motor.Stat.stMotorState.xHomed; } }
        public bool Error { get { return motor.Stat.stMotorState.xError; } }
        public short DComState { get { return motor.Stat.iState; } }
        public bool Infinite { get { return motor.Config.xInfinite; } }
        public double MinimumPosition { get { return motor.Config.rMinPosition; } }
        public double MaximumPosition { get { return motor.Config.rMaxPosition; } }

        public void Enable() { motor.Cmd.xEnable = true; }
        public void Disable() { motor.Cmd.xDisable = true; }
        public void Stop() { motor.Cmd.xStop = true; }
        public void Reset() { motor.Cmd.xResetErrors = true; }
        public void Home() { motor.Cmd.xStartHome = true; }

        public void MoveAbsolute(double position, double velocity, double acceleration, double deceleration)
        {
            SetMotion(position, velocity, acceleration, deceleration);
            motor.Cmd.xStartAbs = true;
        }

        public void MoveRelative(double distance, double velocity, double acceleration, double deceleration)
        {
            SetMotion(distance, velocity, acceleration, deceleration);
            motor.Cmd.xStartRel = true;
        }

        /// <summary>
        /// The sign of the velocity picks the direction.
        /// </summary>
        public void MoveVelocity(double velocity, double acceleration, double deceleration)
        {
            motor.Cmd.rVelocity = (float)Math.Abs(velocity);
            motor.Cmd.rAcceleration = (float)acceleration;
            motor.Cmd.rDeceleration = (float)deceleration;
            if (velocity < 0)
                motor.Cmd.xStartVelNeg = true;
            else
                motor.Cmd.xStartVelPos = true;
        }

        private void SetMotion(double position, double velocity, double acceleration, double deceleration)
        {
            motor.Cmd.rPosition = (float)position;
            motor.Cmd.rVelocity = (float)velocity;
            motor.Cmd.rAcceleration = (float)acceleration;
            motor.Cmd.rDeceleration = (float)deceleration;
        }

        /// <summary>
        /// Called by the cyclic update: raises OnMotorError when the error flag rises.
        /// </summary>
        internal void CheckError()
        {
            bool error = Error;
            if (error && !lastError)
            {
                string name = string.IsNullOrEmpty(config.Name) ? "Axis " + nr : config.Name;
                string text = owner.PLC.PCComm.Stat.sError;
                if (string.IsNullOrEmpty(text)) text = string.Format("Error on axis {0} (state {1})", nr, DComState);
                OnMotorError?.Invoke(name, text);
            }
            lastError = error;
        }
    }
}
