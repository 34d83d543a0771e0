/*
 * Exposes one configuration record in controller memory as typed properties. Each accessor reads
 * or writes through a shared class_ControllerCommunication at the record's unit and address,
 * adding its fixed field offset to the base offset. The record also forwards read-type and
 * write-type settings to the same object, keyed by the base address's ID. SetComm must run before
 * any access. Until BaseAddress is assigned, the default address applies: Address 0, Offset 0,
 * UnitID -1, ID 0.
 */
namespace RENLAVIA.PD3Ctrl_V2
{
    using RENLAVIA.Communication;
    using ControllerComm;

    public class RENLAVIA_ST_CONFIG_Modes : RENLAVIA.Communication.RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_CONFIG_Modes
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;
        /// <summary>
        /// Starts as a fresh address with ID 0, so ReadType and WriteType act on ID 0 until a real
        /// address is assigned.
        /// </summary>
        private RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;

        /// <summary>
        /// Name is passed a length of 20; 0 + 20 × 8 = 160 is where Velocity starts.
        /// </summary>
        private int _name = 0, _name_length = 20;
        /// <summary>
        /// REAL fields step by 32 and the two WORD fields by 16 (352, 368), then the REALs resume
        /// at 384. Data6 at 608 ends at 640, and 640 / 16 = 40, the Size set in the constructor.
        /// </summary>
        private int _velocity = 160;
        private int _acceleration = 192;
        private int _deceleration = 224;
        private int _dummy1 = 256;
        private int _dummy2 = 288;
        private int _dummy3 = 320;
        private int _iomask = 352;
        private int _ioset = 368;
        private int _offsetx = 384;
        private int _offsety = 416;
        private int _data1 = 448;
        private int _data2 = 480;
        private int _data3 = 512;
        private int _data4 = 544;
        private int _data5 = 576;
        private int _data6 = 608;

        public RENLAVIA_ST_CONFIG_Modes()
        {
            // Size is fixed here and only exposed through the property below.
            this.Size = 40;
        }

        /// <summary>
        /// Only stores the channel; every accessor, ReadType and WriteType included, dereferences
        /// it.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }

        /// <summary>
        /// A null value, a negative Address or a negative Offset is ignored silently and the old
        /// address stays. Nothing in this setter registers a range with ControllerComm, so moving
        /// the record does not re-register it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public RENLAVIA.Communication.ST_BaseAddress BaseAddress
        {
            get
            {
                return this.mvarBaseAddress;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                else if (value.Address < 0)
                {
                    return;
                }
                else if (value.Offset < 0)
                {
                    return;
                }
                else
                {
                    this.mvarBaseAddress = value;
                    if (this.onBaseAddressChanged != null)
                    {
                        this.onBaseAddressChanged(value);
                    }
                    return;
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }
        /// <summary>
        /// The casts convert by underlying numeric value in both directions. ET_ReadType and
        /// enumReadType therefore need matching numbers for a value to survive a round trip.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public RENLAVIA.Communication.ET_ReadType ReadType
        {
            get
            {
                return (RENLAVIA.Communication.ET_ReadType)this.ControllerComm[mvarBaseAddress.ID];
            }
            set
            {
                this.ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value;
            }
        }
        /// <summary>
        /// Same numeric-value casting as ReadType, using the get_WriteType and set_WriteType calls
        /// keyed by the same ID.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public RENLAVIA.Communication.ET_WriteType WriteType
        {
            get
            {
                return (RENLAVIA.Communication.ET_WriteType)this.ControllerComm.get_WriteType(mvarBaseAddress.ID);
            }
            set
            {
                this.ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value);
            }
        }

        /// <summary>
        /// The tag says 19, but the accessors pass _name_length (20) to the string calls.
        /// </summary>
        [PLCInfo("STRING", 19)]
        public string Name
        {
            get
            {
                return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._name, this._name_length);
            }
            set
            {
                this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._name, value, this._name_length);
            }
        }

        /// <summary>
        /// REAL fields go through the Single calls, 32 apart starting at 160.
        /// </summary>
        [PLCInfo("REAL")]
        public float Velocity
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._velocity);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._velocity, value);
            }
        }

        [PLCInfo("REAL")]
        public float Acceleration
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._acceleration);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._acceleration, value);
            }
        }

        [PLCInfo("REAL")]
        public float Deceleration
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._deceleration);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._deceleration, value);
            }
        }

        /// <summary>
        /// Dummy1 to Dummy3 fill offsets 256, 288 and 320, and are read and written like the other
        /// REALs.
        /// </summary>
        [PLCInfo("REAL")]
        public float Dummy1
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._dummy1);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._dummy1, value);
            }
        }

        [PLCInfo("REAL")]
        public float Dummy2
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._dummy2);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._dummy2, value);
            }
        }

        [PLCInfo("REAL")]
        public float Dummy3
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._dummy3);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._dummy3, value);
            }
        }

        /// <summary>
        /// WORD fields go through the 16-bit unsigned calls; IOMask at 352 is followed 16 later by
        /// IOSet.
        /// </summary>
        [PLCInfo("WORD")]
        public ushort IOMask
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._iomask);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._iomask, value);
            }
        }

        [PLCInfo("WORD")]
        public ushort IOSet
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._ioset);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._ioset, value);
            }
        }

        /// <summary>
        /// The REAL spacing resumes here after the two 16-wide WORD fields.
        /// </summary>
        [PLCInfo("REAL")]
        public float OffsetX
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._offsetx);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._offsetx, value);
            }
        }

        [PLCInfo("REAL")]
        public float OffsetY
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._offsety);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._offsety, value);
            }
        }

        /// <summary>
        /// Data1 to Data6 run from 448 to 608 in steps of 32.
        /// </summary>
        [PLCInfo("REAL")]
        public float Data1
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data1);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data1, value);
            }
        }

        [PLCInfo("REAL")]
        public float Data2
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data2);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data2, value);
            }
        }

        [PLCInfo("REAL")]
        public float Data3
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data3);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data3, value);
            }
        }

        [PLCInfo("REAL")]
        public float Data4
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data4);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data4, value);
            }
        }

        [PLCInfo("REAL")]
        public float Data5
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data5);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data5, value);
            }
        }

        /// <summary>
        /// Last field of the record; its end at 640 sets the 40 used for Size.
        /// </summary>
        [PLCInfo("REAL")]
        public float Data6
        {
            get
            {
                return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data6);
            }
            set
            {
                this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._data6, value);
            }
        }
    }
}
