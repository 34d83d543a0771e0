/*
 * Exposes one status block of a controller as typed properties. Each getter or setter reads or
 * writes a single field through the shared communication object, addressed by the base address's
 * unit, address and offset plus a fixed offset for that field. Field offsets count bits and Size
 * counts 16-bit words, so one Size unit equals 16 offset units. The sized constructor takes the
 * length of the two strings from the identification object and moves the error string to follow
 * the status string; the default constructor keeps the 80-byte layout. SetComm must run before any
 * field property, ReadType or WriteType is used.
 */
namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_COMM_Stat : RENLAVIA.Communication.RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Stat
	{
		#region PROTECTED / PRIVATE MEMBERS
		/// <summary>
		/// Read only in the sized constructor, for the status length; the default constructor
		/// leaves it null.
		/// </summary>
		private RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification identification;
        #region Communication
        /// <summary>
        /// Null until SetComm is called. Every field property, ReadType and WriteType dereferences
        /// it, so using them before SetComm throws a NullReferenceException.
        /// </summary>
        private ControllerComm.class_ControllerCommunication ControllerComm;
        #endregion
        #endregion
        #region Base Address
        /// <summary>
        /// Raised by the BaseAddress setter after the new value is stored. No handler is attached
        /// inside this class, so only subscribers elsewhere in the assembly receive it.
        /// </summary>
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;
		/// <summary>
		/// Starts as a fresh ST_BaseAddress, so the properties have an address before BaseAddress
		/// is first assigned. The setter replaces this reference rather than changing the object it
		/// points to.
		/// </summary>
		private RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        #endregion

        public RENLAVIA_ST_COMM_Stat(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification)
        {
            identification = Identification;
            // There are 11 words of fixed fields, then two strings of (length + 1) bytes each,
            // back to back, which together take length + 1 words. With length 79 this gives
            // 11 + 80 = 91, the same as the default constructor.
            Size = 11 + (identification.uiStatusLength + 1);
            // Both strings reserve one byte more than the status length, and this constructor
            // always gives them the same length.
            _sstatus_length = identification.uiStatusLength + 1;
            _serror_length = identification.uiStatusLength + 1;
            // _sstatus keeps its field value of 176 bits, right after the 11 fixed words, and the
            // error string follows the status bytes. With a status length of 79: 176 + 80 * 8 =
            // 816, the field default.
            _serror = _sstatus + (_sstatus_length * 8);
        }

        /// <summary>
        /// The field initializers give the layout for a status length of 79. identification stays
        /// null.
        /// </summary>
        public RENLAVIA_ST_COMM_Stat()
        {
            Size = 91;
        }

        #region PUBLIC FUNCTIONS
        /// <summary>
        /// Only stores the object and performs no read or write. Calling it again switches every
        /// property to the new object.
        /// </summary>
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
			// A null value, or a negative Address or Offset, is ignored without notice: the old
			// address stays and no event fires.
			set
            {
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // The event fires after mvarBaseAddress is updated, so a handler that reads
                // BaseAddress sees the new value.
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
			// The read mode is kept in the communication object under the base address ID, not in
			// this instance. Instances using the same communication object and ID share one mode.
			// The casts between the two enum types map by numeric value.
			get { return (RENLAVIA.Communication.ET_ReadType)this.ControllerComm[this.mvarBaseAddress.ID]; }
			set { this.ControllerComm[this.mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
		}
		[System.ComponentModel.Browsable(false)]
        public RENLAVIA.Communication.ET_WriteType WriteType
		{
			// Keyed by ID the same way as ReadType, through the get_ and set_WriteType accessor
			// methods.
			get { return (RENLAVIA.Communication.ET_WriteType)this.ControllerComm.get_WriteType(this.mvarBaseAddress.ID); }
			set { this.ControllerComm.set_WriteType(this.mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
		}
        #endregion
        #endregion

        #region Get/Set Functions for Parameters
        #region xAllAxesReady
        [PLCInfo("BOOL")]
        public bool xAllAxesReady
        {
            // BOOL offsets step by 8 bits, so each flag takes a whole byte. This flag is the first
            // byte of the block.
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xallaxesready); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xallaxesready, value); }
        }
        #endregion
        #region xAllAxesEnabled
        [PLCInfo("BOOL")]
        public bool xAllAxesEnabled
        {
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xallaxesenabled); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xallaxesenabled, value); }
        }
        #endregion
        #region xAllAxesHomed
        [PLCInfo("BOOL")]
        public bool xAllAxesHomed
        {
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xallaxeshomed); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xallaxeshomed, value); }
        }
        #endregion
        #region xSomeAxesEnabled
        [PLCInfo("BOOL")]
        public bool xSomeAxesEnabled
        {
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xsomeaxesenabled); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xsomeaxesenabled, value); }
        }
        #endregion
        #region xSomeAxesInError
        [PLCInfo("BOOL")]
        public bool xSomeAxesInError
        {
            // Like the other flags, this reads a single byte at the block's offset plus its own
            // bit offset. Reads and writes are independent of the other flags.
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xsomeaxesinerror); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xsomeaxesinerror, value); }
        }
        #endregion
        #region xSomeAxesMoving
        [PLCInfo("BOOL")]
        public bool xSomeAxesMoving
        {
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xsomeaxesmoving); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xsomeaxesmoving, value); }
        }
        #endregion
        #region xLimitActive
        [PLCInfo("BOOL")]
        public bool xLimitActive
        {
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xlimitactive); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xlimitactive, value); }
        }
        #endregion
        #region xCycleBusy
        [PLCInfo("BOOL")]
        public bool xCycleBusy
        {
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xcyclebusy); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xcyclebusy, value); }
        }
        #endregion
        #region xCyclePaused
        [PLCInfo("BOOL")]
        public bool xCyclePaused
        {
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xcyclepaused); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xcyclepaused, value); }
        }
        #endregion
        #region xResetSercosBusy
        [PLCInfo("BOOL")]
        public bool xResetSercosBusy
        {
            get { return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xresetsercosbusy); }
            set { this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _xresetsercosbusy, value); }
        }
        #endregion
        #region byActualMode
        [PLCInfo("BYTE")]
        public byte byActualMode
        {
            // The byte at bit 80 is followed by one unused byte, so the DINT below starts on a
            // 16-bit boundary at bit 96.
            get { return this.ControllerComm.GetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _byactualmode); }
            set { this.ControllerComm.SetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _byactualmode, value); }
        }
        #endregion
        #region diActualLineNr
        [PLCInfo("DINT")]
        public int diActualLineNr
        {
            // The 32-bit value covers bits 96 to 127, and the REAL starts at 128.
            get { return this.ControllerComm.GetValue_Int32(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _diactuallinenr); }
            set { this.ControllerComm.SetValue_Int32(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _diactuallinenr, value); }
        }
        #endregion
        #region rActualVelocityXY
        [PLCInfo("REAL")]
        public float rActualVelocityXY
        {
            // The 32-bit REAL ends at bit 160, where the INT begins.
            get { return this.ControllerComm.GetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _ractualvelocityxy); }
            set { this.ControllerComm.SetValue_Single(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _ractualvelocityxy, value); }
        }
        #endregion
        #region iErrorNr
        [PLCInfo("INT")]
        public short iErrorNr
        {
            // The 16-bit INT ends at bit 176, the end of the 11 fixed words, where the status
            // string begins.
            get { return this.ControllerComm.GetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _ierrornr); }
            set { this.ControllerComm.SetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _ierrornr, value); }
        }
        #endregion
        #region sStatus
        [PLCInfo("STRING", 79)]
        public string sStatus
        {
            // The byte count passed is _sstatus_length, which the sized constructor sets from the
            // identification. The number in the attribute is not used by this call.
            get { return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _sstatus, _sstatus_length); }
            set { this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _sstatus, value, _sstatus_length); }
        }
        #endregion
        #region sError
        [PLCInfo("STRING", 79)]
        public string sError
        {
            // _serror depends on the status string's length, so a different status length moves
            // this string as well.
            get { return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _serror, _serror_length); }
            set { this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _serror, value, _serror_length); }
        }
        #endregion
        #endregion
        #region Variables in Struct
        /// <summary>
        /// Offsets count bits from the base address offset. The ten BOOL flags fill bits 0 to 79.
        /// </summary>
        private int _xallaxesready = 0;
        private int _xallaxesenabled = 8;
        private int _xallaxeshomed = 16;
        private int _xsomeaxesenabled = 24;
        private int _xsomeaxesinerror = 32;
        private int _xsomeaxesmoving = 40;
        private int _xlimitactive = 48;
        private int _xcyclebusy = 56;
        private int _xcyclepaused = 64;
        private int _xresetsercosbusy = 72;
        private int _byactualmode = 80;
        private int _diactuallinenr = 96;
        private int _ractualvelocityxy = 128;
        private int _ierrornr = 160;
        private int _sstatus = 176;
        /// <summary>
        /// String lengths count bytes. 80 bytes span 640 bits, which puts sError at 176 + 640 =
        /// 816.
        /// </summary>
        private int _sstatus_length = 80;
        private int _serror = 816;
        private int _serror_length = 80;
        #endregion
        #endregion
    }
}
