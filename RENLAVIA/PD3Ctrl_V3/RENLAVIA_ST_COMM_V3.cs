/*
 * Maps two controller data blocks, an I/O image and a status record, onto controller memory.
 * Address counts 16-bit words and Offset counts bits, as the word*16+bit sums show.
 * RENLAVIA_ST_COMM_IO holds fourteen byte or word arrays and gives each one a base address derived
 * from its own. RENLAVIA_ST_COMM_Stat reads and writes single fields at fixed bit offsets from its
 * base. Both need SetComm before any value is read or written, since every access goes through the
 * stored communication object. Setting BaseAddress stores the address and then invokes
 * onBaseAddressChanged, through which the identification-based IO constructor lays the arrays out
 * again and sets Size.
 */
namespace RENLAVIA.PD3Ctrl_V3
{
    using RENLAVIA.Communication;
    using ITF_RENLAVIA_ST_Identification = RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification;
    using System.ComponentModel;

    /// <summary>
    /// Groups nine byte arrays for digital inputs and outputs, with their set, mask and force
    /// companions, and five word arrays for analog values, placed one after another in controller
    /// memory. Size gives the length of the whole block in words once a layout is known.
    /// </summary>
    public class RENLAVIA_ST_COMM_IO : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_IO
    {
        /// <summary>
        /// Only the identification-based constructor sets it, and its counts size every array.
        /// </summary>
        private ITF_RENLAVIA_ST_Identification identification ;
        /// <summary>
        /// Shared with every array by SetComm and stays null until then.
        /// </summary>
        private ControllerComm.class_ControllerCommunication ControllerComm ;

        /// <summary>
        /// Element counts come from the constructor, and the layout code uses Max[0] of each array
        /// to find where the next array starts.
        /// </summary>
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalInputs              ;
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalInputs_ForceSet     ;
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalInputs_ForceMask    ;
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalOutputs             ;
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalOutputs_Set         ;
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalOutputs_Mask        ;
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalOutputs_ForceSet    ;
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalOutputs_ForceMask   ;
        private RENLAVIA_ARRAY_OF_BYTE       _DigitalOutputs_ForceValue  ;
        /// <summary>
        /// Word arrays, and each analog block is advanced by its Max[0] in words in the computed
        /// layout.
        /// </summary>
        private RENLAVIA_ARRAY_OF_WORD       _AnalogInputs               ;
        private RENLAVIA_ARRAY_OF_WORD       _AnalogInputs_ForceValue    ;
        private RENLAVIA_ARRAY_OF_WORD       _AnalogOutputs              ;
        private RENLAVIA_ARRAY_OF_WORD       _AnalogOutputs_SetValue     ;
        private RENLAVIA_ARRAY_OF_WORD       _AnalogOutputs_ForceValue   ;

        /// <summary>
        /// Internal hook invoked at the end of the BaseAddress setter, after the fixed layout is
        /// written. The identification constructor adds baseAddressChanged here so that its
        /// computed layout replaces the fixed one.
        /// </summary>
        internal delegateBaseAddressChanged onBaseAddressChanged ;
        /// <summary>
        /// Starts as a fresh ST_BaseAddress, so the getter returns an object even before any
        /// address is assigned.
        /// </summary>
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress() ;

