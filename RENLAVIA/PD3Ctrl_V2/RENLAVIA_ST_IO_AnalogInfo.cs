/*
 * Exposes one analog I/O description as typed properties: a title string of ioNameLength + 1
 * bytes, an enum right after it, and an LREAL factor in the last four words. The sized constructor
 * derives Size and every offset from the name length, while the default constructor keeps the
 * layout for a length of 49. SetComm must run before any property is read or written.
 */
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_IO_AnalogInfo : RENLAVIA.Communication.ITF_RENLAVIA_ST_IO_AnalogInfo, RENLAVIA.Communication.RENLAVIA_IData
    {
        #region PROTECTED / PRIVATE MEMBERS
        /// <summary>
        /// Used only in the sized constructor's calculations; the default constructor leaves it at
        /// zero.
        /// </summary>
        private int _ioNameLength;
        #region Communication
        private ControllerComm.class_ControllerCommunication ControllerComm;
        #endregion
        #endregion
        #region Base Address
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;
        private RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        #endregion

        public RENLAVIA_ST_IO_AnalogInfo(int ioNameLength)
        {
            _ioNameLength = ioNameLength;
            // The title takes (length + 2) / 2 words, and the enum adds one more word.
            Size = ((_ioNameLength + 2) / 2) + 1;
            // Rounds up to an even word count, so the factor starts on an even word.
            if (Size % 2 == 1) Size++;
            // Four more words hold the 8-byte LREAL. With length 49: 51 / 2 = 25, plus 1 gives 26,
            // already even, plus 4 gives 30, the default Size.
            Size += 4;
            _title_length = _ioNameLength + 1;
            // The enum starts right after the title bytes: 8 * 50 = 400 bits for length 49.
            _analogtype = 8 * (_ioNameLength + 1);
            // The factor occupies the last 64 bits: 30 * 16 - 64 = 416 for length 49.
            _factor = (Size * 16) - 64;
        }

        /// <summary>
        /// The field initializers match a name length of 49.
        /// </summary>
        public RENLAVIA_ST_IO_AnalogInfo()
		{
			Size = 30;
		}
        #region PUBLIC FUNCTIONS
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }
        #endregion
        #region GET & SET Functions
        #region Class specific Functions
        #region Generic Base Address
        [System.ComponentModel.Browsable(false)]
		public RENLAVIA.Communication.ST_BaseAddress BaseAddress
		{
			get { return mvarBaseAddress; }
			set
            {
                // A null value, or a negative Address or Offset, is ignored and no event fires.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // No handler is attached inside this class, so only outside subscribers react.
                onBaseAddressChanged?.Invoke(value);
            }
		}
        #endregion

        #region Generic Size (of struct)
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }
        #endregion

        #region Generic Read / Write Options
        [System.ComponentModel.Browsable(false)]
        public RENLAVIA.Communication.ET_ReadType ReadType
		{
			get { return (RENLAVIA.Communication.ET_ReadType)this.ControllerComm[this.mvarBaseAddress.ID]; }
			set { this.ControllerComm[this.mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
		}
		[System.ComponentModel.Browsable(false)]
        public RENLAVIA.Communication.ET_WriteType WriteType
		{
			get { return (RENLAVIA.Communication.ET_WriteType)this.ControllerComm.get_WriteType(this.mvarBaseAddress.ID); }
			set { this.ControllerComm.set_WriteType(this.mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
		}
        #endregion
        #endregion

        #region Get/Set Functions for Parameters
        #region Title
        [PLCInfo("STRING", 49)]
        public string Title
        {
            get { return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _title, _title_length); }
            set { this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _title, value, _title_length); }
        }
        #endregion
        #region AnalogType
        [PLCInfo("ET_IO_ANALOGINFO_TYPE")]
        public RENLAVIA.Communication.ET_IO_AnalogInfo_Type AnalogType
        {
            // The enum is read through an extension helper, which receives the communication
            // object and the absolute bit position.
            get { return ET_IO_AnalogInfo_Type_ext.GetValue_ET_IO_AnalogInfo_Type(this.ControllerComm, this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _analogtype); }
            set { ET_IO_AnalogInfo_Type_ext.SetValue_ET_IO_AnalogInfo_Type(this.ControllerComm, this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _analogtype, value); }
        }
        #endregion
        #region Factor
        [PLCInfo("LREAL")]
        public double Factor
        {
            get { return this.ControllerComm.GetValue_Double(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _factor); }
            set { this.ControllerComm.SetValue_Double(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _factor, value); }
        }
        #endregion
        #endregion
        #region Variables in Struct
        /// <summary>
        /// Offsets count bits from the base address offset, and the title length counts bytes.
        /// </summary>
        private int _title = 0;
        private int _title_length = 50;
        private int _analogtype = 400;
        private int _factor = 416;
        #endregion
        #endregion
    }
}
