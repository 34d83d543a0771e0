/*
 * Exposes one configuration block of a controller: five byte counters, an array of per-axis Init
 * structures, an array of 20 Modes structures and four 20-byte network strings at the end. Setting
 * BaseAddress gives every array element its own word position inside the block, and SetComm hands
 * the communication object to every element. Both must be repeated if Init or Modes is replaced.
 * The sized constructor scales the block with identification.uiMaxNrOfAxes and attaches a handler
 * that recomputes the element positions for that axis count; the default constructor keeps the
 * layout for eight axes.
 */
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_CONFIG : RENLAVIA.Communication.RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_CONFIG
	{
		#region PROTECTED / PRIVATE MEMBERS
		/// <summary>
		/// Supplies uiMaxNrOfAxes to the sized constructor and to baseAddressChanged. It is null
		/// after the default constructor.
		/// </summary>
		private RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification identification;
        #region Communication
        private ControllerComm.class_ControllerCommunication ControllerComm;
        #endregion
        #region Arrays
        /// <summary>
        /// Each element keeps its own base address and communication object, and this class pushes
        /// both down to the elements.
        /// </summary>
        private RENLAVIA_ARRAY_OF_ST_CONFIG_Init _Init;
		private RENLAVIA_ARRAY_OF_ST_CONFIG_Modes _Modes;
		#endregion
		#endregion
		#region Base Address
		/// <summary>
		/// The sized constructor subscribes baseAddressChanged here, so the setter's own element
		/// placement is followed by the handler's.
		/// </summary>
		internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;
		private RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        #endregion

        public RENLAVIA_ST_CONFIG(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification)
        {
            identification = Identification;
            // One Init element per axis, indexed from 1 to uiMaxNrOfAxes.
            _Init = new RENLAVIA_ARRAY_OF_ST_CONFIG_Init(1, identification.uiMaxNrOfAxes);
            // Both constructors fix the Modes count at 20.
            _Modes = new RENLAVIA_ARRAY_OF_ST_CONFIG_Modes(1, 20);
            // Must be attached before BaseAddress is first set, because the handler supplies the
            // Modes positions for the real axis count.
            this.onBaseAddressChanged += baseAddressChanged;
            // Four words hold the five counter bytes with padding, then come both arrays, then 40
            // words for the four 20-byte strings. With 8 axes, 30-word Init elements and 40-word
            // Modes elements: 4 + 240 + 800 + 40 = 1084, the default Size.
            Size = 4 + (identification.uiMaxNrOfAxes * ((RENLAVIA_IData)_Init[0]).Size) + (20 * ((RENLAVIA_IData)_Modes[0]).Size) + 40;
            // The strings fill the last 40 words. Size is in words and offsets in bits, so for
            // Size 1084 the IP address starts at 1044 * 16 = 16704.
            _ipaddress = (Size - 40) * 16;
            // Each string advances 160 bits, which is 20 bytes. For 1084 words this gives 16864,
            // 17024 and 17184, the field defaults.
            _network = _ipaddress + 160;
            _netmask = _network + 160;
            _gateway = _netmask + 160;
        }

        /// <summary>
        /// Runs after the setter's loops, so its positions replace the setter's. Init elements go
        /// at word 4 + j * 30, and Modes follow all Init elements at 4 + axes * 30 + j * 40, with j
        /// counted from zero.
        /// </summary>
        private void baseAddressChanged(RENLAVIA.Communication.ST_BaseAddress value)
        {
            mvarBaseAddress = value;
            for(int i = 1; i <= identification.uiMaxNrOfAxes; i++)
            {
                // j is zero for the first element, whatever the array's lower bound is.
                int j = i - Init.Min[0];
                ((RENLAVIA_IData)_Init[i]).BaseAddress = value.Clone(4 + (j * 30), 0);
            }
            for (int i = 1; i <= 20; i++)
            {
                // With 8 axes the first mode lands at 4 + 240 = 244, the same word the setter
                // uses.
                int j = i - Modes.Min[0];
                ((RENLAVIA_IData)_Modes[i]).BaseAddress = value.Clone(4 + (identification.uiMaxNrOfAxes * 30) + (j * 40), 0);
            }
        }

        /// <summary>
        /// Sized for 8 axes. No handler is attached, so the setter's fixed Modes start of 244,
        /// which equals 4 + 8 * 30, stays in place.
        /// </summary>
        public RENLAVIA_ST_CONFIG()
        {
            _Init = new RENLAVIA_ARRAY_OF_ST_CONFIG_Init(1, 8);
            _Modes = new RENLAVIA_ARRAY_OF_ST_CONFIG_Modes(1, 20);
            Size = 1084;
        }

        #region PUBLIC FUNCTIONS
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
            // The loops run from Min[0] to Max[0] inclusive, so every element receives the same
            // communication object.
            for (int i = ((RENLAVIA_IArray)_Init).Min[0]; i <= ((RENLAVIA_IArray)_Init).Max[0]; i++) ((RENLAVIA_ST_CONFIG_Init)_Init[i]).SetComm(this.ControllerComm);
            for (int i = ((RENLAVIA_IArray)_Modes).Min[0]; i <= ((RENLAVIA_IArray)_Modes).Max[0]; i++) ((RENLAVIA_ST_CONFIG_Modes)_Modes[i]).SetComm(this.ControllerComm);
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
                // Invalid values leave this address and every element address unchanged, and no
                // event fires.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // Init elements are placed first, 30 words apart, starting at word 4.
                for (int i = ((RENLAVIA_IArray)_Init).Min[0]; i <= ((RENLAVIA_IArray)_Init).Max[0]; i++)
                {
                    int j = i - Init.Min[0];
                    ((RENLAVIA_ST_CONFIG_Init)_Init[i]).BaseAddress = value.Clone(4 + (j * 30), 0);
                }
                // Modes are placed from word 244, which follows eight Init elements. The handler
                // that the sized constructor attached runs next and places them for the actual
                // axis count.
                for (int i = ((RENLAVIA_IArray)_Modes).Min[0]; i <= ((RENLAVIA_IArray)_Modes).Max[0]; i++)
                {
                    int j = i - Modes.Min[0];
                    ((RENLAVIA_ST_CONFIG_Modes)_Modes[i]).BaseAddress = value.Clone(244 + (j * 40), 0);
                }
                // Raised last, when every element already has an address.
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
        #region byNrOfAxes
        [PLCInfo("BYTE")]
        public byte byNrOfAxes
        {
            // The five counters are single bytes at bits 0 to 32. The Init array begins at word 4.
            get { return this.ControllerComm.GetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofaxes); }
            set { this.ControllerComm.SetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofaxes, value); }
        }
        #endregion
        #region byNrOfDigitalInputs
        [PLCInfo("BYTE")]
        public byte byNrOfDigitalInputs
        {
            get { return this.ControllerComm.GetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofdigitalinputs); }
            set { this.ControllerComm.SetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofdigitalinputs, value); }
        }
        #endregion
        #region byNrOfDigitalOutputs
        [PLCInfo("BYTE")]
        public byte byNrOfDigitalOutputs
        {
            get { return this.ControllerComm.GetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofdigitaloutputs); }
            set { this.ControllerComm.SetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofdigitaloutputs, value); }
        }
        #endregion
        #region byNrOfAnalogInputs
        [PLCInfo("BYTE")]
        public byte byNrOfAnalogInputs
        {
            get { return this.ControllerComm.GetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofanaloginputs); }
            set { this.ControllerComm.SetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofanaloginputs, value); }
        }
        #endregion
        #region byNrOfAnalogOutputs
        [PLCInfo("BYTE")]
        public byte byNrOfAnalogOutputs
        {
            get { return this.ControllerComm.GetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofanalogoutputs); }
            set { this.ControllerComm.SetValue_Byte(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _bynrofanalogoutputs, value); }
        }
        #endregion
        #region IPAddress
        [PLCInfo("STRING", 19)]
        public string IPAddress
        {
            // Reads 20 bytes at _ipaddress, which the sized constructor recomputes from Size.
            get { return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _ipaddress, _ipaddress_length); }
            set { this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _ipaddress, value, _ipaddress_length); }
        }
        #endregion
        #region NetWork
        [PLCInfo("STRING", 19)]
        public string NetWork
        {
            get { return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _network, _network_length); }
            set { this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _network, value, _network_length); }
        }
        #endregion
        #region NetMask
        [PLCInfo("STRING", 19)]
        public string NetMask
        {
            get { return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _netmask, _netmask_length); }
            set { this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _netmask, value, _netmask_length); }
        }
        #endregion
        #region GateWay
        [PLCInfo("STRING", 19)]
        public string GateWay
        {
            get { return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _gateway, _gateway_length); }
            set { this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + _gateway, value, _gateway_length); }
        }
        #endregion
        #region Init
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Init Init
		{
			get { return (this._Init); }
			// Only the concrete array type passes the cast. A replaced array has no communication
			// object or element addresses until SetComm and BaseAddress run again.
			set { this._Init = (RENLAVIA_ARRAY_OF_ST_CONFIG_Init)value; }
		}
        #endregion
        #region Modes
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Modes Modes
		{
			get { return (this._Modes); }
			set { this._Modes = (RENLAVIA_ARRAY_OF_ST_CONFIG_Modes)value; }
		}
        #endregion
        #endregion
        #region Variables in Struct
        private int _bynrofaxes = 0;
        private int _bynrofdigitalinputs = 8;
        private int _bynrofdigitaloutputs = 16;
        private int _bynrofanaloginputs = 24;
        private int _bynrofanalogoutputs = 32;
        /// <summary>
        /// These defaults equal the sized constructor's results for 8 axes.
        /// </summary>
        private int _ipaddress = 16704;
        private int _ipaddress_length = 20;
        private int _network = 16864;
        private int _network_length = 20;
        private int _netmask = 17024;
        private int _netmask_length = 20;
        private int _gateway = 17184;
        private int _gateway_length = 20;
        #endregion
        #endregion
    }
}
