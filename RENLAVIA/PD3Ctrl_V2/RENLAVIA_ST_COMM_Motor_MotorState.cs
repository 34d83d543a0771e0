/*
 * Exposes seven motor status flags as bool properties. Each flag is a single bit, read or written
 * live through class_ControllerCommunication with GetValue_Bit and SetValue_Bit. The positions
 * step by one, 0 to 6, so the bits sit next to each other starting at the base Offset.
 * RENLAVIA_ST_COMM_Motor_Stat creates one of these, hands it its link in SetComm and gives it an
 * address derived from its own in its BaseAddress setter. An instance used on its own still needs
 * SetComm and BaseAddress set before any flag is read.
 */
using ControllerComm;
using RENLAVIA.Communication;



namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_COMM_Motor_MotorState : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor_MotorState
    {
        /// <summary>
        /// Null until SetComm runs; any flag, ReadType or WriteType accessed before then throws
        /// NullReferenceException.
        /// </summary>
        private class_ControllerCommunication ControllerComm = null;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        /// <summary>
        /// Until an address is assigned, the flags resolve against the default values of a fresh
        /// ST_BaseAddress.
        /// </summary>
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        /// <summary>
        /// Bit positions relative to the base Offset. Example: with Offset 3, xEnabled is at 3 + 0
        /// = 3 and xError at 3 + 6 = 9.
        /// </summary>
        private const int _xenabled = 0;
        private const int _xhomed = 1;
        private const int _xmoving = 2;
        private const int _xhoming = 3;
        private const int _xabsmoveready = 4;
        private const int _xrelmoveready = 5;
        private const int _xerror = 6;
        /// <summary>
        /// Size is 0 here. This block is nested inside RENLAVIA_ST_COMM_Motor_Stat, which places
        /// it, and it adds nothing to the Size of its own.
        /// </summary>
        public RENLAVIA_ST_COMM_Motor_MotorState()
        {
            Size = 0;
        }
        public void SetComm(class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }

        [System.ComponentModel.Browsable( false)]
        public ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                // A null address, or one with a negative Address or Offset, is ignored without
                // error; the previous address stays and no event fires.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // Fires only after the new address is stored, so the handler sees the same address
                // as BaseAddress.
                if(onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }
        [System.ComponentModel.Browsable( false)]
        public int Size{ get; private set; }
        [System.ComponentModel.Browsable(false)]
        public ET_ReadType ReadType
        {
            // Both modes go through the link under the base address ID; nothing about them is kept
            // in this object.
            get { return (RENLAVIA.Communication.ET_ReadType)ControllerComm[mvarBaseAddress.ID]; }
            set { ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
        }
        [System.ComponentModel.Browsable(false)]
        public ET_WriteType WriteType
        {
            get { return (RENLAVIA.Communication.ET_WriteType)ControllerComm.get_WriteType(mvarBaseAddress.ID); }
            set { ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
        }
        [PLCInfo("BIT")]
        public bool xEnabled
        {
            // Each flag is located by the base UnitID and Address plus Offset + position. Changing
            // the base address therefore moves all seven flags together.
            get { return this.ControllerComm.GetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xenabled); }
            set { this.ControllerComm.SetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xenabled, value); }
        }
        [PLCInfo("BIT")]
        public bool xHomed
        {
            get { return this.ControllerComm.GetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhomed); }
            set { this.ControllerComm.SetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhomed, value); }
        }
        [PLCInfo("BIT")]
        public bool xMoving
        {
            get { return this.ControllerComm.GetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xmoving); }
            set { this.ControllerComm.SetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xmoving, value); }
        }
        [PLCInfo("BIT")]
        public bool xHoming
        {
            get { return this.ControllerComm.GetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhoming); }
            set { this.ControllerComm.SetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xhoming, value); }
        }
        [PLCInfo("BIT")]
        public bool xAbsmoveReady
        {
            get { return this.ControllerComm.GetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xabsmoveready); }
            set { this.ControllerComm.SetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xabsmoveready, value); }
        }
        [PLCInfo("BIT")]
        public bool xRelMoveReady
        {
            get { return this.ControllerComm.GetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xrelmoveready); }
            set { this.ControllerComm.SetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xrelmoveready, value); }
        }
        [PLCInfo("BIT")]
        public bool xError
        {
            get { return this.ControllerComm.GetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xerror); }
            set { this.ControllerComm.SetValue_Bit((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xerror, value); }
        }
    }
}
