/*
 * Exposes a motor's live status block: three REAL readings, an INT state code, and the nested
 * RENLAVIA_ST_COMM_Motor_MotorState bit block. This class owns the child. The constructor creates
 * it, SetComm gives it the same link, and the BaseAddress setter re-places it each time a valid
 * address is accepted. Reads and writes go straight through class_ControllerCommunication with no
 * caching, and the link and address must both be set before any field is used.
 */
using ControllerComm;
using RENLAVIA.Communication;
using System;



namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_COMM_Motor_Stat : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor_Stat
    {
        private class_ControllerCommunication ControllerComm = null;
        /// <summary>
        /// Created in the constructor, so it is null only if stMotorState is later assigned null.
        /// </summary>
        private RENLAVIA_ST_COMM_Motor_MotorState _stMotorState;

        internal delegateBaseAddressChanged onBaseAddressChanged;
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        /// <summary>
        /// The offsets count bits: three REALs of 32 bits, then the INT at 96, which takes 16. The
        /// block ends at 112 bits, which is 7 words of 16 bits and matches the Size set below.
        /// </summary>
        private const int _ractualposition = 0;
        private const int _ractualvelocity = 32;
        private const int _ractualcurrent = 64;
        private const int _istate = 96;
        public RENLAVIA_ST_COMM_Motor_Stat()
        {
            _stMotorState = new RENLAVIA_ST_COMM_Motor_MotorState();
            Size = 7;
        }
        public void SetComm(class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
            // Forwarding the link here means callers only call SetComm on this object. The child
            // has no link until this runs.
            _stMotorState.SetComm(this.ControllerComm);
        }

        [System.ComponentModel.Browsable( false)]
        public ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // The child is re-addressed before the event fires, so handlers see both parent
                // and child updated. A rejected address leaves the child untouched. The 7 passed
                // to Clone is the same as this block's Size, and the child's own Size of 0 adds
                // nothing beyond it.
                this._stMotorState.BaseAddress = value.Clone(7, 0);
                if(onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }
        [System.ComponentModel.Browsable( false)]
        public int Size{ get; private set; }
        [System.ComponentModel.Browsable(false)]
        public ET_ReadType ReadType
        {
            get { return (RENLAVIA.Communication.ET_ReadType)ControllerComm[mvarBaseAddress.ID]; }
            set { ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
        }
        [System.ComponentModel.Browsable(false)]
        public ET_WriteType WriteType
        {
            get { return (RENLAVIA.Communication.ET_WriteType)ControllerComm.get_WriteType(mvarBaseAddress.ID); }
            set { ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
        }
        [PLCInfo("REAL")]
        public float rActualPosition
        {
            // Example: with Offset 16, rActualPosition is at 16 and iState at 16 + 96 = 112.
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualposition); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualposition, value); }
        }
        [PLCInfo("REAL")]
        public float rActualVelocity
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualvelocity); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualvelocity, value); }
        }
        [PLCInfo("REAL")]
        public float rActualCurrent
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualcurrent); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _ractualcurrent, value); }
        }
        [PLCInfo("INT")]
        public Int16 iState
        {
            // INT maps to Int16, so only values from -32768 to 32767 can be written.
            get { return this.ControllerComm.GetValue_Int16((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _istate); }
            set { this.ControllerComm.SetValue_Int16((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _istate, value); }
        }
        /// <summary>
        /// The setter casts, so assigning any other ITF_RENLAVIA_ST_COMM_Motor_MotorState
        /// implementation throws InvalidCastException. A replaced instance does not get the link or
        /// the address until SetComm or BaseAddress is set again.
        /// </summary>
        public ITF_RENLAVIA_ST_COMM_Motor_MotorState stMotorState { get { return _stMotorState; } set { _stMotorState = (RENLAVIA_ST_COMM_Motor_MotorState)value; } }
    }
}
