/*
 * Maps a controller's memory blocks onto typed wrapper objects whose properties read and write
 * through a shared class_ControllerCommunication. PD3 builds three blocks (communication,
 * configuration, IO names), gives each a ST_BaseAddress with a fresh ID and unit ID, hands the
 * communication object down through SetComm, and registers each block's address range with
 * AddVariableRange. Setting BaseAddress on a block cascades to its children by cloning the address
 * with a displacement, so children are located relative to their parent. A block's BaseAddress
 * must be set before its Size is registered, because the identification-driven RENLAVIA_ST_COMM
 * computes Size only when its BaseAddress changes.
 */
namespace RENLAVIA.PD3Ctrl_V3
{
	/// <summary>
	/// One-dimensional array of analog IO entries whose index runs from Min[0] to Max[0] inclusive,
	/// stored zero-based in _AnalogInputs.
	/// </summary>
	public class RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo : RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo, RENLAVIA.Communication.RENLAVIA_IArray
	{
		private ControllerComm.class_ControllerCommunication ControllerComm;
		internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;
		/// <summary>
		/// Example: min1 = 1, max1 = 8 gives Count[0] = 8, eight entries, and Size = 8 times the
		/// first entry's Size. If max1 is below min1 the constructor returns at once, leaving Min,
		/// Max, Count and the entry array null and Size at 0.
		/// </summary>
		internal RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo (int min1, int max1, int ioNameLength )
		{
			if (max1 < min1) return;
			Dimensions = 1;
			Min = new int [Dimensions];
			Min [0] = min1;
			Max = new int [Dimensions];
			Max [0] = max1;
			Count = new int [Dimensions];
			int s = 1;
			for (int i = 0; i < Dimensions; i ++) {
				Count [i] = Max [i] - Min [i] + 1;
				s *= Count [i];
			}
			_AnalogInputs = new RENLAVIA_ST_IO_AnalogInfo [s];
			for (int i = 0; i < s; i ++)
				_AnalogInputs [i] = new RENLAVIA_ST_IO_AnalogInfo (ioNameLength);
			// The total is taken from entry 0 alone, so it holds only while every entry built with
			// the same ioNameLength has the same Size.
			Size = s * _AnalogInputs [0].Size;
		}
		
		private RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress ();
		/// <summary>
		/// Gets or sets the BaseAddress of the first element.
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public RENLAVIA.Communication.ST_BaseAddress BaseAddress
		{
			get
			{
				return mvarBaseAddress;
			}
			// Null or negative Address or Offset values are ignored silently and the old address
			// is kept.
			set
			{
				if (value == null) return;
				if (value.Address < 0) return;
				if (value.Offset < 0) return;
				mvarBaseAddress = value;
				// Entry j (zero-based) receives the base address cloned with a displacement of j
				// times the entry size; with Min 1 and an entry size of 10, index 3 gets j = 2 and
				// displacement 20.
				for (int i = Min [0]; i <= Max [0]; i ++) {
					int j = i - Min [0];
					_AnalogInputs [j].BaseAddress = value.Clone (j * _AnalogInputs [j].Size) ;
				}
				// Listeners are told only after every entry has been moved, so they see a
				// consistent layout.
				if (onBaseAddressChanged != null) onBaseAddressChanged (value);
			}
		}

		/// <summary>
		/// Same layout as the other constructor but with default-built entries and no check of max1
		/// against min1.
		/// </summary>
		internal RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo (int min1, int max1)
		{
			Dimensions = 1;
			Min = new int [Dimensions];
			Min [0] = min1;
			Max = new int [Dimensions];
			Max [0] = max1;
			Count = new int [Dimensions];
			int s = 1;
			for (int i = 0; i < Dimensions; i ++) {
				Count [i] = Max [i] - Min [i] + 1;
				s *= Count [i];
			}
			_AnalogInputs = new RENLAVIA_ST_IO_AnalogInfo [s];
			for (int i = 0; i < s; i ++)
				_AnalogInputs [i] = new RENLAVIA_ST_IO_AnalogInfo ();
			Size = s * _AnalogInputs [0].Size;
		}

