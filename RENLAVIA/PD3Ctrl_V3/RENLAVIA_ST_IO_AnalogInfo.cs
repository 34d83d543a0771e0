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
	/// Typed view of one analog channel description: its title, analog type and scaling factor.
	/// </summary>
	public class RENLAVIA_ST_IO_AnalogInfo : ITF_RENLAVIA_ST_IO_AnalogInfo, RENLAVIA_IData
	{
        /// <summary>
        /// This is the I/O name length from the identification, and it sets both Size and where the
        /// later fields sit.
        /// </summary>
        private int _ioNameLength;

        //Object with the Communication infomation for the Controller communication channel
        private class_ControllerCommunication ControllerComm;

        //Data sequence: title
        private int _title = 0;
        private int _title_length = 50;

        //Data sequence: analogtype
        private int _analogtype = 400;

        //Data sequence: factor
        private int _factor = 416;

        //Base Address of the data sequence
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        //Event delegate for Baseaddress changes
        internal delegateBaseAddressChanged onBaseAddressChanged;

        //Data size of the object in number of bytes
        [Browsable(false)]
        public int Size { get; private set; }

        //The constructor of the class
        public RENLAVIA_ST_IO_AnalogInfo(int ioNameLength)
        {
            _ioNameLength = ioNameLength;
            _title_length = _ioNameLength + 1;
            // Half the name length plus its terminator, rounded up, plus one, is then padded to
            // even and has 4 added; for 49 that is 25 + 1 = 26, becomes 26, then 30, matching the
            // default Size.
            Size = (_ioNameLength + 2) / 2 + 1;
            if (Size % 2 == 1) Size++;
            Size += 4;
            // The analog type follows the title's name length plus its terminator, given in units
            // of 8 per byte; for 49 that is 400.
            _analogtype = (8 * (_ioNameLength + 1));
            // The factor sits 64 units before the end of the record; for a Size of 30 that is 480
            // - 64 = 416.
            _factor = Size * 16 - 64;
        }

        //Default constructor of the object
        public RENLAVIA_ST_IO_AnalogInfo()
        {
            // A default instance keeps the field offsets of a 49 character name: 400 for the
            // analog type and 416 for the factor.
            Size = 30;
        }

        //Set the Communcation object
        public void SetComm(class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }

        //The Baseaddress of the object
        [Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                // Unlike the composite classes, no child addresses are derived here; the base is
                // stored and the event is raised.
                if (value == null) { return; }
                if (value.Address < 0) { return; }
                if (value.Offset < 0) { return; }

                mvarBaseAddress = value;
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

        //Data sequnece: AnalogType
        [PLCInfo("ET_IO_ANALOGINFO_TYPE")]
        public ET_IO_AnalogInfo_Type AnalogType
        {
            get
            {
                return ET_IO_AnalogInfo_Type_ext.GetValue_ET_IO_AnalogInfo_Type(this.ControllerComm, mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _analogtype);
            }
            set
            {
                ET_IO_AnalogInfo_Type_ext.SetValue_ET_IO_AnalogInfo_Type(this.ControllerComm, mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _analogtype, value);
            }
        }

        //Data sequnece: Factor
        [PLCInfo("LREAL")]
        public double Factor
        {
            get
            {
                return this.ControllerComm.GetValue_Double((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _factor);
            }
            set
            {
                this.ControllerComm.SetValue_Double((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _factor, value);
            }
        }
    }
}
