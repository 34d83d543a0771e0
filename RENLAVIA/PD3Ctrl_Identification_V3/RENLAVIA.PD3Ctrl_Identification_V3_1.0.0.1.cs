/*
 * Maps a controller identification block onto typed properties. Each get or set becomes a
 * GetValue_ or SetValue_ call on a shared class_ControllerCommunication, passing the unit ID, the
 * address, and the base offset plus a fixed field offset. PD3_Ident creates the
 * RENLAVIA_ST_Identification, gives it a base address with a freshly incremented ID, wires it to a
 * communication object and registers its range. Assigning the identification's BaseAddress also
 * derives the addresses of its nested version struct and DWORD array. SetComm must run before any
 * field access. The array also needs that BaseAddress assignment, because its own address starts
 * null.
 */
namespace RENLAVIA.PD3Ctrl_Identification_V3
{
    using RENLAVIA.Communication;
    using System;
    using System.ComponentModel;
    using ControllerComm;

    /// <summary>
    /// Inside this namespace, ST_BaseAddress names this class rather than the one imported from
    /// RENLAVIA.Communication, because a namespace's own types are looked up before its using
    /// directives. It records where a structure sits: unit, address, offset within that address,
    /// and the ID under which its range is registered.
    /// </summary>
    public class ST_BaseAddress
    {
        // PLC related
        public int Address { get; set; }
        public int Offset { get; set; }
        public short UnitID { get; set; }



        public int ID { get; set; }

        /// <summary>
        /// Создать базовый адрес в ПЛК без назначенного устройства.
        /// </summary>
        public ST_BaseAddress()
        {
            // The -1 lasts only until a caller sets UnitID. Object initializers, such as those in
            // PD3_Ident, run after this constructor and overwrite it.
            UnitID = -1;
        }

        /// <summary>
        /// Клонирует элемент, чтобы можно было изменить адрес для другого ТОЛЬКО ЧТЕНИЯ.
        /// </summary>
        public ST_BaseAddress Clone()
        {
            // All four fields are value types, so the copy is fully independent of the original,
            // including a duplicate of its ID.
            return (ST_BaseAddress)this.MemberwiseClone();
        }

        /// <summary>
        /// Клонирует элемент, чтобы можно было изменить адрес для другого ТОЛЬКО ЧТЕНИЯ. 
        /// Новый адрес устанавливается к заданной дополнительной адресации..
        /// </summary>
        public ST_BaseAddress Clone(int Offset_Address)
        {
            ST_BaseAddress newBaseAddress = this.Clone();
            // Only Address moves; Offset, UnitID and ID carry over. For example, Address 10 and
            // Offset 8 cloned with 0x6a gives Address 116 and Offset 8.
            newBaseAddress.Address += Offset_Address;
            return newBaseAddress;
        }
        /// <summary>
        /// Клонирует элемент, чтобы можно было изменить адрес для другого ТОЛЬКО ЧТЕНИЯ. 
        /// Новый адрес устанавливается к заданной дополнительной адресации, а новый офсет устанавливается к заданному офсету.
        /// </summary>
        public ST_BaseAddress Clone(int Offset_Address, int newOffset)
        {
            ST_BaseAddress newBaseAddress = this.Clone(Offset_Address);
            // Offset is replaced, not added to. A parent at Address 10, Offset 8 cloned with (2,
            // 0) gives Address 12, Offset 0.
            newBaseAddress.Offset = newOffset;
            return newBaseAddress;
        }
    }

