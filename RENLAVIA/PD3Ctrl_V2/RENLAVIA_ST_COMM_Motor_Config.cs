/*
 * Exposes one motor configuration block in the controller's memory as typed properties: one flag
 * and five REAL values. Each getter and setter goes straight through
 * class_ControllerCommunication, so nothing is cached here and every access is a live read or
 * write. SetComm must supply the link and BaseAddress a valid address before any value property is
 * used. Each field is found at the base UnitID and Address, at the base Offset plus a fixed field
 * offset.
 */
using ControllerComm;
using RENLAVIA.Communication;



namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_COMM_Motor_Config : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_Motor_Config
    {
        /// <summary>
        /// Null until SetComm runs, so reading or writing any value, ReadType or WriteType before
        /// then throws NullReferenceException.
        /// </summary>
        private class_ControllerCommunication ControllerComm = null;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        /// <summary>
        /// Starts as a fresh ST_BaseAddress, so fields resolve against its default values until a
        /// valid address is assigned.
        /// </summary>
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        /// <summary>
        /// Field offsets are added to the base Offset. The REALs step by 32, so the offsets count
        /// bits, and the flag at 0 has the first 32-bit slot to itself.
        /// </summary>
        private const int _xinfinite = 0;
        private const int _rminposition = 32;
        private const int _rmaxposition = 64;
        private const int _rmaxvelocity = 96;
        private const int _rmaxacceleration = 128;
        private const int _rmaxdeceleration = 160;
        public RENLAVIA_ST_COMM_Motor_Config()
        {
            // Size follows from the layout: the last REAL starts at 160 and ends at 160 + 32 = 192
            // bits, which is 12 words of 16 bits.
            Size = 12;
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
                // A null address, or one with a negative Address or Offset, leaves the old address
                // in place and raises no event. The caller gets no error.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // The handler runs only after the new address is stored, so it sees the new value
                // when it reads BaseAddress.
                if(onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }
        [System.ComponentModel.Browsable( false)]
        public int Size{ get; private set; }
        [System.ComponentModel.Browsable(false)]
        public ET_ReadType ReadType
        {
            // Read and write modes are fetched and set through the link under the base address ID.
            // This object stores neither.
            get { return (RENLAVIA.Communication.ET_ReadType)ControllerComm[mvarBaseAddress.ID]; }
            set { ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
        }
        [System.ComponentModel.Browsable(false)]
        public ET_WriteType WriteType
        {
            get { return (RENLAVIA.Communication.ET_WriteType)ControllerComm.get_WriteType(mvarBaseAddress.ID); }
            set { ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
        }
        [PLCInfo("BOOL")]
        public bool xInfinite
        {
            get { return this.ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xinfinite); }
            set { this.ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xinfinite, value); }
        }
        [PLCInfo("REAL")]
        public float rMinPosition
        {
            // Example: with Offset 16, rMinPosition is read at 16 + 32 = 48 and rMaxDeceleration
            // at 16 + 160 = 176, both under the same UnitID and Address.
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rminposition); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rminposition, value); }
        }
        [PLCInfo("REAL")]
        public float rMaxPosition
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxposition); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxposition, value); }
        }
        [PLCInfo("REAL")]
        public float rMaxVelocity
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxvelocity); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxvelocity, value); }
        }
        [PLCInfo("REAL")]
        public float rMaxAcceleration
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxacceleration); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxacceleration, value); }
        }
        [PLCInfo("REAL")]
        public float rMaxDeceleration
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxdeceleration); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxdeceleration, value); }
        }
    }
}
