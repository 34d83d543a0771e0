/*
 * Exposes the fields of several controller data structures as C# properties that read and write
 * the controller on every access. Each class keeps a base address and a fixed offset for each
 * field. A getter or setter adds that offset to BaseAddress.Offset and passes UnitID, Address and
 * the summed offset to the typed Get/Set method of the shared communication object, so these
 * classes cache no values. Callers must call SetComm before touching any field property, and
 * should assign BaseAddress so it points at the structure's location. The status class owns a
 * nested motor-state object and forwards both its communication object and a derived base address
 * to it.
 */
using RENLAVIA;
using RENLAVIA.Communication;

using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RENLAVIA.PD3Ctrl_V3
{
    /// <summary>
    /// Command block: five REAL fields followed by twelve BOOL fields, all reached through the same
    /// base address.
    /// </summary>
    public class RENLAVIA_ST_COMM_Motor_Cmd : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor_Cmd
    {
        /// <summary>
        /// Set only by SetComm. Until then it is null, so any field getter or setter throws a
        /// NullReferenceException.
        /// </summary>
        private ControllerComm.class_ControllerCommunication ControllerComm;
        // ### for this internal usage required - dont delete ###

		internal delegateBaseAddressChanged onBaseAddressChanged;
		/// <summary>
		/// Starts as a default ST_BaseAddress, so the properties still resolve an address if
		/// BaseAddress is never assigned.
		/// </summary>
		private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
		#region Private Variables
			/// <summary>
			/// Offsets are added to BaseAddress.Offset. REAL fields sit 32 apart (0 to 128), and
			/// the BOOL fields that follow sit 8 apart (160 to 248), so each spacing matches the
			/// width of the field type.
			/// </summary>
			private int _rposition = 0; //Address of PLC variable rPosition
			private int _rvelocity = 32; //Address of PLC variable rVelocity
			private int _racceleration = 64; //Address of PLC variable rAcceleration
			private int _rdeceleration = 96; //Address of PLC variable rDeceleration
			private int _rnewposition = 128; //Address of PLC variable rNewPosition
			private int _xenable = 160; //Address of PLC variable xEnable
			private int _xdisable = 168; //Address of PLC variable xDisable
			private int _xreseterrors = 176; //Address of PLC variable xResetErrors
			private int _xstarthome = 184; //Address of PLC variable xStartHome
			private int _xstartabs = 192; //Address of PLC variable xStartAbs
			private int _xstartrel = 200; //Address of PLC variable xStartRel
			private int _xstartvelpos = 208; //Address of PLC variable xStartVelPos
			private int _xstartvelneg = 216; //Address of PLC variable xStartVelNeg
			private int _xstop = 224; //Address of PLC variable xStop
			private int _xsetpos = 232; //Address of PLC variable xSetPos
			private int _xwriteencoder = 240; //Address of PLC variable xWriteEncoder
			private int _xreleasebreak = 248; //Address of PLC variable xReleaseBreak
		#endregion //Private Variables
		#region Class Constructors
		/// <summary>
		/// If you use this Constructor you can set the BaseAddress of the Structure individualy
		/// </summary>
		public RENLAVIA_ST_COMM_Motor_Cmd()
		{
           // Size matches the end of the last field divided by 16: xReleaseBreak starts at 248,
           // 248 + 8 = 256, and 256 / 16 = 16.
           Size = 16;
		}
        /// <summary>
        /// Has to run before any field property is read or written, because every accessor goes
        /// through this object. Calling it again simply replaces the object used by later accesses.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }
        #endregion //Class Constructors

        #region Properties

		/// <summary>
		/// Hidden from the property grid.
		/// </summary>
		[Browsable(false)]
		public ST_BaseAddress BaseAddress
		{
			get{return mvarBaseAddress;}
			set
			{
				// An invalid value (null, or a negative Address or Offset) is ignored without
				// raising an error. The previous address stays in effect and no change
				// notification is sent.
				if(value == null) return;
            	if(value.Address < 0) return;
            	if(value.Offset < 0) return;
				mvarBaseAddress = value;
                // The handler runs only after the new address is stored, so a handler that reads
                // BaseAddress already sees the new value.
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
		}

        /// <summary>
        /// Set only by the constructor and fixed per class. It is hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public int Size { get; private set; }

        #endregion //Properties

      #region Get and Set Methods for this structure variables

		/// <summary>
		/// Each read goes to the controller at Offset + 0. With a base Offset of 10, for example,
		/// GetValue_Single receives offset 10.
		/// </summary>
		[PLCInfo("REAL")]
		public float rPosition
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rposition);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rposition, value);}
        }


		[PLCInfo("REAL")]
		public float rVelocity
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rvelocity);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rvelocity, value);}
        }


		[PLCInfo("REAL")]
		public float rAcceleration
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _racceleration);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _racceleration, value);}
        }


		[PLCInfo("REAL")]
		public float rDeceleration
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rdeceleration);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rdeceleration, value);}
        }


		[PLCInfo("REAL")]
		public float rNewPosition
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rnewposition);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rnewposition, value);}
        }


		/// <summary>
		/// The first BOOL field starts at offset 160, directly after the five 32-wide REAL fields
		/// (5 × 32 = 160).
		/// </summary>
		[PLCInfo("BOOL")]
		public bool xEnable
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xenable);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xenable, value);}
        }


		[PLCInfo("BOOL")]
		public bool xDisable
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xdisable);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xdisable, value);}
        }


		[PLCInfo("BOOL")]
		public bool xResetErrors
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xreseterrors);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xreseterrors, value);}
        }


		[PLCInfo("BOOL")]
		public bool xStartHome
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstarthome);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstarthome, value);}
        }


		[PLCInfo("BOOL")]
		public bool xStartAbs
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartabs);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartabs, value);}
        }


		[PLCInfo("BOOL")]
		public bool xStartRel
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartrel);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartrel, value);}
        }


		[PLCInfo("BOOL")]
		public bool xStartVelPos
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartvelpos);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartvelpos, value);}
        }


		[PLCInfo("BOOL")]
		public bool xStartVelNeg
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartvelneg);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstartvelneg, value);}
        }


		[PLCInfo("BOOL")]
		public bool xStop
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstop);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xstop, value);}
        }


		[PLCInfo("BOOL")]
		public bool xSetPos
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xsetpos);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xsetpos, value);}
        }


		[PLCInfo("BOOL")]
		public bool xWriteEncoder
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xwriteencoder);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xwriteencoder, value);}
        }


		[PLCInfo("BOOL")]
		public bool xReleaseBreak
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xreleasebreak);}
       		// The last field: 248 plus its width of 8 gives the 256 that Size 16 accounts for.
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xreleasebreak, value);}
        }

		#endregion // Get and Set Methods for this structure variables
	}
    /// <summary>
    /// Configuration block: one BOOL flag followed by five REAL limits, using the same addressing
    /// scheme as the command block.
    /// </summary>
    public class RENLAVIA_ST_COMM_Motor_Config : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor_Config
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;
        // ### for this internal usage required - dont delete ###

		internal delegateBaseAddressChanged onBaseAddressChanged;
		private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
		#region Private Variables
			/// <summary>
			/// xInfinite is a BOOL, but the next field starts at 32, not 8, so it takes a full
			/// 32-wide slot. That keeps every REAL that follows on a multiple of 32.
			/// </summary>
			private int _xinfinite = 0; //Address of PLC variable xInfinite
			private int _rminposition = 32; //Address of PLC variable rMinPosition
			private int _rmaxposition = 64; //Address of PLC variable rMaxPosition
			private int _rmaxvelocity = 96; //Address of PLC variable rMaxVelocity
			private int _rmaxacceleration = 128; //Address of PLC variable rMaxAcceleration
			private int _rmaxdeceleration = 160; //Address of PLC variable rMaxDeceleration
		#endregion //Private Variables
		#region Class Constructors
		/// <summary>
		/// If you use this Constructor you can set the BaseAddress of the Structure individualy
		/// </summary>
		public RENLAVIA_ST_COMM_Motor_Config()
		{
           // 160 + 32 = 192 for the end of rMaxDeceleration, and 192 / 16 gives this Size of 12.
           Size = 12;
		}
        /// <summary>
        /// Same contract as the command block. Field access before this call throws a
        /// NullReferenceException.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }
        #endregion //Class Constructors

        #region Properties

		[Browsable(false)]
		public ST_BaseAddress BaseAddress
		{
			get{return mvarBaseAddress;}
			set
			{
				// Same validation as the other blocks: bad values are ignored silently, and the
				// event fires only after a successful store.
				if(value == null) return;
            	if(value.Address < 0) return;
            	if(value.Offset < 0) return;
				mvarBaseAddress = value;
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
		}

        [Browsable(false)]
        public int Size { get; private set; }

        #endregion //Properties

      #region Get and Set Methods for this structure variables

		/// <summary>
		/// Read and written at Offset + 0 through the BOOL accessors, even though the slot reserved
		/// for it is 32 wide.
		/// </summary>
		[PLCInfo("BOOL")]
		public bool xInfinite
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xinfinite);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xinfinite, value);}
        }


		/// <summary>
		/// rMinPosition and rMaxPosition are separate controller fields. This code does not check
		/// that the minimum stays below the maximum.
		/// </summary>
		[PLCInfo("REAL")]
		public float rMinPosition
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rminposition);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rminposition, value);}
        }


		[PLCInfo("REAL")]
		public float rMaxPosition
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxposition);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxposition, value);}
        }


		[PLCInfo("REAL")]
		public float rMaxVelocity
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxvelocity);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxvelocity, value);}
        }


		[PLCInfo("REAL")]
		public float rMaxAcceleration
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxacceleration);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxacceleration, value);}
        }


		[PLCInfo("REAL")]
		public float rMaxDeceleration
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxdeceleration);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxdeceleration, value);}
        }

		#endregion // Get and Set Methods for this structure variables
	}
    /// <summary>
    /// Single bits packed side by side. Offsets run 0 to 6, one apart, and are read and written
    /// through GetValue_Bit/SetValue_Bit rather than the BOOL accessors.
    /// </summary>
    public class RENLAVIA_ST_COMM_Motor_MotorState : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor_MotorState
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;
        // ### for this internal usage required - dont delete ###

		internal delegateBaseAddressChanged onBaseAddressChanged;
		private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
		#region Private Variables
			/// <summary>
			/// Offsets step by 1 because each field is a bit. Seven bits (0 through 6) fit inside a
			/// single 16-wide step.
			/// </summary>
			private int _xenabled = 0; //Address of PLC variable xEnabled
			private int _xhomed = 1; //Address of PLC variable xHomed
			private int _xmoving = 2; //Address of PLC variable xMoving
			private int _xhoming = 3; //Address of PLC variable xHoming
			private int _xabsmoveready = 4; //Address of PLC variable xAbsmoveReady
			private int _xrelmoveready = 5; //Address of PLC variable xRelMoveReady
			private int _xerror = 6; //Address of PLC variable xError
		#endregion //Private Variables
		#region Class Constructors
		/// <summary>
		/// If you use this Constructor you can set the BaseAddress of the Structure individualy
		/// </summary>
		public RENLAVIA_ST_COMM_Motor_MotorState()
		{
           // Size is 0 here. The containing status block places these bits through its own
           // BaseAddress setter instead of relying on this value.
           Size = 0;
		}
        /// <summary>
        /// When this object is owned by a status block, the owner's SetComm calls this method, so
        /// no separate call is needed.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }
        #endregion //Class Constructors

        #region Properties

		[Browsable(false)]
		public ST_BaseAddress BaseAddress
		{
			get{return mvarBaseAddress;}
			set
			{
				// When the owning status block sets this, the value it passes is the result of
				// Clone(7,0) on its own base address.
				if(value == null) return;
            	if(value.Address < 0) return;
            	if(value.Offset < 0) return;
				mvarBaseAddress = value;
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
		}

        [Browsable(false)]
        public int Size { get; private set; }

        #endregion //Properties

      #region Get and Set Methods for this structure variables

		/// <summary>
		/// Bit 0 relative to the offset this object received from its owner.
		/// </summary>
		[PLCInfo("BIT")]
		public bool xEnabled
        {
      		get {return this.ControllerComm.GetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xenabled);}
       		set {this.ControllerComm.SetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xenabled, value);}
        }


		[PLCInfo("BIT")]
		public bool xHomed
        {
      		get {return this.ControllerComm.GetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhomed);}
       		set {this.ControllerComm.SetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhomed, value);}
        }


		[PLCInfo("BIT")]
		public bool xMoving
        {
      		get {return this.ControllerComm.GetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xmoving);}
       		set {this.ControllerComm.SetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xmoving, value);}
        }


		[PLCInfo("BIT")]
		public bool xHoming
        {
      		get {return this.ControllerComm.GetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhoming);}
       		set {this.ControllerComm.SetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhoming, value);}
        }


		[PLCInfo("BIT")]
		public bool xAbsmoveReady
        {
      		get {return this.ControllerComm.GetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xabsmoveready);}
       		set {this.ControllerComm.SetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xabsmoveready, value);}
        }


		[PLCInfo("BIT")]
		public bool xRelMoveReady
        {
      		get {return this.ControllerComm.GetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xrelmoveready);}
       		set {this.ControllerComm.SetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xrelmoveready, value);}
        }


		[PLCInfo("BIT")]
		public bool xError
        {
      		get {return this.ControllerComm.GetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xerror);}
       		set {this.ControllerComm.SetValue_Bit(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xerror, value);}
        }

		#endregion // Get and Set Methods for this structure variables
	}
    /// <summary>
    /// Status block: three REAL values and one INT, followed by a nested motor-state bit structure.
    /// The nested object shares this block's communication object and gets its address derived from
    /// this block's address.
    /// </summary>
    public class RENLAVIA_ST_COMM_Motor_Stat : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor_Stat
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;
        /// <summary>
        /// Created in the constructor, so it is never null unless stMotorState is assigned null.
        /// Its SetComm and BaseAddress are driven from this class.
        /// </summary>
        private RENLAVIA_ST_COMM_Motor_MotorState _stMotorState;
        // ### for this internal usage required - dont delete ###

		internal delegateBaseAddressChanged onBaseAddressChanged;
		private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
		#region Private Variables
			private int _ractualposition = 0; //Address of PLC variable rActualPosition
			private int _ractualvelocity = 32; //Address of PLC variable rActualVelocity
			private int _ractualcurrent = 64; //Address of PLC variable rActualCurrent
			private int _istate = 96; //Address of PLC variable iState
		#endregion //Private Variables
		#region Class Constructors
		/// <summary>
		/// If you use this Constructor you can set the BaseAddress of the Structure individualy
		/// </summary>
		public RENLAVIA_ST_COMM_Motor_Stat()
		{
           // Has to exist before SetComm or the BaseAddress setter run, since both forward to it.
           _stMotorState = new RENLAVIA_ST_COMM_Motor_MotorState();

           // rActualPosition, rActualVelocity and rActualCurrent take 3 × 32 = 96, and iState adds
           // 16, giving 112. 112 / 16 = 7, which is also the first argument of the Clone call for
           // the nested state.
           Size = 7;
		}
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
			// Forwards the same communication object, so the nested bit fields read from the same
			// controller connection as this block.
			_stMotorState.SetComm(this.ControllerComm);
        }
        #endregion //Class Constructors

        #region Properties

		[Browsable(false)]
		public ST_BaseAddress BaseAddress
		{
			get{return mvarBaseAddress;}
			set
			{
				if(value == null) return;
            	if(value.Address < 0) return;
            	if(value.Offset < 0) return;
				mvarBaseAddress = value;
				// Runs only after validation passes and before the change event, so listeners are
				// notified only once the nested object is already repositioned.
				_stMotorState.BaseAddress = value.Clone(7,0); // recalc for nested struct!
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
		}

        [Browsable(false)]
        public int Size { get; private set; }

        #endregion //Properties

      #region Get and Set Methods for this structure variables

		[PLCInfo("REAL")]
		public float rActualPosition
        {
      		// Offset + 0. With a base Offset of 0, rActualVelocity reads at 32, rActualCurrent at
      		// 64 and iState at 96.
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualposition);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualposition, value);}
        }


		[PLCInfo("REAL")]
		public float rActualVelocity
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualvelocity);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualvelocity, value);}
        }


		[PLCInfo("REAL")]
		public float rActualCurrent
        {
      		get {return this.ControllerComm.GetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualcurrent);}
       		set {this.ControllerComm.SetValue_Single(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualcurrent, value);}
        }


		/// <summary>
		/// A 16-bit signed value at offset 96. Its width of 16 is why the block ends at 112 instead
		/// of 128.
		/// </summary>
		[PLCInfo("INT")]
		public short iState
        {
      		get {return this.ControllerComm.GetValue_Int16(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _istate);}
       		set {this.ControllerComm.SetValue_Int16(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _istate, value);}
        }

		/// <summary>
		/// The setter casts to the concrete class, so any other implementation of the interface
		/// throws an InvalidCastException. A replacement object keeps its own communication object
		/// and address until SetComm or BaseAddress is called on this block again.
		/// </summary>
		public ITF_RENLAVIA_ST_COMM_Motor_MotorState stMotorState { get {return _stMotorState;} set {_stMotorState = (RENLAVIA_ST_COMM_Motor_MotorState)value;} }
		#endregion // Get and Set Methods for this structure variables
	}
    /// <summary>
    /// System block: four BOOL flags, two WORD values and a fixed-length string, all at fixed
    /// offsets from the base address.
    /// </summary>
    public class RENLAVIA_ST_COMM_System : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_System
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;
        // ### for this internal usage required - dont delete ###

		internal delegateBaseAddressChanged onBaseAddressChanged;
		private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
		#region Private Variables
			/// <summary>
			/// BOOL flags sit 8 apart (0 to 24), the WORD fields 16 apart (32, 48), and the string
			/// starts at 64.
			/// </summary>
			private int _xvirtualmode = 0; //Address of PLC variable xVirtualMode
			private int _xsoftwarelicense = 8; //Address of PLC variable xSoftwareLicense
			private int _xrestartcontroller = 16; //Address of PLC variable xRestartController
			private int _xupdateioinfo = 24; //Address of PLC variable xUpdateIOinfo
			private int _wlicensecommand = 32; //Address of PLC variable wLicenseCommand
			private int _wnumberoflicensepoints = 48; //Address of PLC variable wNumberOfLicensePoints
			private int _sauthorisationstring = 64; //Address of PLC variable sAuthorisationString
			/// <summary>
			/// Character length passed to both GetValue_String and SetValue_String, so reads and
			/// writes cover the same span. 64 + 40 × 8 = 384, and 384 / 16 gives Size 24.
			/// </summary>
			private int _sauthorisationstring_length = 40;
		#endregion //Private Variables
		#region Class Constructors
		/// <summary>
		/// If you use this Constructor you can set the BaseAddress of the Structure individualy
		/// </summary>
		public RENLAVIA_ST_COMM_System()
		{
           // Derived from the string end at 384 divided by 16, as with the other blocks.
           Size = 24;
		}
        /// <summary>
        /// Same contract as the other blocks: call it before accessing any field.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }
        #endregion //Class Constructors

        #region Properties

		[Browsable(false)]
		public ST_BaseAddress BaseAddress
		{
			get{return mvarBaseAddress;}
			set
			{
				// Same silent rejection of null or negative Address/Offset as every other block in
				// this file.
				if(value == null) return;
            	if(value.Address < 0) return;
            	if(value.Offset < 0) return;
				mvarBaseAddress = value;
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
		}

        [Browsable(false)]
        public int Size { get; private set; }

        #endregion //Properties

      #region Get and Set Methods for this structure variables

		[PLCInfo("BOOL")]
		public bool xVirtualMode
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xvirtualmode);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xvirtualmode, value);}
        }


		[PLCInfo("BOOL")]
		public bool xSoftwareLicense
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xsoftwarelicense);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xsoftwarelicense, value);}
        }


		[PLCInfo("BOOL")]
		public bool xRestartController
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xrestartcontroller);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xrestartcontroller, value);}
        }


		[PLCInfo("BOOL")]
		public bool xUpdateIOinfo
        {
      		get {return this.ControllerComm.GetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xupdateioinfo);}
       		set {this.ControllerComm.SetValue_Boolean(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _xupdateioinfo, value);}
        }


		/// <summary>
		/// Unsigned 16-bit, read and written through the UInt16 accessors at Offset + 32.
		/// </summary>
		[PLCInfo("WORD")]
		public ushort wLicenseCommand
        {
      		get {return this.ControllerComm.GetValue_UInt16(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _wlicensecommand);}
       		set {this.ControllerComm.SetValue_UInt16(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _wlicensecommand, value);}
        }


		[PLCInfo("WORD")]
		public ushort wNumberOfLicensePoints
        {
      		get {return this.ControllerComm.GetValue_UInt16(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _wnumberoflicensepoints);}
       		set {this.ControllerComm.SetValue_UInt16(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _wnumberoflicensepoints, value);}
        }


		/// <summary>
		/// The attribute records 39, while the accessors pass _sauthorisationstring_length (40) to
		/// the communication object.
		/// </summary>
		[PLCInfo("STRING", 39)]
		public string sAuthorisationString
        {
      		// The read always returns the span defined by the fixed length. How shorter or longer
      		// strings are handled on write is up to SetValue_String.
      		get {return this.ControllerComm.GetValue_String(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _sauthorisationstring,_sauthorisationstring_length);}
       		set {this.ControllerComm.SetValue_String(mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _sauthorisationstring, value, _sauthorisationstring_length);}
        }

		#endregion // Get and Set Methods for this structure variables
	}
}
