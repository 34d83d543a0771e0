/// Structure name: RENLAVIA_ST_COMM_Motor

using ControllerComm;
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{

    /// <summary>
    /// Composes the Config, Cmd and Stat sub-blocks into one motor block. It reads nothing itself
    /// and only passes on the communication object and derived base addresses.
    /// </summary>
    public class RENLAVIA_ST_COMM_Motor : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor
    {
        private class_ControllerCommunication ControllerComm;
        private RENLAVIA_ST_COMM_Motor_Config _Config;
        private RENLAVIA_ST_COMM_Motor_Cmd _Cmd;
        private RENLAVIA_ST_COMM_Motor_Stat _Stat;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return (mvarBaseAddress); }
            set
            {
                // An invalid address returns before any sub-block moves, so all three parts keep
                // the old address together.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // Fixed positions: Config at 0, Cmd at 12 and Stat at 28. Cmd's own Size is 16, so
                // 12 + 16 = 28 puts Stat right after it. The second Clone argument is 0 for all
                // three.
                _Config.BaseAddress = value.Clone( 0, 0);
                _Cmd.BaseAddress = value.Clone(12, 0);
                _Stat.BaseAddress = value.Clone(28, 0);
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
	    

        public RENLAVIA_ST_COMM_Motor()
        {
            _Config = new RENLAVIA_ST_COMM_Motor_Config();
            _Cmd = new RENLAVIA_ST_COMM_Motor_Cmd();
            _Stat = new RENLAVIA_ST_COMM_Motor_Stat();
            // 35 covers the whole block; with Stat starting at 28, that leaves 7 units for Stat.
            Size = 35;
        }

        public void SetComm(class_ControllerCommunication ComObject)
        {
            // Must run before any access. It forwards the same object to all three parts.
            ControllerComm = ComObject;
            _Config.SetComm(ControllerComm);
            _Cmd.SetComm(ControllerComm);
            _Stat.SetComm(ControllerComm);
        }
        /// <summary>
        /// These setters cast to the concrete class and throw InvalidCastException for other
        /// implementations. A replaced part gets no address or communication object until
        /// BaseAddress or SetComm is set again.
        /// </summary>
        public ITF_RENLAVIA_ST_COMM_Motor_Config Config { get { return (_Config); } set { _Config = (RENLAVIA_ST_COMM_Motor_Config)value; } }
        public ITF_RENLAVIA_ST_COMM_Motor_Cmd Cmd { get { return (_Cmd); } set { _Cmd = (RENLAVIA_ST_COMM_Motor_Cmd)value; } }
        public ITF_RENLAVIA_ST_COMM_Motor_Stat Stat { get { return (_Stat); } set { _Stat = (RENLAVIA_ST_COMM_Motor_Stat)value; } }
    }
}