		/// <summary>
		/// Entries read and write through this object, so SetComm must run before any entry value
		/// is accessed.
		/// </summary>
		public void SetComm (ControllerComm.class_ControllerCommunication ComObject)
		{
			this.ControllerComm = ComObject;
			for (int i = 0; i < _AnalogInputs.Length; i ++) 
				_AnalogInputs[i].SetComm (ComObject);
		}
		
		
			
		/// <summary>
		/// Gets an array of the minimum indices
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int[] Min { get; private set; }
			
		/// <summary>
		/// Gets an array of the maximum indices
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int[] Max { get; private set; }
			
		/// <summary>
		/// Gets an array of number of elements of each dimension
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int[] Count { get; private set; }
			
		/// <summary>
		/// Gets the number of dimensions of array
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int Dimensions { get; private set; }
		
		/// <summary>
		/// Gets the number of bytes of the array
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int Size { get; private set; }

		private RENLAVIA_ST_IO_AnalogInfo[] _AnalogInputs;
		/// <summary>
		/// Out-of-range indexes are clamped rather than rejected: with Min 1 and Max 8, index 0
		/// returns entry 1 and index 12 returns entry 8.
		/// </summary>
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_IO_AnalogInfo this[int Index1]
		{
			get {
				if (Index1 < Min [0]) Index1 = Min [0];
				if (Index1 > Max [0]) Index1 = Max [0];
				return _AnalogInputs[Index1 - Min [0]];
			}
		}
	}
	
	/// <summary>
	/// Digital counterpart of the analog array, with identical indexing, sizing, address cascading
	/// and clamping rules.
	/// </summary>
	public class RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo : RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo, RENLAVIA.Communication.RENLAVIA_IArray
	{
		private ControllerComm.class_ControllerCommunication ControllerComm;
		internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;
		/// <summary>
		/// If max1 is below min1 nothing is allocated and Min, Max, Count and Size stay unset.
		/// </summary>
		internal RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo (int min1, int max1, int ioNameLength )
		{
			if (max1 < min1) return;
			Dimensions = 1;
			Min = new int [Dimensions];
			Min [0] = min1;
			Max = new int [Dimensions];
			Max [0] = max1;
			Count = new int [Dimensions];
			int s = 1;
			for (int i = 0; i < Dimensions; i ++) {
				Count [i] = Max [i] - Min [i] + 1;
				s *= Count [i];
			}
			_DigitalInputs = new RENLAVIA_ST_IO_DigitalInfo [s];
			for (int i = 0; i < s; i ++)
				_DigitalInputs [i] = new RENLAVIA_ST_IO_DigitalInfo (ioNameLength);
			Size = s * _DigitalInputs [0].Size;
		}
		
		private RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress ();
		/// <summary>
		/// Gets or sets the BaseAddress of the first element.
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public RENLAVIA.Communication.ST_BaseAddress BaseAddress
		{
			get
			{
				return mvarBaseAddress;
			}
			set
			{
				if (value == null) return;
				if (value.Address < 0) return;
				if (value.Offset < 0) return;
				mvarBaseAddress = value;
				// Entry j is placed j entry sizes past the base address before listeners are
				// notified.
				for (int i = Min [0]; i <= Max [0]; i ++) {
					int j = i - Min [0];
					_DigitalInputs [j].BaseAddress = value.Clone (j * _DigitalInputs [j].Size) ;
				}
				if (onBaseAddressChanged != null) onBaseAddressChanged (value);
			}
		}

		internal RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo (int min1, int max1)
		{
			Dimensions = 1;
			Min = new int [Dimensions];
			Min [0] = min1;
			Max = new int [Dimensions];
			Max [0] = max1;
			Count = new int [Dimensions];
			int s = 1;
			for (int i = 0; i < Dimensions; i ++) {
				Count [i] = Max [i] - Min [i] + 1;
				s *= Count [i];
			}
			_DigitalInputs = new RENLAVIA_ST_IO_DigitalInfo [s];
			for (int i = 0; i < s; i ++)
				_DigitalInputs [i] = new RENLAVIA_ST_IO_DigitalInfo ();
			Size = s * _DigitalInputs [0].Size;
		}

