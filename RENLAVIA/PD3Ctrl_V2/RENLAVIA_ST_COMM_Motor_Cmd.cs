/// Structure name: RENLAVIA_ST_COMM_Motor_Cmd

using ControllerComm;
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    
    /// <summary>
    /// Maps the per-motor command block onto properties. Each access is one immediate read or write
    /// through the communication object, at BaseAddress.Offset plus the field's offset, with no
    /// local copy.
    /// </summary>
    public class RENLAVIA_ST_COMM_Motor_Cmd : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor_Cmd
    {
        private class_ControllerCommunication ControllerComm;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            // The parent motor block assigns this as its own address Clone(12, 0). This setter
            // only stores it and notifies, since there are no sub-blocks to update.
            get { return (mvarBaseAddress); }
            set
            {
                // A rejected value (null, or a negative Address or Offset) leaves the address
                // already assigned in place and raises nothing.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }
    	    
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set;}
    	[System.ComponentModel.Browsable(false)] 
        public ET_ReadType ReadType 
        { 
            get 
            { 
                // Read and write modes live in the communication object keyed by BaseAddress.ID,
                // so objects with the same ID see the same mode. The enum casts assume matching
                // numeric values.
                return ((RENLAVIA.Communication.ET_ReadType)ControllerComm[mvarBaseAddress.ID]);
            } 
            set 
            { 
                ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value;
            } 
        }
    	[System.ComponentModel.Browsable(false)] 
        public ET_WriteType WriteType 
        { 
            get 
            { 
                // get_WriteType and set_WriteType take the same ID, so WriteType shares its key
                // with ReadType.
                return ((RENLAVIA.Communication.ET_WriteType)ControllerComm.get_WriteType(mvarBaseAddress.ID));
            } 
            set 
            { 
                ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value);
            } 
        }
	    

        public RENLAVIA_ST_COMM_Motor_Cmd()
        {
            // Size 16 covers the layout: five REALs take 0 to 159 and twelve BOOL flags take 160
            // to 255, so the block ends at 256 = 16 × 16. The parent places Stat at 12 + 16 = 28
            // from this value.
            Size = 16;
        }

        public void SetComm(class_ControllerCommunication ComObject)
        {
            // Required before any property access; the parent motor block calls this for its Cmd
            // part.
            ControllerComm = ComObject;
        }
        /// <summary>
        /// REAL offsets step by 32 (0, 32, 64, 96, 128) and BOOL offsets step by 8 from 160 to 248.
        /// Inserting a field means shifting every later offset and keeping Size in step.
        /// </summary>
        private int _rposition = 0;
        private int _rvelocity = 32;
        private int _racceleration = 64;
        private int _rdeceleration = 96;
        private int _rnewposition = 128;
        /// <summary>
        /// The flags start right after rNewPosition, which spans 128 to 159.
        /// </summary>
        private int _xenable = 160;
        private int _xdisable = 168;
        private int _xreseterrors = 176;
        private int _xstarthome = 184;
        private int _xstartabs = 192;
        private int _xstartrel = 200;
        private int _xstartvelpos = 208;
        private int _xstartvelneg = 216;
        private int _xstop = 224;
        private int _xsetpos = 232;
        private int _xwriteencoder = 240;
        private int _xreleasebreak = 248;
        [PLCInfo("REAL")]
        public System.Single rPosition
        {
            get
            {
                // With Offset 0, rPosition is read at 0 and rVelocity at 32. A BaseAddress Offset
                // of 50 shifts them to 50 and 82.
                return (ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rposition)));
            }
            set
            {
                // Each setter writes at once: assigning rPosition and then xStartAbs makes two
                // separate writes, in that order.
                ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rposition),value);
            }
        }
        [PLCInfo("REAL")]
        public System.Single rVelocity
        {
            get
            {
                // Velocity is read as a Single at Offset + 32. Values pass through unchanged, with
                // no range check or unit conversion in this class.
                return (ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rvelocity)));
            }
            set
            {
                ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rvelocity),value);
            }
        }
        [PLCInfo("REAL")]
        public System.Single rAcceleration
        {
            get
            {
                // Acceleration sits at Offset + 64, read the same way with no clamping.
                return (ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _racceleration)));
            }
            set
            {
                ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _racceleration),value);
            }
        }
        [PLCInfo("REAL")]
        public System.Single rDeceleration
        {
            get
            {
                return (ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rdeceleration)));
            }
            set
            {
                ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rdeceleration),value);
            }
        }
        [PLCInfo("REAL")]
        public System.Single rNewPosition
        {
            get
            {
                // rNewPosition lives at 128, apart from rPosition at 0; these properties read and
                // write the two independently.
                return (ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rnewposition)));
            }
            set
            {
                ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rnewposition),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xEnable
        {
            get
            {
                // With Offset 0, xEnable is at 160 and xDisable at 168. They are separate flags,
                // so both can read true at once.
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xenable)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xenable),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xDisable
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xdisable)));
            }
            set
            {
                // Writing xDisable does not touch xEnable, which sits at a different offset (160
                // against 168).
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xdisable),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xResetErrors
        {
            get
            {
                // xResetErrors sits at 176. Like every flag here, it is a plain boolean read and
                // write, with no edge detection or timing in this class.
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xreseterrors)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xreseterrors),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStartHome
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstarthome)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstarthome),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStartAbs
        {
            get
            {
                // xStartAbs (192) and xStartRel (200) are separate flags; this class does not
                // decide which position value either one uses.
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartabs)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartabs),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStartRel
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartrel)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartrel),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStartVelPos
        {
            get
            {
                // xStartVelPos (208) and xStartVelNeg (216) are independent, and this class lets
                // both be true together.
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartvelpos)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartvelpos),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStartVelNeg
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartvelneg)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartvelneg),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStop
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstop)));
            }
            set
            {
                // xStop at 224 is its own flag, and setting it here does not clear any of the
                // start flags.
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstop),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xSetPos
        {
            get
            {
                // xSetPos at 232 and xWriteEncoder at 240 are further independent flags.
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xsetpos)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xsetpos),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xWriteEncoder
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xwriteencoder)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xwriteencoder),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xReleaseBreak
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xreleasebreak)));
            }
            set
            {
                // xReleaseBreak at 248 is the last flag. Its 8 units end at 256, the end of the
                // 16-word block.
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xreleasebreak),value);
            }
        }
    }
}
