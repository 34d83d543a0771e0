/*
 * Maps a command block and a motor container onto controller memory relative to a BaseAddress.
 * RENLAVIA_ST_COMM_Cmd reads and writes each BOOL and REAL field through
 * class_ControllerCommunication at a fixed bit offset on every access, with no local copy.
 * RENLAVIA_ST_COMM_Motor owns Config, Cmd and Stat parts. Setting its BaseAddress gives each part
 * its own address from Clone, and SetComm hands all three the same communication object. SetComm
 * must run before any field access; until BaseAddress is set, accessors use a default-constructed
 * ST_BaseAddress.
 */
using ControllerComm;
using System;
using System.ComponentModel;

namespace RENLAVIA.PD3Ctrl_V3
{

    public class RENLAVIA_ST_COMM_Cmd : RENLAVIA.Communication.RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Cmd
    {
        class_ControllerCommunication ControllerComm;
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;

        /// <summary>
        /// Starting with a fresh instance means accessors never see a null address, even before
        /// BaseAddress is assigned.
        /// </summary>
        RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        [Browsable(false)]
        public RENLAVIA.Communication.ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                // A null value, or a negative Address or Offset, is ignored silently, keeping the
                // previous address.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;

                mvarBaseAddress = value;
                if (onBaseAddressChanged != null)
                    onBaseAddressChanged(value);
            }
        }

        [Browsable(false)]
        public Int32 Size { get; private set; }

        /// <summary>
        /// Size 6 follows from the layout: eight BOOLs at bit offsets 0 to 56 take 8 bytes, and the
        /// 32-bit REAL at bit 64 takes 4 more. That makes 12 bytes, or 6 two-byte units.
        /// </summary>
        public RENLAVIA_ST_COMM_Cmd()
        {
            Size = 6;
        }
        public void SetComm(class_ControllerCommunication ComObject)
        {
            ControllerComm = ComObject;
        }

        /// <summary>
        /// Field offsets count bits from BaseAddress.Offset. Each BOOL is given a whole byte, so
        /// the offsets step by 8.
        /// </summary>
        Int32 _xenable = 0;
        [PLCInfo("BOOL")]
        public bool xEnable
        {
            get
            {
                // Every read goes to ControllerComm, so two reads can differ if the controller
                // value changed between them.
                return ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _xenable);

            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _xenable, value);
            }
        }
        Int32 _xdisable = 8;
        [PLCInfo("BOOL")]
        public bool xDisable
        {
            get
            {
                return ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _xdisable);

            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _xdisable, value);
            }
        }
        Int32 _xreset = 16;
        [PLCInfo("BOOL")]
        public bool xReset
        {
            get
            {
                return ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _xreset);

            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _xreset, value);
            }
        }
        Int32 _xstopall = 24;
        [PLCInfo("BOOL")]
        public bool xStopAll
        {
            get
            {
                return ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _xstopall);

            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstopall, value);
            }
        }
        Int32 _xhome = 32;
        [PLCInfo("BOOL")]
        public bool xHome
        {
            get
            {
                return ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _xhome);

            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhome, value);
            }
        }
        Int32 _xstartcycle = 40;
        [PLCInfo("BOOL")]
        public bool xStartCycle
        {
            get
            {
                return ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _xstartcycle);

            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartcycle, value);
            }
        }
        Int32 _xstopcycle = 48;
        [PLCInfo("BOOL")]
        public bool xStopCycle
        {
            get
            {
                return ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _xstopcycle);

            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstopcycle, value);
            }
        }
        Int32 _xpause = 56;
        [PLCInfo("BOOL")]
        public bool xPause
        {
            get
            {
                return ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _xpause);

            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _xpause, value);
            }
        }
        /// <summary>
        /// The REAL comes straight after the eight BOOL bytes, at bit 64.
        /// </summary>
        Int32 _rveloveride = 64;
        [PLCInfo("REAL")]
        public float rVelOveride
        {
            get
            {
                return ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address , mvarBaseAddress.Offset + _rveloveride);

            }
            set
            {
                ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rveloveride, value);
            }
        }
    }

    /// <summary>
    /// Holds no fields of its own. It routes addresses and communication to its Config, Cmd and
    /// Stat parts, which do the reads and writes.
    /// </summary>
    public class RENLAVIA_ST_COMM_Motor : RENLAVIA.Communication.RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Motor
    {
        class_ControllerCommunication ControllerComm;
        RENLAVIA_ST_COMM_Motor_Config _Config;
        RENLAVIA_ST_COMM_Motor_Cmd  _Cmd;
        RENLAVIA_ST_COMM_Motor_Stat _Stat;
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;

        RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        [Browsable(false)]
        public RENLAVIA.Communication.ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;

                mvarBaseAddress = value;
                // The parts get Clone first arguments of 0, 12 and 28. Those gaps of 12 and 16
                // leave the last 7 of Size 35 for Stat.
                _Config.BaseAddress = value.Clone(0, 0);
                _Cmd.BaseAddress = value.Clone(12, 0);
                _Stat.BaseAddress = value.Clone(28, 0);
                // Listeners run only after all three parts have new addresses.
                if (onBaseAddressChanged != null)
                    onBaseAddressChanged(value);
            }
        }
        [Browsable(false)]
        public Int32 Size { get; private set; }

        /// <summary>
        /// The parts are created here so that SetComm and the BaseAddress setter can forward to
        /// them without null checks.
        /// </summary>
        public RENLAVIA_ST_COMM_Motor()
        {
            _Config = new RENLAVIA_ST_COMM_Motor_Config();
            _Cmd = new RENLAVIA_ST_COMM_Motor_Cmd();
            _Stat = new RENLAVIA_ST_COMM_Motor_Stat();
            Size = 35;
        }

        /// <summary>
        /// A part assigned later through Config, Cmd or Stat gets no communication object unless
        /// SetComm runs again.
        /// </summary>
        public void SetComm(class_ControllerCommunication ComObject)
        {
            ControllerComm = ComObject;
            _Config.SetComm(ControllerComm);
            _Cmd.SetComm(ControllerComm);
            _Stat.SetComm(ControllerComm);
        }

        /// <summary>
        /// The setters cast to the concrete classes, so assigning another implementation of the
        /// interface throws InvalidCastException. A new part keeps its own address until
        /// BaseAddress is set again.
        /// </summary>
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Motor_Config Config { get => _Config; set => _Config = (RENLAVIA_ST_COMM_Motor_Config)value; }
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Motor_Cmd Cmd { get => _Cmd; set => _Cmd = (RENLAVIA_ST_COMM_Motor_Cmd)value; }
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Motor_Stat Stat { get => _Stat; set => _Stat = (RENLAVIA_ST_COMM_Motor_Stat)value; }
    }
}