		/// <summary>
		/// Forwards the communication object to every digital entry; values cannot be read before
		/// this runs.
		/// </summary>
		public void SetComm (ControllerComm.class_ControllerCommunication ComObject)
		{
			this.ControllerComm = ComObject;
			for (int i = 0; i < _DigitalInputs.Length; i ++) 
				_DigitalInputs[i].SetComm (ComObject);
		}
		
		
			
		/// <summary>
		/// Gets an array of the minimum indices
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int[] Min { get; private set; }
			
		/// <summary>
		/// Gets an array of the maximum indices
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int[] Max { get; private set; }
			
		/// <summary>
		/// Gets an array of number of elements of each dimension
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int[] Count { get; private set; }
			
		/// <summary>
		/// Gets the number of dimensions of array
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int Dimensions { get; private set; }
		
		/// <summary>
		/// Gets the number of bytes of the array
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public int Size { get; private set; }

		private RENLAVIA_ST_IO_DigitalInfo[] _DigitalInputs;
		/// <summary>
		/// Indexes below Min or above Max are clamped to the nearest bound before the zero-based
		/// lookup.
		/// </summary>
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_IO_DigitalInfo this[int Index1]
		{
			get {
				if (Index1 < Min [0]) Index1 = Min [0];
				if (Index1 > Max [0]) Index1 = Max [0];
				return _DigitalInputs[Index1 - Min [0]];
			}
		}
	}

    /// <summary>
    /// The controller object itself: it derives from the communication class, so the blocks it owns
    /// talk through this same instance unless a separate one is passed to a constructor.
    /// </summary>
    public class PD3 : ControllerComm.class_ControllerCommunication, RENLAVIA.Communication.ITF_PD3
	{
		private RENLAVIA_ST_COMM _PCComm;
		private RENLAVIA_ST_CONFIG _PCConfig;
		private RENLAVIA_ST_IO_Info _IONames;

        /// <summary>
        /// Defines - if structure is initialized or not
        /// </summary>
        public bool Initialised { get; internal set; }