		/// <summary>
		/// Sizes every array from the identification counts and subscribes the layout handler. Size
		/// stays 0 until a base address is set, because only the handler computes it for this
		/// constructor.
		/// </summary>
		public RENLAVIA_ST_COMM_IO(ITF_RENLAVIA_ST_Identification Identification)
		{
            identification = Identification ;
            _DigitalInputs              = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalInputs );
            _DigitalInputs_ForceSet     = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalInputs );
            _DigitalInputs_ForceMask    = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalInputs );
            _DigitalOutputs             = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalOutputs );
            _DigitalOutputs_Set         = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalOutputs );
            _DigitalOutputs_Mask        = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalOutputs );
            _DigitalOutputs_ForceSet    = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalOutputs );
            _DigitalOutputs_ForceMask   = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalOutputs );
            _DigitalOutputs_ForceValue  = new RENLAVIA_ARRAY_OF_BYTE(1,identification.uiMaxNrOfDigitalOutputs );
            _AnalogInputs               = new RENLAVIA_ARRAY_OF_WORD(1,identification.uiMaxNrOfAnalogInputs );
            _AnalogInputs_ForceValue    = new RENLAVIA_ARRAY_OF_WORD(1,identification.uiMaxNrOfAnalogInputs );
            _AnalogOutputs              = new RENLAVIA_ARRAY_OF_WORD(1,identification.uiMaxNrOfAnalogOutputs );
            _AnalogOutputs_SetValue     = new RENLAVIA_ARRAY_OF_WORD(1,identification.uiMaxNrOfAnalogOutputs );
            _AnalogOutputs_ForceValue   = new RENLAVIA_ARRAY_OF_WORD(1,identification.uiMaxNrOfAnalogOutputs );
            // Without this subscription the BaseAddress setter would leave the fixed 20-byte and
            // 8-word offsets in place, and those do not follow the identification counts.
            onBaseAddressChanged += new delegateBaseAddressChanged(baseAddressChanged) ;
		}

        /// <summary>
        /// Rebuilds the layout from the element counts: each digital block begins where the
        /// previous one ends, the analog blocks start on the next word boundary and follow one
        /// another, and Size becomes the total span in words. Null or negative input is ignored,
        /// with the same checks the setter applies.
        /// </summary>
        private void baseAddressChanged(ST_BaseAddress value)
        {
            if(value==null) return ;
            if(value.Address<0) return ;
            if(value.Offset<0) return ;
            // Written to the field and not through the property, so the delegate is not invoked
            // again.
            mvarBaseAddress = value ;
            _DigitalInputs.BaseAddress              = value.Clone(0 );
            // Each digital block is cloned from the one before it with a bit displacement of
            // Max[0]*8, eight bits per byte element. For 20 elements that is 160 bits, or 10
            // words. The order of these lines matters, since every line reads the base address the
            // previous line wrote.
            _DigitalInputs_ForceSet.BaseAddress     = _DigitalInputs.BaseAddress.Clone(0,_DigitalInputs.Max[0]*8);
            _DigitalInputs_ForceMask.BaseAddress    = _DigitalInputs_ForceSet.BaseAddress.Clone(0,_DigitalInputs_ForceSet.Max[0]*8);
            _DigitalOutputs.BaseAddress             = _DigitalInputs_ForceMask.BaseAddress.Clone(0,_DigitalInputs_ForceMask.Max[0]*8);
            _DigitalOutputs_Set.BaseAddress         = _DigitalOutputs.BaseAddress.Clone(0,_DigitalOutputs.Max[0]*8);
            _DigitalOutputs_Mask.BaseAddress        = _DigitalOutputs_Set.BaseAddress.Clone(0,_DigitalOutputs_Set.Max[0]*8);
            _DigitalOutputs_ForceSet.BaseAddress    = _DigitalOutputs_Mask.BaseAddress.Clone(0,_DigitalOutputs_Mask.Max[0]*8);
            _DigitalOutputs_ForceMask.BaseAddress   = _DigitalOutputs_ForceSet.BaseAddress.Clone(0,_DigitalOutputs_ForceSet.Max[0]*8);
            _DigitalOutputs_ForceValue.BaseAddress  = _DigitalOutputs_ForceMask.BaseAddress.Clone(0,_DigitalOutputs_ForceMask.Max[0]*8);
            
            // Finds the word after the last digital block by adding its start bit, its length and
            // 8, then dividing by 16. For offset 0 and 20 bytes, (0+160+8)/16 = 10 words; for 3
            // bytes, (0+24+8)/16 = 2, so a block ending halfway through a word rounds up to the
            // next word. Offset is then cleared so that the analog words begin on a word boundary.
            // ForceMask and ForceValue are both sized from uiMaxNrOfDigitalOutputs, so their
            // lengths agree.
            _AnalogInputs.BaseAddress               = _DigitalOutputs_ForceValue.BaseAddress.Clone() ; 
            _AnalogInputs.BaseAddress.Address       = _DigitalOutputs_ForceValue.BaseAddress.Address +( _DigitalOutputs_ForceValue.BaseAddress.Offset+_DigitalOutputs_ForceMask.Max[0]*8 + 8)/16;
            _AnalogInputs.BaseAddress.Offset        = 0 ;

            // One-argument Clone with the previous block's word count places the four remaining
            // analog blocks back to back.
            _AnalogInputs_ForceValue.BaseAddress    = _AnalogInputs.BaseAddress.Clone(_AnalogInputs.Max[0]);
            _AnalogOutputs.BaseAddress              = _AnalogInputs_ForceValue.BaseAddress.Clone(_AnalogInputs_ForceValue.Max[0]);
            _AnalogOutputs_SetValue.BaseAddress     = _AnalogOutputs.BaseAddress.Clone(_AnalogOutputs.Max[0]);
            _AnalogOutputs_ForceValue.BaseAddress   = _AnalogOutputs_SetValue.BaseAddress.Clone(_AnalogOutputs_SetValue.Max[0]);
            // Computes the span in bits from the start of the first digital block to the start of
            // the last analog block, then adds one analog block of Max[0] words at 16 bits each.
            // For example, first block at word 0 bit 0 and last at word 122 bit 0 with 8 words
            // each gives 122*16 - 0 + 128 = 2080 bits.
            int _size = _AnalogOutputs_ForceValue.BaseAddress.Address*16+_AnalogOutputs_ForceValue.BaseAddress.Offset -
                        (_DigitalInputs.BaseAddress.Address*16+_DigitalInputs.BaseAddress.Offset) + 
                        _AnalogOutputs_SetValue.Max[0]*16;
            // Adds 8 before dividing so that a trailing half word counts as a full word; 2080 bits
            // gives (2080+8)/16 = 130.
            Size = (_size+8)/16 ;
        }

        /// <summary>
        /// Uses fixed sizes of 20 bytes per digital array and 8 words per analog array. No handler
        /// is subscribed here, so the fixed offsets from the BaseAddress setter remain the layout.
        /// </summary>
        public RENLAVIA_ST_COMM_IO             ()
        {
            _DigitalInputs              = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _DigitalInputs_ForceSet     = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _DigitalInputs_ForceMask    = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _DigitalOutputs             = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _DigitalOutputs_Set         = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _DigitalOutputs_Mask        = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _DigitalOutputs_ForceSet    = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _DigitalOutputs_ForceMask   = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _DigitalOutputs_ForceValue  = new RENLAVIA_ARRAY_OF_BYTE(1,20);
            _AnalogInputs               = new RENLAVIA_ARRAY_OF_WORD(1,8);
            _AnalogInputs_ForceValue    = new RENLAVIA_ARRAY_OF_WORD(1,8);
            _AnalogOutputs              = new RENLAVIA_ARRAY_OF_WORD(1,8);
            _AnalogOutputs_SetValue     = new RENLAVIA_ARRAY_OF_WORD(1,8);
            _AnalogOutputs_ForceValue   = new RENLAVIA_ARRAY_OF_WORD(1,8);
            // Matches the fixed layout, where the last analog block starts at word 122 and holds 8
            // words, ending at word 130.
            Size = 130  ;
        }
        /// <summary>
        /// Passes the one communication object to every array, and must run before array values are
        /// accessed. Arrays swapped in later through the property setters do not receive it unless
        /// SetComm is called again.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject ;
            _DigitalInputs.SetComm(this.ControllerComm);
            _DigitalInputs_ForceSet.SetComm(this.ControllerComm);
            _DigitalInputs_ForceMask.SetComm(this.ControllerComm);
            _DigitalOutputs.SetComm(this.ControllerComm);
            _DigitalOutputs_Set.SetComm(this.ControllerComm);
            _DigitalOutputs_Mask.SetComm(this.ControllerComm);
            _DigitalOutputs_ForceSet.SetComm(this.ControllerComm);
            _DigitalOutputs_ForceMask.SetComm(this.ControllerComm);
            _DigitalOutputs_ForceValue.SetComm(this.ControllerComm);
            _AnalogInputs.SetComm(this.ControllerComm);
            _AnalogInputs_ForceValue.SetComm(this.ControllerComm);
            _AnalogOutputs.SetComm(this.ControllerComm);
            _AnalogOutputs_SetValue.SetComm(this.ControllerComm);
            _AnalogOutputs_ForceValue.SetComm(this.ControllerComm);
        }

        /// <summary>
        /// The getter returns the last accepted address. The setter silently rejects null and
        /// negative Address or Offset, keeping the previous address.
        /// </summary>
        [Browsable(false)]
        public ST_BaseAddress BaseAddress 
        {
            get
            {
                return mvarBaseAddress;
            }
            set
            {
                if(value==null) return ;
                if(value.Address<0) return ;
                if(value.Offset<0) return ;
                mvarBaseAddress = value ;
                // Fixed layout in words from the base: nine digital blocks 10 words apart (20
                // bytes each) from 0 to 80, then five analog blocks 8 words apart from 90 to 122.
                // Instances built with identification overwrite these offsets in the handler
                // invoked next.
                _DigitalInputs.BaseAddress              = value.Clone(  0) ;
                _DigitalInputs_ForceSet.BaseAddress     = value.Clone( 10) ;
                _DigitalInputs_ForceMask.BaseAddress    = value.Clone( 20) ;
                _DigitalOutputs.BaseAddress             = value.Clone( 30) ;
                _DigitalOutputs_Set.BaseAddress         = value.Clone( 40) ;
                _DigitalOutputs_Mask.BaseAddress        = value.Clone( 50) ;
                _DigitalOutputs_ForceSet.BaseAddress    = value.Clone( 60) ;
                _DigitalOutputs_ForceMask.BaseAddress   = value.Clone( 70) ;
                _DigitalOutputs_ForceValue.BaseAddress  = value.Clone( 80) ;
                _AnalogInputs.BaseAddress               = value.Clone( 90) ;
                _AnalogInputs_ForceValue.BaseAddress    = value.Clone( 98) ;
                _AnalogOutputs.BaseAddress              = value.Clone(106) ;
                _AnalogOutputs_SetValue.BaseAddress     = value.Clone(114) ;
                _AnalogOutputs_ForceValue.BaseAddress   = value.Clone(122) ;
                // Runs after the fixed offsets are written, so a subscribed handler has the final
                // say; with no subscriber the fixed layout stays.
                onBaseAddressChanged?.Invoke(value);
            }
        }
		
		/// <summary>
		/// Length of the block in words. It is set by a constructor or by the layout handler and
		/// never from outside the class.
		/// </summary>
		[Browsable(false)]
        public int Size { get; private set; }

        /// <summary>
        /// Each setter casts to the concrete array type, so an interface implementation of another
        /// type throws InvalidCastException. The new array keeps its own base address and
        /// communication object, since nothing here re-runs the layout or SetComm.
        /// </summary>
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs
        {
            get { return _DigitalInputs; }
            set { _DigitalInputs = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs_ForceSet
        {
            get { return _DigitalInputs_ForceSet; }
            set { _DigitalInputs_ForceSet = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs_ForceMask
        {
            get { return _DigitalInputs_ForceMask; }
            set { _DigitalInputs_ForceMask = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs
        {
            get { return _DigitalOutputs; }
            set { _DigitalOutputs = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_Set
        {
            get { return _DigitalOutputs_Set; }
            set { _DigitalOutputs_Set = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_Mask
        {
            get { return _DigitalOutputs_Mask; }
            set { _DigitalOutputs_Mask = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceSet
        {
            get { return _DigitalOutputs_ForceSet; }
            set { _DigitalOutputs_ForceSet = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceMask
        {
            get { return _DigitalOutputs_ForceMask; }
            set { _DigitalOutputs_ForceMask = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceValue
        {
            get { return _DigitalOutputs_ForceValue; }
            set { _DigitalOutputs_ForceValue = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_WORD AnalogInputs
        {
            get { return _AnalogInputs; }
            set { _AnalogInputs = (RENLAVIA_ARRAY_OF_WORD)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_WORD AnalogInputs_ForceValue
        {
            get { return _AnalogInputs_ForceValue; }
            set { _AnalogInputs_ForceValue = (RENLAVIA_ARRAY_OF_WORD)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs
        {
            get { return _AnalogOutputs; }
            set { _AnalogOutputs = (RENLAVIA_ARRAY_OF_WORD)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs_SetValue
        {
            get { return _AnalogOutputs_SetValue; }
            set { _AnalogOutputs_SetValue = (RENLAVIA_ARRAY_OF_WORD)value; }
        }
        public ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs_ForceValue
        {
            get { return _AnalogOutputs_ForceValue; }
            set { _AnalogOutputs_ForceValue = (RENLAVIA_ARRAY_OF_WORD)value; }
        }
    }
}

namespace RENLAVIA.PD3Ctrl_V3
{
    using RENLAVIA.Communication;
    using ITF_RENLAVIA_ST_Identification = RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification;
    using System.ComponentModel;

    /// <summary>
    /// Status record read directly from controller memory. Every property adds its own bit offset
    /// to the base Address and Offset and calls the matching typed get or set on the communication
    /// object. Only the string lengths and the position of the second string depend on
    /// identification.
    /// </summary>
    public class RENLAVIA_ST_COMM_Stat : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Stat
    {
        /// <summary>
        /// Read only in the constructor.
        /// </summary>
        private ITF_RENLAVIA_ST_Identification identification ;
        private ControllerComm.class_ControllerCommunication ControllerComm ;

        /// <summary>
        /// Invoked by the BaseAddress setter. Field offsets are relative to the base, so nothing in
        /// this class subscribes to it.
        /// </summary>
        internal delegateBaseAddressChanged onBaseAddressChanged ;
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress() ;
        
        public RENLAVIA_ST_COMM_Stat(ITF_RENLAVIA_ST_Identification Identification)
        {
            identification = Identification ;
            // The fixed fields take 176 bits, which is 11 words. The two strings each take the
            // status length plus one terminator byte and lie back to back, so together they take
            // status length plus one words. For example, a length of 79 gives 79+1 = 80, so
            // 11 + 80 = 91.
            Size = 11 + (identification.uiStatusLength+1) ;

            // Both strings reserve the status length plus one terminator byte, and the get and set
            // calls receive this length.
            _sstatus_length     = identification.uiStatusLength+1 ;
            _serror_length      = identification.uiStatusLength+1 ;
            // The error string begins right after the status string, at 176 plus 8 bits per byte;
            // with a status length of 39 that is 176 + 40*8 = 496. Field initializers run before
            // this body, so _sstatus already holds 176 here.
            _serror             = _sstatus + _sstatus_length*8 ;
        }

        /// <summary>
        /// Keeps the initializer values, 80-byte strings with the error string at bit 816, together
        /// with the matching size of 91 words.
        /// </summary>
        public RENLAVIA_ST_COMM_Stat             ()
        {
            Size = 91  ;
        }
        /// <summary>
        /// Must run before any property is used, because each accessor dereferences ControllerComm
        /// and throws NullReferenceException while it is null.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject ;
        }

        [Browsable(false)]
        public ST_BaseAddress BaseAddress 
        {
            get
            {
                return mvarBaseAddress;
            }
            // Silently rejects null and negative Address or Offset, keeping the previous address.
            // Accepted values are used as they are by every accessor.
            set
            {
                if(value==null) return ;
                if(value.Address<0) return ;
                if(value.Offset<0) return ;
                mvarBaseAddress = value ;
                onBaseAddressChanged?.Invoke(value);
            }
        }
		
		[Browsable(false)]
        public int Size { get; private set; }

		/// <summary>
		/// Offsets are in bits from the base. The nine BOOL flags sit 8 bits apart, from 0 to 72,
		/// so each one takes a byte.
		/// </summary>
		private int  _xallaxesready         =  0  ;
        [PLCInfo("BOOL")]
        public bool xAllAxesReady
        {
            // Passes UnitID and base Address unchanged and adds the field offset to the base
            // Offset. Every accessor below follows this pattern and differs only in its offset and
            // typed call.
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address  ,(long) mvarBaseAddress.Offset+_xallaxesready );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address  ,(long) mvarBaseAddress.Offset+_xallaxesready ,value);}
        }
        private int  _xallaxesenabled       =  8 ; 
        [PLCInfo("BOOL")]
        public bool xAllAxesEnabled
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xallaxesenabled );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xallaxesenabled ,value);}
        }
        private int  _xallaxeshomed         =  16; 
        [PLCInfo("BOOL")]
        public bool xAllAxesHomed
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xallaxeshomed );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xallaxeshomed ,value);}
        }
        private int  _xsomeaxesenabled      =  24; 
        [PLCInfo("BOOL")]
        public bool xSomeAxesEnabled
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xsomeaxesenabled );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xsomeaxesenabled ,value);}
        }
        private int  _xsomeaxesinerror      =  32; 
        [PLCInfo("BOOL")]
        public bool xSomeAxesInError
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xsomeaxesinerror );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xsomeaxesinerror ,value);}
        }
        private int  _xsomeaxesmoving       =  40; 
        [PLCInfo("BOOL")]
        public bool xSomeAxesMoving
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xsomeaxesmoving );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xsomeaxesmoving ,value);}
        }
        private int  _xlimitactive          =  48; 
        [PLCInfo("BOOL")]
        public bool xLimitActive
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xlimitactive );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xlimitactive ,value);}
        }
        private int  _xcyclebusy            =  56; 
        [PLCInfo("BOOL")]
        public bool xCycleBusy
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xcyclebusy );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xcyclebusy ,value);}
        }
        private int  _xcyclepaused          =  64; 
        [PLCInfo("BOOL")]
        public bool xCyclePaused
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xcyclepaused );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xcyclepaused ,value);}
        }
        private int  _xresetsercosbusy      =  72; 
        [PLCInfo("BOOL")]
        public bool xResetSercosBusy
        {
            get{ return ControllerComm.GetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xresetsercosbusy );}
            set{ ControllerComm.SetValue_Boolean((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_xresetsercosbusy ,value);}
        }
        /// <summary>
        /// The byte occupies bits 80 to 87. The DINT then starts at 96, leaving bits 88 to 95
        /// unused so that the 32-bit value begins on a word boundary.
        /// </summary>
        private int  _byactualmode          =  80; 
        [PLCInfo("BYTE")]
        public byte byActualMode
        {
            get{ return ControllerComm.GetValue_Byte((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_byactualmode );}
            set{ ControllerComm.SetValue_Byte((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_byactualmode ,value);}
        }
		private int  _diactuallinenr        =  96 ; 
        [PLCInfo("DINT")]
        public int diActualLineNr
        {
            get{ return ControllerComm.GetValue_Int32((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_diactuallinenr );}
            set{ ControllerComm.SetValue_Int32((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_diactuallinenr ,value);}
        }
        /// <summary>
        /// The REAL follows the DINT at 96+32 = 128.
        /// </summary>
        private int  _ractualvelocityxy     = 128; 
        [PLCInfo("REAL")]
        public float rActualVelocityXY
        {
            get{ return ControllerComm.GetValue_Single((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_ractualvelocityxy );}
            set{ ControllerComm.SetValue_Single((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_ractualvelocityxy ,value);}
        }
		/// <summary>
		/// The INT at 128+32 = 160 ends at bit 176, where the status string begins; 176 bits are
		/// the 11 fixed words counted in Size.
		/// </summary>
		private int  _ierrornr              = 160; 
        [PLCInfo("INT")]
        public short iErrorNr
        {
            get{ return ControllerComm.GetValue_Int16((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_ierrornr );}
            set{ ControllerComm.SetValue_Int16((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_ierrornr ,value);}
        }
        /// <summary>
        /// The status string starts at bit 176. Its default of 80 bytes, 79 characters plus a
        /// terminator as the attribute states, ends at 176+640 = 816.
        /// </summary>
        private int  _sstatus               = 176;
        private int  _sstatus_length        =  80 ;
        [PLCInfo("STRING", 79)]
        public string sStatus
        {
            // Passes the byte length, not the character count, to both the get call and the set
            // call.
            get{ return ControllerComm.GetValue_String((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_sstatus,_sstatus_length );}
            set{ ControllerComm.SetValue_String((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_sstatus ,value,_sstatus_length);}
        }
        /// <summary>
        /// The default position 816 is where the 80-byte status string ends. The identification
        /// constructor replaces both this position and the length.
        /// </summary>
        private int  _serror                = 816;
        private int  _serror_length         =  80 ;
        [PLCInfo("STRING", 79)]
        public string sError
        {
            get{ return ControllerComm.GetValue_String((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_serror,_serror_length );}
            set{ ControllerComm.SetValue_String((int) mvarBaseAddress.UnitID,(long) mvarBaseAddress.Address ,(long) mvarBaseAddress.Offset+_serror ,value,_serror_length);}
        }
    }
}
