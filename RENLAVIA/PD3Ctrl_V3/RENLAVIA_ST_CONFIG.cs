/*
 * Maps a controller configuration block onto properties: five byte counts, four fixed-length
 * network strings, and two nested arrays holding per-axis Init records and Modes records. Each
 * accessor reads or writes through the communication object at the block's base address plus a
 * fixed offset. SetComm hands the communication object down to every nested record and must run
 * before any property is used, because the accessors call it directly. Setting BaseAddress places
 * every nested record at a fixed offset from the new base. When the block is built from an
 * identification record, the registered change handler then places the records again using the
 * reported axis count.
 */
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
	/// Size and the nested layout depend on which constructor ran: the identification constructor
	/// scales the Init array by the reported axis count, while the default one fixes it at 8 axes.
	/// </summary>
	public class RENLAVIA_ST_CONFIG : RENLAVIA_IData, ITF_RENLAVIA_ST_CONFIG
	{
        /// <summary>
        /// Kept so the change handler can read the axis count again on each base address change; it
        /// stays null under the default constructor, which never registers that handler.
        /// </summary>
        private RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification identification;

        //Object with the Communication infomation for the Controller communication channel
        private class_ControllerCommunication ControllerComm;

        //Data sequence: bynrofaxes
        private int _bynrofaxes = 0;

        //Data sequence: bynrofdigitalinputs
        private int _bynrofdigitalinputs = 8;

        //Data sequence: bynrofdigitaloutputs
        private int _bynrofdigitaloutputs = 16;

        //Data sequence: bynrofanaloginputs
        private int _bynrofanaloginputs = 24;

        //Data sequence: bynrofanalogoutputs
        private int _bynrofanalogoutputs = 32;

        //Data sequence: Init
        private RENLAVIA_ARRAY_OF_ST_CONFIG_Init _Init;

        //Data sequence: ipaddress
        private int _ipaddress = 16704;
        /// <summary>
        /// Character count passed to the string accessors, the declared STRING(19) plus one. The
        /// four string offsets are 160 apart, which is 20 × 8 in the units where a byte field steps
        /// by 8.
        /// </summary>
        private int _ipaddress_length = 20;

        //Data sequence: network
        private int _network = 16864;
        /// <summary>
        /// The first string starts at 16704 = 1044 × 16. 1044 is the default Size of 1084 minus the
        /// 40 that the size formulas count for these strings. These offsets are constants and do
        /// not follow the axis count.
        /// </summary>
        private int _network_length = 20;

        //Data sequence: netmask
        private int _netmask = 17024;
        private int _netmask_length = 20;

        //Data sequence: gateway
        private int _gateway = 17184;
        private int _gateway_length = 20;

        //Data sequence: Modes
        private RENLAVIA_ARRAY_OF_ST_CONFIG_Modes _Modes;

        //Base Address of the data sequence
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        //Event delegate for Baseaddress changes
        internal delegateBaseAddressChanged onBaseAddressChanged;

        //Data size of the object in number of bytes
        [Browsable(false)]
        public int Size { get; private set; }

        //The constructor of the class
        public RENLAVIA_ST_CONFIG(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification)
        {
            // Both arrays are 1-based: Init gets one record per axis reported by identification,
            // and Modes always has 20.
            identification = Identification;
            _Init = new RENLAVIA_ARRAY_OF_ST_CONFIG_Init(1, identification.uiMaxNrOfAxes);
            // The Size below adds 4, the Init records, the 20 Modes records and 40 for the
            // strings. With 8 axes and record sizes of 30 and 40, as the offsets use, that is 4 +
            // 240 + 800 + 40 = 1084, the default Size.
            _Modes = new RENLAVIA_ARRAY_OF_ST_CONFIG_Modes(1, 20);

            //Registration of the event delegate
            onBaseAddressChanged += baseAddressChanged;

            //Calculate the size of the object in bytes
            Size = 4 + identification.uiMaxNrOfAxes * ((RENLAVIA_IData)_Init[0]).Size + 20 * ((RENLAVIA_IData)_Modes[0]).Size + 40;
        }

        /// <summary>
        /// Runs after the BaseAddress setter through onBaseAddressChanged and replaces its
        /// placement: Modes start right after the actual Init records instead of at the fixed 244.
        /// </summary>
        private void baseAddressChanged(ST_BaseAddress value)
        {
            mvarBaseAddress = value;
            // The loops assume Min is 1 and end at uiMaxNrOfAxes, matching how _Init was created.
            // With 6 axes the Init records sit at 4, 34, ..., 154, and the first Modes record sits
            // at 4 + 6 × 30 = 184.
            for (int Index1 = 1; Index1 <= identification.uiMaxNrOfAxes; Index1++)
            {
                int i1 = Index1 - Init.Min[0];
                ((RENLAVIA_IData)_Init[Index1]).BaseAddress = value.Clone(4 + (i1 * 30));
            }
            for (int Index1 = 1; Index1 <= 20; Index1++)
            {
                int i1 = Index1 - Modes.Min[0];
                ((RENLAVIA_IData)_Modes[Index1]).BaseAddress = value.Clone(4 + identification.uiMaxNrOfAxes * 30 + (i1 * 40));
            }
        }

        //Default constructor of the object
        public RENLAVIA_ST_CONFIG()
        {
            // Without identification the layout is fixed at 8 axes and 20 modes, and no change
            // handler is registered, so the setter's fixed offsets stay final.
            _Init = new RENLAVIA_ARRAY_OF_ST_CONFIG_Init(1, 8);
            _Modes = new RENLAVIA_ARRAY_OF_ST_CONFIG_Modes(1, 20);
            // 1084 = 4 + 8 × 30 + 20 × 40 + 40, the same total that the identification constructor
            // gives for 8 axes.
            Size = 1084;
        }

        //Set the Communcation object
        public void SetComm(class_ControllerCommunication ComObject)
        {
            // Must be called before any property access: every accessor calls ControllerComm
            // directly, so a null field throws a NullReferenceException.
            this.ControllerComm = ComObject;
            for (int Index1 = ((RENLAVIA_IArray)_Init).Min[0]; Index1 <= ((RENLAVIA_IArray)_Init).Max[0]; Index1++)
            {
                ((RENLAVIA_ST_CONFIG_Init)_Init[Index1]).SetComm(this.ControllerComm);
            }
            for (int Index1 = ((RENLAVIA_IArray)_Modes).Min[0]; Index1 <= ((RENLAVIA_IArray)_Modes).Max[0]; Index1++)
            {
                ((RENLAVIA_ST_CONFIG_Modes)_Modes[Index1]).SetComm(this.ControllerComm);
            }
        }

        //The Baseaddress of the object
        [Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                // A null base, or a negative Address or Offset, is ignored silently, leaving the
                // previous base and all nested placements unchanged.
                if (value == null) { return; }
                if (value.Address < 0) { return; }
                if (value.Offset < 0) { return; }

                mvarBaseAddress = value;
                // Init record i1 (zero-based) goes to 4 + i1 × 30; for index 3, i1 = 2 gives
                // Clone(64).
                for (int Index1 = ((RENLAVIA_IArray)_Init).Min[0]; Index1 <= ((RENLAVIA_IArray)_Init).Max[0]; Index1++)
                {
                    int i1 = Index1 - Init.Min[0];
                    ((RENLAVIA_ST_CONFIG_Init)_Init[Index1]).BaseAddress = value.Clone(4 + (i1 * 30));
                }
                for (int Index1 = ((RENLAVIA_IArray)_Modes).Min[0]; Index1 <= ((RENLAVIA_IArray)_Modes).Max[0]; Index1++)
                {
                    // The fixed 244 equals 4 + 8 × 30, the end of eight Init records. With another
                    // axis count, the handler invoked below moves the Modes records again.
                    int i1 = Index1 - Modes.Min[0];
                    ((RENLAVIA_ST_CONFIG_Modes)_Modes[Index1]).BaseAddress = value.Clone(244 + (i1 * 40));
                }
                // Fires last, so baseAddressChanged sees the new base after the fixed placement,
                // and its own placement is the one that remains.
                onBaseAddressChanged?.Invoke((ST_BaseAddress)value);
            }
        }

        //Data sequnece: byNrOfAxes
        [PLCInfo("BYTE")]
        public byte byNrOfAxes
        {
            get
            {
                // Every get or set goes to the controller through ControllerComm at the base
                // Offset plus this field's fixed offset; nothing is cached here.
                return this.ControllerComm.GetValue_Byte((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofaxes);
            }
            set
            {
                this.ControllerComm.SetValue_Byte((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofaxes, value);
            }
        }

        //Data sequnece: byNrOfDigitalInputs
        [PLCInfo("BYTE")]
        public byte byNrOfDigitalInputs
        {
            get
            {
                return this.ControllerComm.GetValue_Byte((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofdigitalinputs);
            }
            set
            {
                this.ControllerComm.SetValue_Byte((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofdigitalinputs, value);
            }
        }

        //Data sequnece: byNrOfDigitalOutputs
        [PLCInfo("BYTE")]
        public byte byNrOfDigitalOutputs
        {
            get
            {
                return this.ControllerComm.GetValue_Byte((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofdigitaloutputs);
            }
            set
            {
                this.ControllerComm.SetValue_Byte((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofdigitaloutputs, value);
            }
        }

        //Data sequnece: byNrOfAnalogInputs
        [PLCInfo("BYTE")]
        public byte byNrOfAnalogInputs
        {
            get
            {
                return this.ControllerComm.GetValue_Byte((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofanaloginputs);
            }
            set
            {
                this.ControllerComm.SetValue_Byte((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofanaloginputs, value);
            }
        }

        //Data sequnece: byNrOfAnalogOutputs
        [PLCInfo("BYTE")]
        public byte byNrOfAnalogOutputs
        {
            get
            {
                return this.ControllerComm.GetValue_Byte((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofanalogoutputs);
            }
            set
            {
                this.ControllerComm.SetValue_Byte((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _bynrofanalogoutputs, value);
            }
        }

        //Data sequence: Init
        public ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Init Init
        {
            get { return _Init; }
            // The cast accepts only the concrete array class, so another implementation of the
            // interface throws InvalidCastException. A replacement array gets no communication
            // object or base address until SetComm and BaseAddress are called again.
            set { _Init = (RENLAVIA_ARRAY_OF_ST_CONFIG_Init)value; }
        }

        //Data sequence: ipaddress
        [PLCInfo("STRING", 19)]
        public string IPAddress
        {
            get
            {
                return this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _ipaddress, _ipaddress_length);
            }
            set
            {
                this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _ipaddress, value, _ipaddress_length);
            }
        }

        //Data sequence: network
        [PLCInfo("STRING", 19)]
        public string NetWork
        {
            get
            {
                return this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _network, _network_length);
            }
            set
            {
                this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _network, value, _network_length);
            }
        }

        //Data sequence: netmask
        [PLCInfo("STRING", 19)]
        public string NetMask
        {
            get
            {
                return this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _netmask, _netmask_length);
            }
            set
            {
                this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _netmask, value, _netmask_length);
            }
        }

        //Data sequence: gateway
        [PLCInfo("STRING", 19)]
        public string GateWay
        {
            get
            {
                return this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, mvarBaseAddress.Offset + _gateway, _gateway_length);
            }
            set
            {
                this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _gateway, value, _gateway_length);
            }
        }

        //Data sequence: Modes
        public ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Modes Modes
        {
            get { return _Modes; }
            // The same cast rule applies here: only the concrete Modes array class is accepted.
            set { _Modes = (RENLAVIA_ARRAY_OF_ST_CONFIG_Modes)value; }
        }
    }
}
