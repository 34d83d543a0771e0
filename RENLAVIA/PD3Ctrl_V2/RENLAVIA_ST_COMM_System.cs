/*
 * Exposes a controller system block: four BOOL flags, two WORD values and a 30-byte string, each
 * read or written live through class_ControllerCommunication. The offsets are added to the base
 * Offset and counted in bits, so the BOOLs sit 8 apart (one byte each) and the WORDs 16 apart.
 * SetComm must supply the link and BaseAddress a valid address before any field is used. Nothing
 * is cached, so each read reflects the controller at that moment.
 */
using ControllerComm;
using RENLAVIA.Communication;
using System;



namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_COMM_System : RENLAVIA_IData, ITF_RENLAVIA_ST_COMM_System
    {
        /// <summary>
        /// Null until SetComm runs; any field, ReadType or WriteType accessed before then throws
        /// NullReferenceException.
        /// </summary>
        private class_ControllerCommunication ControllerComm = null;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        /// <summary>
        /// Layout in bits: flags at 0, 8, 16 and 24; WORDs at 32 and 48; the string at 64 taking 30
        /// bytes, which is 240 bits. The block ends at 64 + 240 = 304 bits, which is 19 words of 16
        /// and matches Size.
        /// </summary>
        private const int _xvirtualmode = 0;
        private const int _xsoftwarelicense = 8;
        private const int _xrestartcontroller = 16;
        private const int _xupdateioinfo = 24;
        private const int _wlicensecommand = 32;
        private const int _wnumberoflicensepoints = 48;
        private const int _sauthorisationstring = 64;
        /// <summary>
        /// Passed as the length to both GetValue_String and SetValue_String. The attribute on the
        /// property declares 29, one fewer than the 30 reserved here.
        /// </summary>
        private const int _sauthorisationstring_length = 30;
        public RENLAVIA_ST_COMM_System()
        {
            Size = 19;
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
                // A null address, or one with a negative Address or Offset, is dropped silently;
                // the old address stays and no event is raised.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // The handler is invoked only after the new address is stored.
                if(onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }
        [System.ComponentModel.Browsable( false)]
        public int Size{ get; private set; }
        [System.ComponentModel.Browsable(false)]
        public ET_ReadType ReadType
        {
            // Modes are read and written through the link under the base address ID, not held in
            // this object.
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
        public bool xVirtualMode
        {
            // Example: with Offset 8, xVirtualMode is at 8, xUpdateIOinfo at 8 + 24 = 32 and
            // wLicenseCommand at 8 + 32 = 40.
            get { return this.ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xvirtualmode); }
            set { this.ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xvirtualmode, value); }
        }
        [PLCInfo("BOOL")]
        public bool xSoftwareLicense
        {
            get { return this.ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xsoftwarelicense); }
            set { this.ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xsoftwarelicense, value); }
        }
        [PLCInfo("BOOL")]
        public bool xRestartController
        {
            get { return this.ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xrestartcontroller); }
            set { this.ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xrestartcontroller, value); }
        }
        [PLCInfo("BOOL")]
        public bool xUpdateIOinfo
        {
            get { return this.ControllerComm.GetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xupdateioinfo); }
            set { this.ControllerComm.SetValue_Boolean((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _xupdateioinfo, value); }
        }
        [PLCInfo("WORD")]
        public UInt16 wLicenseCommand
        {
            // WORD maps to UInt16, so values run from 0 to 65535.
            get { return this.ControllerComm.GetValue_UInt16((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _wlicensecommand); }
            set { this.ControllerComm.SetValue_UInt16((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _wlicensecommand, value); }
        }
        [PLCInfo("WORD")]
        public UInt16 wNumberOfLicensePoints
        {
            get { return this.ControllerComm.GetValue_UInt16((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _wnumberoflicensepoints); }
            set { this.ControllerComm.SetValue_UInt16((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _wnumberoflicensepoints, value); }
        }
        [PLCInfo("STRING", 29)]
        public string sAuthorisationString
        {
            get { return Convert.ToString(this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _sauthorisationstring, _sauthorisationstring_length)); }
            // The same length of 30 is passed on write as on read, so both directions use one
            // field width at the same position.
            set { this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, (int)mvarBaseAddress.Address, mvarBaseAddress.Offset + _sauthorisationstring, value, _sauthorisationstring_length); }
        }
    }
}
