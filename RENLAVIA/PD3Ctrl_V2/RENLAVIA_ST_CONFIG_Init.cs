/*
 * Exposes an initialisation block: a name string followed by ten REAL values, each read or written
 * live through class_ControllerCommunication. Every field is found at the base UnitID and Address,
 * at the base Offset plus a fixed field offset. SetComm and a valid BaseAddress are needed before
 * any field is touched. The setters add no checks of their own, so, for example, an rMin larger
 * than rMax is written as given.
 */
using ControllerComm;
using RENLAVIA.Communication;
using System;



namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_CONFIG_Init : RENLAVIA_IData, ITF_RENLAVIA_ST_CONFIG_Init
    {
        /// <summary>
        /// Null until SetComm runs; any field, ReadType or WriteType accessed before then throws
        /// NullReferenceException.
        /// </summary>
        private class_ControllerCommunication ControllerComm = null;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        /// <summary>
        /// Until a valid address is assigned, fields resolve against the default values of a fresh
        /// ST_BaseAddress.
        /// </summary>
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        /// <summary>
        /// The offsets count bits. The name takes 20 bytes, which is 160 bits, so rMin starts at
        /// 160. The ten REALs then step by 32, up to 448 for rManuDec.
        /// </summary>
        private const int _name = 0;
        /// <summary>
        /// Passed as the length to both GetValue_String and SetValue_String. The attribute on Name
        /// declares 19, one fewer than the 20 reserved here.
        /// </summary>
        private const int _name_length = 20;
        private const int _rmin = 160;
        private const int _rmax = 192;
        private const int _rzero = 224;
        private const int _rmaxvel = 256;
        private const int _rmaxacc = 288;
        private const int _rmaxdec = 320;
        private const int _rjerk = 352;
        private const int _rmanuvel = 384;
        private const int _rmanuacc = 416;
        private const int _rmanudec = 448;
        public RENLAVIA_ST_CONFIG_Init()
        {
            // Size follows from the layout: rManuDec starts at 448 and ends at 448 + 32 = 480
            // bits, which is 30 words of 16 bits. Adding a field means raising this value too.
            Size = 30;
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
                // error; the previous address remains and no event fires.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // The event fires only after the new address is stored, so the handler reads the
                // updated BaseAddress.
                if(onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }
        [System.ComponentModel.Browsable( false)]
        public int Size{ get; private set; }
        [System.ComponentModel.Browsable(false)]
        public ET_ReadType ReadType
        {
            // Both modes are read and written through the link under the base address ID; this
            // object keeps no copy.
            get { return (RENLAVIA.Communication.ET_ReadType)ControllerComm[mvarBaseAddress.ID]; }
            set { ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
        }
        [System.ComponentModel.Browsable(false)]
        public ET_WriteType WriteType
        {
            get { return (RENLAVIA.Communication.ET_WriteType)ControllerComm.get_WriteType(mvarBaseAddress.ID); }
            set { ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
        }
        [PLCInfo("STRING", 19)]
        public string Name
        {
            // Name always starts at the base Offset itself, because its field offset is 0.
            get { return Convert.ToString(this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _name, _name_length)); }
            set { this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _name, value, _name_length); }
        }
        [PLCInfo("REAL")]
        public float rMin
        {
            // Example: with base Offset 32, rMin is at 32 + 160 = 192 and rManuDec at 32 + 448 =
            // 480, both under the same UnitID and Address.
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmin); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmin, value); }
        }
        [PLCInfo("REAL")]
        public float rMax
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmax); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmax, value); }
        }
        [PLCInfo("REAL")]
        public float rZero
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rzero); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rzero, value); }
        }
        [PLCInfo("REAL")]
        public float rMaxVel
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxvel); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxvel, value); }
        }
        [PLCInfo("REAL")]
        public float rMaxAcc
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxacc); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxacc, value); }
        }
        [PLCInfo("REAL")]
        public float rMaxDec
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxdec); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxdec, value); }
        }
        [PLCInfo("REAL")]
        public float rJerk
        {
            // Like every REAL here, rJerk has its own 32-bit slot, at 352, between rMaxDec at 320
            // and rManuVel at 384.
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rjerk); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rjerk, value); }
        }
        [PLCInfo("REAL")]
        public float rManuVel
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanuvel); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanuvel, value); }
        }
        [PLCInfo("REAL")]
        public float rManuAcc
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanuacc); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanuacc, value); }
        }
        [PLCInfo("REAL")]
        public float rManuDec
        {
            get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanudec); }
            set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanudec, value); }
        }
    }
}