		/// <summary>
		/// Rebuilds all three blocks with sizes and addresses taken from Identification; the
		/// communication and configuration blocks sit at dwAddress[1] and dwAddress[2], the IO
		/// names at address 0 on unit 0x00FA.
		/// </summary>
		public void Initialise(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification)
		{
			// BaseAddress is assigned right after construction so that the block's Size is
			// computed before AddVariableRange reads it below.
			_PCComm = new RENLAVIA_ST_COMM(Identification);
			// Each ++ID hands out the next identifier, so the three blocks get distinct range IDs.
			_PCComm.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++ID, Address = (int)Identification.dwAddress [1], UnitID = 0x00FF };
			_PCComm.SetComm (this);
			_PCConfig = new RENLAVIA_ST_CONFIG(Identification);
			_PCConfig.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++ID, Address = (int)Identification.dwAddress [2], UnitID = 0x00FF };
			_PCConfig.SetComm (this);
			_IONames = new RENLAVIA_ST_IO_Info (Identification);
			_IONames.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++ID, Address = 0, UnitID = 0x00FA };
			_IONames.SetComm (this);

            // Clearing first drops the ranges the constructor registered, so only the rebuilt
            // blocks remain registered.
            ClearVariableRanges();
            AddVariableRange(_PCComm.BaseAddress.ID, _PCComm.BaseAddress.UnitID, _PCComm.BaseAddress.Address, _PCComm.Size, true, true);
            AddVariableRange(_PCConfig.BaseAddress.ID, _PCConfig.BaseAddress.UnitID, _PCConfig.BaseAddress.Address, _PCConfig.Size, true, true);
            // The IO names block is registered with both flags false, unlike the other two blocks.
            AddVariableRange(_IONames.BaseAddress.ID, _IONames.BaseAddress.UnitID, _IONames.BaseAddress.Address, _IONames.Size, false, false);
            // Set last, so it becomes true only after every block is built and registered.
            Initialised = true;
		}
		
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM PCComm {
			get { return _PCComm; }
			// The setters cast to the concrete type, so assigning a different implementation of
			// the interface throws InvalidCastException.
			set { _PCComm = (RENLAVIA_ST_COMM)value; }
		} 
				
				
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_CONFIG PCConfig {
			get { return _PCConfig; }
			set { _PCConfig = (RENLAVIA_ST_CONFIG)value; }
		} 
				
				
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_IO_Info IONames {
			get { return _IONames; }
			set { _IONames = (RENLAVIA_ST_IO_Info)value; }
		}


		/// <summary>
		/// Default layout at address 0 using this object for communication; Initialise later
		/// replaces these blocks with identification-sized ones.
		/// </summary>
		public PD3()
		{
			_PCComm = new RENLAVIA_ST_COMM();
			_PCComm.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++ID, Address = 0x00000000, UnitID = 0x00FF };
			_PCComm.SetComm (this);
			_PCConfig = new RENLAVIA_ST_CONFIG();
			_PCConfig.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++ID, Address = 0x00000000, UnitID = 0x00FF };
			_PCConfig.SetComm (this);
			_IONames = new RENLAVIA_ST_IO_Info();
			_IONames.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++ID, Address = 0, UnitID = 0x00FA };
			_IONames.SetComm (this);

            AddVariableRange(_PCComm.BaseAddress.ID, _PCComm.BaseAddress.UnitID, _PCComm.BaseAddress.Address, _PCComm.Size, true, true);
            AddVariableRange(_PCConfig.BaseAddress.ID, _PCConfig.BaseAddress.UnitID, _PCConfig.BaseAddress.Address, _PCConfig.Size, true, true);
            AddVariableRange(_IONames.BaseAddress.ID, _IONames.BaseAddress.UnitID, _IONames.BaseAddress.Address, _IONames.Size, false, false);
		}
	
		/// <summary>
		/// IDs are drawn from Comm.ID and the ranges are registered on Comm, not on this instance,
		/// so the blocks live in the other object's address space.
		/// </summary>
		public PD3(ControllerComm.class_ControllerCommunication Comm)
		{
			_PCComm = new RENLAVIA_ST_COMM();
			_PCComm.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++Comm.ID, Address = 0x00000000, UnitID = 0x00FF };
			_PCComm.SetComm (Comm);
			_PCConfig = new RENLAVIA_ST_CONFIG();
			_PCConfig.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++Comm.ID, Address = 0x00000000, UnitID = 0x00FF };
			_PCConfig.SetComm (Comm);
			_IONames = new RENLAVIA_ST_IO_Info();
			_IONames.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++Comm.ID, Address = 0, UnitID = 0x00FA };
			_IONames.SetComm (Comm);
			
            Comm.AddVariableRange(_PCComm.BaseAddress.ID, _PCComm.BaseAddress.UnitID, _PCComm.BaseAddress.Address, _PCComm.Size, true, true);
            Comm.AddVariableRange(_PCConfig.BaseAddress.ID, _PCConfig.BaseAddress.UnitID, _PCConfig.BaseAddress.Address, _PCConfig.Size, true, true);
            Comm.AddVariableRange(_IONames.BaseAddress.ID, _IONames.BaseAddress.UnitID, _IONames.BaseAddress.Address, _IONames.Size, false, false);
		}
		
		/// <summary>
		/// Unlike the other constructors, the IO names block uses the caller's UnitID instead of
		/// 0x00FA.
		/// </summary>
		public PD3(ControllerComm.class_ControllerCommunication Comm, short UnitID)
		{
			_PCComm = new RENLAVIA_ST_COMM();
			_PCComm.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++Comm.ID, Address = 0x00000000, UnitID = UnitID };
			_PCComm.SetComm (Comm);
			_PCConfig = new RENLAVIA_ST_CONFIG();
			_PCConfig.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++Comm.ID, Address = 0x00000000, UnitID = UnitID };
			_PCConfig.SetComm (Comm);
			_IONames = new RENLAVIA_ST_IO_Info();
			_IONames.BaseAddress = new RENLAVIA.Communication.ST_BaseAddress { ID = ++Comm.ID, Address = 0, UnitID = UnitID };
			_IONames.SetComm (Comm);

            Comm.AddVariableRange(_PCComm.BaseAddress.ID, _PCComm.BaseAddress.UnitID, _PCComm.BaseAddress.Address, _PCComm.Size, true, true);
            Comm.AddVariableRange(_PCConfig.BaseAddress.ID, _PCConfig.BaseAddress.UnitID, _PCConfig.BaseAddress.Address, _PCConfig.Size, true, true);
            Comm.AddVariableRange(_IONames.BaseAddress.ID, _IONames.BaseAddress.UnitID, _IONames.BaseAddress.Address, _IONames.Size, false, false);
		}
	}	
	
    /// <summary>
    /// Communication block: two counter words framing status, command, system, per-motor, IO and
    /// interface sub-blocks laid out back to back.
    /// </summary>
    public class RENLAVIA_ST_COMM : RENLAVIA.Communication.RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM
	{
		/// <summary>
		/// Address of the PC counter word, computed from the end of the string interface area.
		/// </summary>
		private RENLAVIA.Communication.ST_BaseAddress ipcCounterAddress;
		private RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification identification;
		private ControllerComm.class_ControllerCommunication ControllerComm;
		internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;
		
		private RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress ();
		/// <summary>
		/// Gets or sets the BaseAddress of the first element.
		/// </summary>
		[System.ComponentModel.Browsable (false)]
		public RENLAVIA.Communication.ST_BaseAddress BaseAddress
		{
			get
			{
				return mvarBaseAddress;
			}
			// Places sub-blocks at fixed displacements for the default layout: status at 2,
			// command at 94, system at 100, motors from 124 in steps of 36, IO at 412 and
			// interfaces at 542, 642 and 742. Motor 3 gets j = 2 and lands at 124 + 72 = 196.
			set
			{
				if (value == null) return;
				if (value.Address < 0) return;
				if (value.Offset < 0) return;
				mvarBaseAddress = value;
    			_Stat.BaseAddress = value.Clone(2, 0);
			    _Cmd.BaseAddress = value.Clone(2 + 92, 0);
			    _System.BaseAddress = value.Clone(2 + 92 + 6, 0);
                for (int i = Motor.Min [0]; i <= Motor.Max [0]; i++) {
                    int j = i - this.Motor.Min [0];
                    ((RENLAVIA_ST_COMM_Motor)_Motor[i]).BaseAddress = value.Clone(124 + j * 36 , 0);
                }
				_IO.BaseAddress = value.Clone(412, 0);
				_InterfaceW.BaseAddress = value.Clone(542);
				_InterfaceR.BaseAddress = value.Clone(642);
				_InterfaceS.BaseAddress = value.Clone(742);
				// When the identification constructor subscribed baseAddressChanged, this call
				// overwrites the fixed layout above with one derived from actual sizes.
				if (onBaseAddressChanged != null) onBaseAddressChanged (value);
			}
		}
		
		
		
		/// <summary>
		/// Builds sub-blocks sized by the identification, such as the axis count and interface
		/// counts, and subscribes the size-driven layout handler; Size stays 0 until BaseAddress is
		/// first set.
		/// </summary>
		public RENLAVIA_ST_COMM(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification)
		{
			this.identification = Identification;
			_Stat =  new RENLAVIA_ST_COMM_Stat(identification);
			_Cmd =  new RENLAVIA_ST_COMM_Cmd();
			_System =  new RENLAVIA_ST_COMM_System();
			_Motor =  new RENLAVIA_ARRAY_OF_ST_COMM_Motor(1, identification.uiMaxNrOfAxes);
			_IO =  new RENLAVIA_ST_COMM_IO(identification);
			_InterfaceW =  new RENLAVIA_ARRAY_OF_DWORD(1, identification.uiMaxNumberOfInterfaceW);
			_InterfaceR =  new RENLAVIA_ARRAY_OF_REAL(1, identification.uiMaxNumberOfInterfaceR);
			_InterfaceS =  new RENLAVIA_ARRAY_OF_STRING(identification.uiInterfaceSLength, 1, identification.uiMaxNumberOfInterfaceS);
			onBaseAddressChanged += baseAddressChanged;
		}
		
		/// <summary>
		/// Chains sub-blocks one after another, each starting at the previous one's address plus
		/// its Size rounded up to even, and finally derives the PC counter position and this
		/// block's Size.
		/// </summary>
		private void baseAddressChanged(RENLAVIA.Communication.ST_BaseAddress value)
		{
			if (value == null) return;
			if (value.Address < 0) return;
			if (value.Offset < 0) return;
			mvarBaseAddress = value;
			_Stat.BaseAddress = value.Clone(2, 0);
			_Cmd.BaseAddress = _Stat.BaseAddress.Clone(MakeEven(_Stat.Size), 0);			// 92 // 94
			_System.BaseAddress = _Cmd.BaseAddress.Clone(MakeEven(_Cmd.Size), 0);			// 6 // 100
			for (int i = Motor.Min [0]; i <= Motor.Max [0]; i++) {
				int j = i - this.Motor.Min [0];
				((RENLAVIA.Communication.RENLAVIA_IData)_Motor[i]).BaseAddress = _System.BaseAddress.Clone(MakeEven(_System.Size) + j * MakeEven(((RENLAVIA.Communication.RENLAVIA_IData)_Motor[i]).Size), 0);
			}
			// IO follows the last motor, displaced by the size of the motor entry returned for
			// index 0.
			_IO.BaseAddress = ((RENLAVIA.Communication.RENLAVIA_IData)_Motor[Motor.Max [0]]).BaseAddress.Clone(MakeEven(((RENLAVIA.Communication.RENLAVIA_IData)_Motor[0]).Size), 0); // 36 * 8 // 412 
			_InterfaceW.BaseAddress = _IO.BaseAddress.Clone(MakeEven(_IO.Size));
			_InterfaceR.BaseAddress = _InterfaceW.BaseAddress.Clone(MakeEven(InterfaceW.Max [0] * 2));			// 50 * 2 // 642 
			_InterfaceS.BaseAddress = _InterfaceR.BaseAddress.Clone(MakeEven(InterfaceR.Max [0] * 2));			// 50 * 2 // 742
			// Each string takes ToInt32(length + 1.5) halved; Convert.ToInt32 rounds ties to even,
			// so length 29 gives 30.5 to 30, and 5 strings give 5 * 30 / 2 = 75.
			ipcCounterAddress = _InterfaceS.BaseAddress.Clone(InterfaceS.Max [0] * global::System.Convert.ToInt32(identification.uiInterfaceSLength + 1.5) / 2);
			// Converts the distance from the base address into the counter's position at 16 per
			// address unit plus the offset, the same scale as the default 13072, which is 817 *
			// 16.
			_ipccounter = (ipcCounterAddress.Address - mvarBaseAddress.Address) * 16 + ipcCounterAddress.Offset;
			// The block ends with the PC counter word; for the default layout the counter at 817
			// gives Size 818.
			Size = (ipcCounterAddress.Address + 1) - value.Address; 
		}

		/// <summary>
		/// Rounds odd values up by one, e.g. 91 becomes 92; negative odd values give a remainder of
		/// -1 and are returned unchanged.
		/// </summary>
		private int MakeEven(int value ) 
		{
			if (value % 2 == 1) return value + 1;
			else return value;
		}

		/// <summary>
		/// Fixed default layout: 8 motors, 50 DWORD and 50 REAL interface entries and 5 strings of
		/// length 29, with Size matching the counter position at 817. No layout handler is
		/// subscribed, so BaseAddress uses only the fixed displacements.
		/// </summary>
		public RENLAVIA_ST_COMM()
		{
			_Stat =  new RENLAVIA_ST_COMM_Stat();
			_Cmd =  new RENLAVIA_ST_COMM_Cmd();
			_System =  new RENLAVIA_ST_COMM_System();
			_Motor =  new RENLAVIA_ARRAY_OF_ST_COMM_Motor(1, 8);
			_IO =  new RENLAVIA_ST_COMM_IO();
			_InterfaceW =  new RENLAVIA_ARRAY_OF_DWORD(1, 50);
			_InterfaceR =  new RENLAVIA_ARRAY_OF_REAL(1, 50);
			_InterfaceS =  new RENLAVIA_ARRAY_OF_STRING(29, 1, 5);
			Size = 818;
		}
		
		/// <summary>
		/// Forwards the communication object to every sub-block; the counter properties below use
		/// ControllerComm directly, so they need this call first.
		/// </summary>
		public void SetComm (ControllerComm.class_ControllerCommunication ComObject)
		{
			this.ControllerComm = ComObject;
			_Stat.SetComm (this.ControllerComm);
			_Cmd.SetComm (this.ControllerComm);
			_System.SetComm (this.ControllerComm);
			// Motors are visited by their own index range, Min[0] to Max[0], not zero-based.
			for (int i = ((RENLAVIA.Communication.RENLAVIA_IArray)_Motor).Min [0]; i <= ((RENLAVIA.Communication.RENLAVIA_IArray)_Motor).Max [0]; i++) ((RENLAVIA_ST_COMM_Motor)_Motor[i]).SetComm (this.ControllerComm);
			_IO.SetComm (this.ControllerComm);
			_InterfaceW.SetComm (this.ControllerComm);
			_InterfaceR.SetComm (this.ControllerComm);
			_InterfaceS.SetComm (this.ControllerComm);
		}

		[System.ComponentModel.Browsable (false)]
		public int Size { get; private set; }
		
		/// <summary>
		/// The PLC counter sits at displacement 0, the first word of the block, ahead of the status
		/// block at 2.
		/// </summary>
		private int _iplccounter = 0;
		/// <summary>
		/// Points to INT: sys_iPLCCounter
		/// </summary>
		[PLCInfo("INT")]
		public short iPLCCounter {
			// Displacements are added to the base Offset, so moving the block moves the counter
			// with it.
			get { return ControllerComm.GetValue_Int16(mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _iplccounter); }
			set { ControllerComm.SetValue_Int16(mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _iplccounter, value); }
		} 
				
		/// <summary>
		/// Default position matches the fixed 818-unit layout; baseAddressChanged recomputes it for
		/// identification-sized blocks.
		/// </summary>
		private int _ipccounter = 13072;
		/// <summary>
		/// Points to INT: sys_iPCCounter
		/// </summary>
		[PLCInfo("INT")]
		public short iPCCounter {
			get { return ControllerComm.GetValue_Int16(mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _ipccounter); }
			set { ControllerComm.SetValue_Int16(mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _ipccounter, value); }
		} 
				
		/// <summary>
		/// Each sub-block property setter casts to the concrete type, so a foreign implementation
		/// throws InvalidCastException, and replacing a sub-block does not reassign its address or
		/// communication object.
		/// </summary>
		private RENLAVIA_ST_COMM_Stat _Stat;		
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Stat Stat {
			get { return _Stat; }
			set { _Stat = (RENLAVIA_ST_COMM_Stat)value; }
		} 
				
		private RENLAVIA_ST_COMM_Cmd _Cmd;		
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Cmd Cmd {
			get { return _Cmd; }
			set { _Cmd = (RENLAVIA_ST_COMM_Cmd)value; }
		} 
				
		private RENLAVIA_ST_COMM_System _System;		
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_System System {
			get { return _System; }
			set { _System = (RENLAVIA_ST_COMM_System)value; }
		} 
				
		private RENLAVIA_ARRAY_OF_ST_COMM_Motor _Motor;		
		public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_COMM_Motor Motor {
			get { return _Motor; }
			set { _Motor = (RENLAVIA_ARRAY_OF_ST_COMM_Motor)value; }
		} 
				
		private RENLAVIA_ST_COMM_IO _IO;		
		public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_IO IO {
			get { return _IO; }
			set { _IO = (RENLAVIA_ST_COMM_IO)value; }
		} 
				
		private RENLAVIA_ARRAY_OF_DWORD _InterfaceW;		
		public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_DWORD InterfaceW {
			get { return _InterfaceW; }
			set { _InterfaceW = (RENLAVIA_ARRAY_OF_DWORD)value; }
		} 
				
		private RENLAVIA_ARRAY_OF_REAL _InterfaceR;		
		public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_REAL InterfaceR {
			get { return _InterfaceR; }
			set { _InterfaceR = (RENLAVIA_ARRAY_OF_REAL)value; }
		} 
				
		private RENLAVIA_ARRAY_OF_STRING _InterfaceS;		
		public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_STRING InterfaceS {
			get { return _InterfaceS; }
			set { _InterfaceS = (RENLAVIA_ARRAY_OF_STRING)value; }
		} 
	}
}
