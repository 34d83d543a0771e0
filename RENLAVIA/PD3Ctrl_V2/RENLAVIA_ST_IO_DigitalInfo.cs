/*
 * Exposes one digital I/O description: a title string, a 16-bit number, and an array of eight text
 * strings of the same length, laid out back to back. The sized constructor derives Size and
 * offsets from ioNameLength and attaches a handler that places the text array after the number;
 * the default constructor uses the layout for a length of 49. BaseAddress and SetComm both pass
 * through to the text array, so it follows this structure's address and communication object.
 */
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_IO_DigitalInfo : RENLAVIA.Communication.RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_IO_DigitalInfo
    {
        #region PROTECTED / PRIVATE MEMBERS
        private int _ioNameLength;
        #region Communication
        private ControllerComm.class_ControllerCommunication ControllerComm;
		#endregion
		#region Arrays
		private RENLAVIA_ARRAY_OF_STRING _Texts;
		#endregion
		#endregion
		#region Base Address
		internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;
		private RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        #endregion

        public RENLAVIA_ST_IO_DigitalInfo(int ioNameLength)
        {
            // Assigned through the Texts setter: eight strings of ioNameLength characters, indexed
            // 1 to 8.
            Texts = new RENLAVIA.PD3Ctrl_V2.RENLAVIA_ARRAY_OF_STRING(ioNameLength, 1, 8);
            _ioNameLength = ioNameLength;
            // Nine strings of (length + 1) / 2 words each, the title plus eight texts, and one
            // word for Number: 9 * 25 + 1 = 226 for length 49.
            Size = (9 * ((_ioNameLength + 1) / 2)) + 1;
            _title_length = _ioNameLength + 1;
            // Number follows the title bytes, at bit 400 for length 49.
            _number = 8 * (_ioNameLength + 1);
            // The handler runs after the setter's fixed placement, so its text offset is the one
            // that stays.
            this.onBaseAddressChanged += baseAddressChanged;
        }

        private void baseAddressChanged(RENLAVIA.Communication.ST_BaseAddress value)
        {
            mvarBaseAddress = value;
            // The texts start after the title words and the Number word: 25 + 1 = 26 for length
            // 49, the same word the setter uses.
            _Texts.BaseAddress = value.Clone((_ioNameLength + 1) / 2 + 1);
        }

        /// <summary>
        /// No handler is attached, so the setter's word 26 stays, which fits names of 49
        /// characters.
        /// </summary>
        public RENLAVIA_ST_IO_DigitalInfo()
        {
            _Texts = new RENLAVIA.PD3Ctrl_V2.RENLAVIA_ARRAY_OF_STRING(49, 1, 8);
            Size = 226;
        }

        #region PUBLIC FUNCTIONS
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
			// The text array receives the same communication object, so its strings share this
			// structure's connection.
			_Texts.SetComm(this.ControllerComm);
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
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // Fixed at word 26. For instances from the sized constructor, the event raised
                // next replaces this with the computed position.
                _Texts.BaseAddress = value.Clone(26, 0);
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
        #region Number
        [PLCInfo("INT")]
        public short Number
        {
            // A 16-bit INT at _number, directly after the title bytes.
            get { return this.ControllerComm.GetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _number); }
            set { this.ControllerComm.SetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _number, value); }
        }
        #endregion
        #region Texts
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_STRING Texts
		{
			get { return (this._Texts); }
			// Only the concrete RENLAVIA_ARRAY_OF_STRING is accepted. Other implementations fail
			// the cast.
			set { this._Texts = (RENLAVIA_ARRAY_OF_STRING)value; }
		}
        #endregion
        #endregion
        #region Variables in Struct
        /// <summary>
        /// Bit offsets from the base address offset. The defaults match a name length of 49.
        /// </summary>
        private int _title = 0;
        private int _title_length = 50;
        private int _number = 400;
        #endregion
        #endregion
    }
}