    /// <summary>
    /// One-dimensional view over consecutive DWORDs in controller memory. The bounds are fixed at
    /// construction, and element k sits k × 32 past BaseAddress.Offset at the same unit and
    /// address.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_DWORD : ITF_RENLAVIA_ARRAY_OF_DWORD, RENLAVIA_IArray
    {
        /// <summary>
        /// Null until SetComm runs; the indexer dereferences it without a check.
        /// </summary>
        private ControllerComm.class_ControllerCommunication ControllerComm;

        /// <summary>
        /// Plain public field with no validation, unlike the BaseAddress properties on the structs.
        /// RENLAVIA_ST_Identification assigns it, and it stays null until then.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress;
        internal delegateBaseAddressChanged onBaseAddressChanged;

        /// <summary>
        /// Bounds are inclusive: Count = Max − Min + 1, and Size is the product over all
        /// dimensions. So (1, 10) gives Count 10 and Size 10, while a Max below Min gives a Count
        /// of zero or less.
        /// </summary>
        internal RENLAVIA_ARRAY_OF_DWORD(int min1, int max1)
        {
            this.Dimensions = 1;
            this.Min = new int[this.Dimensions];
            this.Min[0] = min1;
            this.Max = new int[this.Dimensions];
            this.Max[0] = max1;
            this.Count = new int[this.Dimensions];
            this.Size = 1;
            for (int _dimIndex = 0; _dimIndex < this.Dimensions; _dimIndex++)
            {
                this.Count[_dimIndex] = this.Max[_dimIndex] - this.Min[_dimIndex] + 1;
                this.Size *= this.Count[_dimIndex];
            }
        }

        /// <summary>
        /// Only stores the channel; the indexer uses it on every access.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }

        [System.ComponentModel.Browsable(false)]
        public int[] Min { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Max { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Count { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Dimensions { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }

        /// <summary>
        /// Out-of-range indices are clamped, not rejected. With bounds 1..10, index 0 reads element
        /// 1 and index 15 reads element 10. The offset is BaseAddress.Offset + (Index1 − Min) × 32,
        /// so index 3 lands 64 past the base offset.
        /// </summary>
        [PLCInfo("DWORD")]
        public uint this[int Index1]
        {
            get
            {
                // Ограничение индекса границами размерности
                if (Index1 < this.Min[0]) Index1 = this.Min[0];
                if (Index1 > this.Max[0]) Index1 = this.Max[0];


// Calculate Array Index
#line hidden
                int _arrayIndex = Index1 - this.Min[0];


                // Every element uses the same unit and address; only the offset changes.
                return this.ControllerComm.GetValue_UInt32(this.BaseAddress.UnitID, this.BaseAddress.Address, this.BaseAddress.Offset + _arrayIndex * 32);
            }
            set
            {
                // Ограничение индекса границами размерности
                if (Index1 < this.Min[0]) Index1 = this.Min[0];
                if (Index1 > this.Max[0]) Index1 = this.Max[0];


// Calculate Array Index
#line hidden
                int _arrayIndex = Index1 - this.Min[0];


                // The same clamping applies on write, so an out-of-range index writes the first or
                // last element instead.
                this.ControllerComm.SetValue_UInt32(this.BaseAddress.UnitID, this.BaseAddress.Address, this.BaseAddress.Offset + _arrayIndex * 32, value);
            }
        }
    }

    /// <summary>
    /// Is itself a controller communication object and owns one identification structure at Address
    /// 0.
    /// </summary>
    public class PD3_Ident : ControllerComm.class_ControllerCommunication, ITF_PD3_Ident
    {

        private RENLAVIA_ST_Identification _Identification;
        /// <summary>
        /// The setter casts to the concrete class. Any other ITF_RENLAVIA_ST_Identification
        /// implementation throws InvalidCastException, while null is stored as null.
        /// </summary>
        public ITF_RENLAVIA_ST_Identification Identification
        {
            get { return _Identification; }
            set { _Identification = (RENLAVIA_ST_Identification)value; }
        }

        /// <summary>
        /// Uses this instance as the channel. It pre-increments its own ID counter so the structure
        /// gets the next number, sets UnitID to 0xFF, and registers the range on itself.
        /// </summary>
        public PD3_Ident()
        {
            _Identification = new RENLAVIA_ST_Identification();
            // Assigning through the BaseAddress property rather than a field is what runs
            // validation and gives stVersion and dwAddress their derived addresses.
            _Identification.BaseAddress = new ST_BaseAddress { ID = ++this.ID, Address = 0, UnitID = 0xFF };
            _Identification.SetComm(this);
            // Registers the whole block, with Size 129, under the new ID; every constructor here
            // passes both flags as true.
            this.AddVariableRange(
                _Identification.BaseAddress.ID,
                _Identification.BaseAddress.UnitID,
                _Identification.BaseAddress.Address,
                _Identification.Size,
                true,
                true);
        }
        /// <summary>
        /// Here the ID counter that is bumped and the range that is registered belong to Comm.
        /// Reads and writes on Identification therefore go through Comm, not through this instance.
        /// </summary>
        public PD3_Ident(class_ControllerCommunication Comm)
        {
            _Identification = new RENLAVIA_ST_Identification();
            _Identification.BaseAddress = new ST_BaseAddress { ID = ++Comm.ID, Address = 0, UnitID = 0xFF };
            _Identification.SetComm(Comm);
            Comm.AddVariableRange(
                _Identification.BaseAddress.ID,
                _Identification.BaseAddress.UnitID,
                _Identification.BaseAddress.Address,
                _Identification.Size,
                true,
                true);
        }
        /// <summary>
        /// Same as the previous constructor, but with a caller-chosen UnitID in place of 0xFF.
        /// </summary>
        public PD3_Ident(class_ControllerCommunication Comm, short UnitID)
        {
            _Identification = new RENLAVIA_ST_Identification();
            _Identification.BaseAddress = new ST_BaseAddress { ID = ++Comm.ID, Address = 0, UnitID = UnitID };
            _Identification.SetComm(Comm);
            Comm.AddVariableRange(
                _Identification.BaseAddress.ID,
                _Identification.BaseAddress.UnitID,
                _Identification.BaseAddress.Address,
                _Identification.Size,
                true,
                true);
        }
    }


    /// <summary>
    /// Tags each accessor with its controller type name and, for strings, a length. Each string
    /// accessor passes a length one higher than its tag, for example 69 tagged and 0x46 (70)
    /// passed.
    /// </summary>
    public class PLCInfo : System.Attribute
    {
        public string type;
        public int length;

        public PLCInfo(string type)
        {
            this.type = type;
            // Non-string types get a length of 0.
            this.length = 0;
        }
        public PLCInfo(string type, int length)
        {
            this.type = type;
            this.length = length;
        }
    }

    /// <summary>
    /// Identification block whose scalar fields sit at fixed offsets from mvarBaseAddress. It also
    /// holds a nested version struct and a ten-entry DWORD array at addresses derived from that
    /// base.
    /// </summary>
    public class RENLAVIA_ST_Identification : RENLAVIA_IData, ITF_RENLAVIA_ST_Identification
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;
        /// <summary>
        /// Starts with UnitID -1 and Address 0 until a valid address is assigned.
        /// </summary>
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
        internal delegateBaseAddressChanged onBaseAddressChanged;
        private RENLAVIA_ST_Version _stVersion;
        private RENLAVIA_ARRAY_OF_DWORD _dwAddress;
        /// <summary>
        /// Field offsets are added to BaseAddress.Offset. Their spacing follows the field widths:
        /// 96 after the DWORD, then 16 between UINTs (96, 112, 128 … 224).
        /// </summary>
        private int _dwvalidationcode = 0;
        private int _uimaxnrofaxes = 96;
        private int _uimaxnrofdigitalinputs = 112;
        private int _uimaxnrofdigitaloutputs = 128;
        private int _uimaxnrofanaloginputs = 144;
        private int _uimaxnrofanalogoutputs = 160;
        private int _uimaxnumberofinterfacew = 176;
        private int _uimaxnumberofinterfacer = 192;
        private int _uimaxnumberofinterfaces = 208;
        private int _uidummy = 224;
        /// <summary>
        /// String offsets leave room for each passed length times 8: 240 + 70 × 8 = 800, 800 + 40 ×
        /// 8 = 1120, and 1120 + 30 × 8 = 1360.
        /// </summary>
        private int _projectname = 240;
        private int _projecttitle = 800;
        private int _projectdate = 1120;
        private int _projectversion = 1360;
        private int _uiinterfaceslength = 2016;
        private int _uistatuslength = 2032;
        private int _uiionamelength = 2048;

        /// <summary>
        /// The DWORD array takes indices 1..10. The nested objects get their addresses only when
        /// BaseAddress is set and their channel only through SetComm.
        /// </summary>
        public RENLAVIA_ST_Identification()
        {
            _stVersion = new RENLAVIA_ST_Version();
            _dwAddress = new RENLAVIA_ARRAY_OF_DWORD(1, 10);
            this.Size = 129;
        }

        /// <summary>
        /// Propagates the channel to both nested objects, so one call wires the whole tree. A
        /// replacement assigned later through stVersion or dwAddress stays unwired until SetComm
        /// runs again.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
            _stVersion.SetComm(ControllerComm);
            _dwAddress.SetComm(ControllerComm);
        }

        /// <summary>
        /// A null value, a negative Address or a negative Offset is ignored silently, leaving the
        /// old address, the nested addresses and the callback untouched. On success, stVersion goes
        /// to Address + 2 with Offset 0, and dwAddress goes to Address + 0x6a keeping the parent's
        /// Offset. For example, (Address 0, Offset 0) gives stVersion (2, 0) and dwAddress (106,
        /// 0). Both clones keep the parent's ID and UnitID.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress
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
                    // Both nested addresses are updated before the callback fires, so a handler
                    // sees the whole tree already moved.
                    this._stVersion.BaseAddress = value.Clone(2, 0);
                    this._dwAddress.BaseAddress = value.Clone(0x6a);
                    if (this.onBaseAddressChanged != null)
                    {
                        this.onBaseAddressChanged(value);
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Set once in the constructor and read by PD3_Ident when registering the range.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }

        /// <summary>
        /// Every accessor in this class uses the same pattern: unit and address come from
        /// mvarBaseAddress, and the offset is its Offset plus the field constant. No value is held
        /// here, so each get or set is a fresh call on ControllerComm.
        /// </summary>
        [PLCInfo("DWORD")]
        public uint dwValidationCode
        {
            get
            {
                return this.ControllerComm.GetValue_UInt32(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._dwvalidationcode);
            }
            set
            {
                this.ControllerComm.SetValue_UInt32(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._dwvalidationcode, value);
            }
        }

        /// <summary>
        /// UINT fields go through the 16-bit unsigned calls.
        /// </summary>
        [PLCInfo("UINT")]
        public ushort uiMaxNrOfAxes
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofaxes);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofaxes, value);
            }
        }

        [PLCInfo("UINT")]
        public ushort uiMaxNrOfDigitalInputs
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofdigitalinputs);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofdigitalinputs, value);
            }
        }

        [PLCInfo("UINT")]
        public ushort uiMaxNrOfDigitalOutputs
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofdigitaloutputs);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofdigitaloutputs, value);
            }
        }

        [PLCInfo("UINT")]
        public ushort uiMaxNrOfAnalogInputs
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofanaloginputs);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofanaloginputs, value);
            }
        }

        [PLCInfo("UINT")]
        public ushort uiMaxNrOfAnalogOutputs
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofanalogoutputs);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnrofanalogoutputs, value);
            }
        }

        [PLCInfo("UINT")]
        public ushort uiMaxNumberOfInterfaceW
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnumberofinterfacew);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnumberofinterfacew, value);
            }
        }

        [PLCInfo("UINT")]
        public ushort uiMaxNumberOfInterfaceR
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnumberofinterfacer);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnumberofinterfacer, value);
            }
        }

        [PLCInfo("UINT")]
        public ushort uiMaxNumberOfInterfaceS
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnumberofinterfaces);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uimaxnumberofinterfaces, value);
            }
        }

        /// <summary>
        /// Sits at 224, between the interface counts and ProjectName, and is read and written like
        /// the other UINTs.
        /// </summary>
        [PLCInfo("UINT")]
        public ushort uiDummy
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uidummy);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uidummy, value);
            }
        }

        /// <summary>
        /// The length 0x46 (70) sent to the controller is one above the tagged 69. It matches the
        /// span up to ProjectTitle: 240 + 70 × 8 = 800.
        /// </summary>
        [PLCInfo("STRING", 69)]
        public string ProjectName
        {
            get
            {
                return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._projectname, 0x46);
            }
            set
            {
                this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._projectname, value, 0x46);
            }
        }

        /// <summary>
        /// Passes 40 against the tagged 39; 800 + 40 × 8 = 1120 is where ProjectDate starts.
        /// </summary>
        [PLCInfo("STRING", 39)]
        public string ProjectTitle
        {
            get
            {
                return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._projecttitle, 40);
            }
            set
            {
                this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._projecttitle, value, 40);
            }
        }

        /// <summary>
        /// Passes 30 against the tagged 29; 1120 + 30 × 8 = 1360 is where ProjectVersion starts.
        /// </summary>
        [PLCInfo("STRING", 29)]
        public string ProjectDate
        {
            get
            {
                return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._projectdate, 30);
            }
            set
            {
                this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._projectdate, value, 30);
            }
        }

        /// <summary>
        /// Passes 40 against the tagged 39, like ProjectTitle.
        /// </summary>
        [PLCInfo("STRING", 39)]
        public string ProjectVersion
        {
            get
            {
                return this.ControllerComm.GetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._projectversion, 40);
            }
            set
            {
                this.ControllerComm.SetValue_String(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._projectversion, value, 40);
            }
        }

        /// <summary>
        /// The UINTs resume at 2016, after the string region.
        /// </summary>
        [PLCInfo("UINT")]
        public ushort uiInterfaceSLength
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uiinterfaceslength);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uiinterfaceslength, value);
            }
        }

        [PLCInfo("UINT")]
        public ushort uiStatusLength
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uistatuslength);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uistatuslength, value);
            }
        }

        /// <summary>
        /// Last field. Its end, 2048 + 16 = 2064, divided by 16 gives 129, the Size set in the
        /// constructor.
        /// </summary>
        [PLCInfo("UINT")]
        public ushort uiIONameLength
        {
            get
            {
                return this.ControllerComm.GetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uiionamelength);
            }
            set
            {
                this.ControllerComm.SetValue_UInt16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._uiionamelength, value);
            }
        }

        /// <summary>
        /// The setter casts to the concrete class. The new object keeps its own address and channel
        /// until BaseAddress and SetComm are applied to the parent again.
        /// </summary>
        public ITF_RENLAVIA_ST_Version stVersion
        {
            get
            {
                return this._stVersion;
            }
            set
            {
                this._stVersion = (RENLAVIA_ST_Version)value;
            }
        }

        /// <summary>
        /// Same as stVersion: a replaced array has a null BaseAddress and no channel until the
        /// parent's BaseAddress setter and SetComm run again.
        /// </summary>
        public ITF_RENLAVIA_ARRAY_OF_DWORD dwAddress
        {
            get
            {
                return this._dwAddress;
            }
            set
            {
                this._dwAddress = (RENLAVIA_ARRAY_OF_DWORD)value;
            }
        }

    }

    /// <summary>
    /// Version fields read relative to the address that RENLAVIA_ST_Identification hands down: the
    /// parent's Address + 2, with Offset 0.
    /// </summary>
    public class RENLAVIA_ST_Version : RENLAVIA_IData, ITF_RENLAVIA_ST_Version
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
        internal delegateBaseAddressChanged onBaseAddressChanged;
        /// <summary>
        /// Offsets 0, 0x10, 0x20 and 0x30 step by 16, the width of each INT.
        /// </summary>
        private int _imajor = 0;
        private int _iminor = 0x10;
        private int _ipatch = 0x20;
        private int _xreleased = 0x30;

        /// <summary>
        /// Size is set once here and only exposed.
        /// </summary>
        public RENLAVIA_ST_Version()
        {
            this.Size = 3;
        }

        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }

        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get
            {
                return this.mvarBaseAddress;
            }
            // Same rejection rules as the parent: null, a negative Address or a negative Offset
            // leaves everything unchanged. There are no nested objects to update.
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
        /// INT fields go through the signed 16-bit calls.
        /// </summary>
        [PLCInfo("INT")]
        public short iMajor
        {
            get
            {
                return this.ControllerComm.GetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._imajor);
            }
            set
            {
                this.ControllerComm.SetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._imajor, value);
            }
        }

        [PLCInfo("INT")]
        public short iMinor
        {
            get
            {
                return this.ControllerComm.GetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._iminor);
            }
            set
            {
                this.ControllerComm.SetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._iminor, value);
            }
        }

        [PLCInfo("INT")]
        public short iPatch
        {
            get
            {
                return this.ControllerComm.GetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._ipatch);
            }
            set
            {
                this.ControllerComm.SetValue_Int16(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._ipatch, value);
            }
        }

        /// <summary>
        /// The flag uses the Boolean calls at offset 0x30, right after iPatch.
        /// </summary>
        [PLCInfo("BOOL")]
        public bool xReleased
        {
            get
            {
                return this.ControllerComm.GetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._xreleased);
            }
            set
            {
                this.ControllerComm.SetValue_Boolean(this.mvarBaseAddress.UnitID, this.mvarBaseAddress.Address, this.mvarBaseAddress.Offset + this._xreleased, value);
            }
        }

    }
}
