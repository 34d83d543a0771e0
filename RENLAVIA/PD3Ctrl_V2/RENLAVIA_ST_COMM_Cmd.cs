/// Structure name: RENLAVIA_ST_COMM_Cmd

using ControllerComm;
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{

    /// <summary>
    /// Attribute naming the controller data type of a property, such as "BOOL", "REAL" or "WORD".
    /// The one-argument constructor leaves length at 0.
    /// </summary>
    public class PLCInfo : System.Attribute
    {
        public string type;
        public int length;
        public PLCInfo(string type)
        {
            this.type = type;
            this.length = 0;
        }
        public PLCInfo(string type, int length)
        {
            this.type = type;
            this.length = length;
        }
    }
    
    /// <summary>
    /// Maps one command block in the controller onto properties. Each getter reads and each setter
    /// writes at once through the communication object, at BaseAddress.Offset plus a fixed
    /// per-field offset, so nothing is buffered and every access is a separate call.
    /// </summary>
    public class RENLAVIA_ST_COMM_Cmd : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Cmd
    {
        private class_ControllerCommunication ControllerComm;
        /// <summary>
        /// Called with the new address after a valid BaseAddress assignment; null means there is no
        /// listener.
        /// </summary>
        internal delegateBaseAddressChanged onBaseAddressChanged;
        ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return (mvarBaseAddress); }
            set
            {
                // Null values, and negative Address or Offset values, are dropped silently: the
                // previous address is kept and no event is raised.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }
    	    
        /// <summary>
        /// The array classes use an element's Size to space the next element. Here it is a constant
        /// set by the constructor, not computed from the offsets.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set;}
    	[System.ComponentModel.Browsable(false)] 
        public ET_ReadType ReadType 
        { 
            get 
            { 
                // ReadType and WriteType are stored per ID in the communication object, not here.
                // The casts between the two enum families rely on their numeric values matching.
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
                return ((RENLAVIA.Communication.ET_WriteType)ControllerComm.get_WriteType(mvarBaseAddress.ID));
            } 
            set 
            { 
                ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value);
            } 
        }
	    

        public RENLAVIA_ST_COMM_Cmd()
        {
            // Size 6 fits the field layout below: the last field, a REAL at offset 64 spanning 32
            // units, ends at 96. 96 / 16 = 6 on the 16-units-per-word scale the word array uses.
            Size = 6;
        }

        public void SetComm(class_ControllerCommunication ComObject)
        {
            // Must run before any property below is read or written. Until then ControllerComm is
            // null and every access throws NullReferenceException.
            ControllerComm = ComObject;
        }
        /// <summary>
        /// These offsets are added to BaseAddress.Offset. The BOOL flags sit 8 apart and the REAL
        /// follows at 64, so with Offset 100, xReset is read at 116.
        /// </summary>
        private int _xenable = 0;
        private int _xdisable = 8;
        private int _xreset = 16;
        private int _xstopall = 24;
        private int _xhome = 32;
        private int _xstartcycle = 40;
        private int _xstopcycle = 48;
        private int _xpause = 56;
        private int _rveloveride = 64;
        [PLCInfo("BOOL")]
        public bool xEnable
        {
            get
            {
                // Reads the flag at Offset + 0 on the given unit and address. The other properties
                // differ only in which offset field they add.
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
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xdisable),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xReset
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xreset)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xreset),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStopAll
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstopall)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstopall),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xHome
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xhome)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xhome),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStartCycle
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartcycle)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstartcycle),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xStopCycle
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstopcycle)));
            }
            set
            {
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xstopcycle),value);
            }
        }
        [PLCInfo("BOOL")]
        public bool xPause
        {
            get
            {
                return (ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xpause)));
            }
            set
            {
                // Like every setter here, this makes one write call per assignment, so setting
                // several flags means several separate writes.
                ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _xpause),value);
            }
        }
        [PLCInfo("REAL")]
        public System.Single rVelOveride
        {
            get
            {
                // The REAL is read as a Single at Offset + 64, right after the eight BOOL flags at
                // 0 to 56.
                return (ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rveloveride)));
            }
            set
            {
                ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, (mvarBaseAddress.Offset + _rveloveride),value);
            }
        }
    }
}
