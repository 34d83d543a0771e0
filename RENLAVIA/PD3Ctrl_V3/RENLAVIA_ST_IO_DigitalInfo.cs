using RENLAVIA.Communication;
using System;
using ControllerComm;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RENLAVIA.PD3Ctrl_V3
{
	/// <summary>
	/// Typed view of one digital channel description: a title, a number and an array of 8 state
	/// texts.
	/// </summary>
	public class RENLAVIA_ST_IO_DigitalInfo : RENLAVIA_IData, ITF_RENLAVIA_ST_IO_DigitalInfo
	{
        private int _ioNameLength;

        //Object with the Communication infomation for the Controller communication channel
        private class_ControllerCommunication ControllerComm;

        //Data sequence: title
        private int _title = 0;
        private int _title_length = 50;

        //Data sequence: number
        private int _number = 400;

        //Data sequence: Texts
        private RENLAVIA_ARRAY_OF_STRING _Texts;

        //Base Address of the data sequence
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        //Event delegate for Baseaddress changes
        internal delegateBaseAddressChanged onBaseAddressChanged;

        //Data size of the object in number of bytes
        [Browsable(false)]
        public int Size { get; private set; }

        //The constructor of the class
        public RENLAVIA_ST_IO_DigitalInfo(int ioNameLength)
        {
            // The Texts array is created through the property setter, with 8 strings of the given
            // name length indexed 1 to 8.
            Texts = new RENLAVIA_ARRAY_OF_STRING(ioNameLength, 1, 8);
            _ioNameLength = ioNameLength;
            // Size is nine name-length words plus one, meaning a title, 8 texts and a number; for
            // 49 that is 9 * 25 + 1 = 226.
            Size = 9 * ((_ioNameLength+1)/2) + 1;
            // The number follows the title at the name length plus terminator, in units of 8 per
            // byte; for 49 that is 400.
            _number = 8 * (_ioNameLength + 1);
            _title_length = _ioNameLength + 1;

            //Registration of the event delegate
            onBaseAddressChanged += baseAddressChanged;
        }

        /// <summary>
        /// This overrides the Texts address set by the setter's fixed 26 with one computed from the
        /// name length, (49 + 1) / 2 + 1 = 26 for the default.
        /// </summary>
        private void baseAddressChanged(ST_BaseAddress value)
        {
            mvarBaseAddress = value;
            _Texts.BaseAddress = value.Clone((_ioNameLength+1)/2 + 1);
        }

        //Default constructor of the object
        public RENLAVIA_ST_IO_DigitalInfo()
        {
            // A default instance has no delegate registered, so Texts always sits at the fixed
            // offset 26.
            _Texts = new RENLAVIA_ARRAY_OF_STRING(49,1,8);
            Size = 226;
        }

        //Set the Communcation object
        public void SetComm(class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
            _Texts.SetComm(this.ControllerComm);
        }

        //The Baseaddress of the object
        [Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                if (value == null) { return; }
                if (value.Address < 0) { return; }
                if (value.Offset < 0) { return; }

                mvarBaseAddress = value;
                // The Texts block starts right after the title and the number.
                _Texts.BaseAddress = value.Clone(26);
                onBaseAddressChanged?.Invoke((ST_BaseAddress)value);
            }
        }

        //Data sequnece: Title
        [PLCInfo("STRING", 49)]
        public string Title
        {
            get
            {
                return this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _title, _title_length);
            }
            set
            {
                this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _title, value, _title_length);
            }
        }

        //Data sequnece: Number
        [PLCInfo("INT")]
        public short Number
        {
            get
            {
                return this.ControllerComm.GetValue_Int16((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _number);
            }
            set
            {
                this.ControllerComm.SetValue_Int16((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _number, value);
            }
        }

        //Data sequence: Texts
        public ITF_RENLAVIA_ARRAY_OF_STRING Texts
        {
            get { return _Texts; }
            set { _Texts = (RENLAVIA_ARRAY_OF_STRING)value; }
        }
    }
}
