/*
 * Groups the controller's I/O descriptions into four 1-based arrays (digital inputs, digital
 * outputs, analog inputs and analog outputs), laid out one after another in a single block whose
 * Size is their sum. The counts and the name length come from an identification record. SetComm
 * passes one communication object to every element, and setting BaseAddress places each element at
 * a fixed offset. For identification-built instances, the registered handler then places the four
 * arrays back to back using their real sizes. ManualUpdate asks the controller to read the whole
 * block in one call.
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
	public class RENLAVIA_ST_IO_Info : RENLAVIA_IData, ITF_RENLAVIA_ST_IO_Info
    {
        private RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification;

        //Object with the Communication infomation for the Controller communication channel
        private class_ControllerCommunication ControllerComm;

        //Data sequence: DigitalInputs
        private RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo _DigitalInputs;

        //Data sequence: DigitalOutputs
        private RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo _DigitalOutputs;

        //Data sequence: AnalogInputs
        private RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo _AnalogInputs;

        //Data sequence: AnalogOutputs
        private RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo _AnalogOutputs;

        //Base Address of the data sequence
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        //Event delegate for Baseaddress changes
        internal delegateBaseAddressChanged onBaseAddressChanged;

        //Data size of the object in number of bytes
        [Browsable(false)]
        public int Size { get; private set; }

        //The constructor of the class
        public RENLAVIA_ST_IO_Info(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification identification)
        {
            Identification = identification;
            // With a null identification the constructor stops here: the four arrays stay null,
            // Size stays 0 and no handler is registered, so SetComm and the BaseAddress setter
            // fail on the null arrays.
            if (Identification == null) { return; }

            // Each array runs from 1 to the reported count and also receives uiIONameLength.
            _DigitalInputs = new RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(1, (int)Identification.uiMaxNrOfDigitalInputs, (int)Identification.uiIONameLength);
            _DigitalOutputs = new RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(1, (int)Identification.uiMaxNrOfDigitalOutputs, (int)Identification.uiIONameLength);
            _AnalogInputs = new RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(1, (int)Identification.uiMaxNrOfAnalogInputs, (int)Identification.uiIONameLength);
            _AnalogOutputs = new RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(1, (int)Identification.uiMaxNrOfAnalogOutputs, (int)Identification.uiIONameLength);

            // This sum is both the length that ManualUpdate reads and the total span that the
            // change handler lays out.
            Size = _DigitalInputs.Size + _DigitalOutputs.Size + _AnalogInputs.Size + _AnalogOutputs.Size;

            //Registration of the event delegate
            onBaseAddressChanged += baseAddressChanged;
        }
        /// <summary>
        /// Returns false without reading when no communication object is set or the link is down.
        /// Otherwise it returns the result of one Readvalues call for Size starting at the base
        /// UnitID and Address; Offset is not passed.
        /// </summary>
        public bool ManualUpdate()
        {
            if (ControllerComm == null) { return false; }
            if (!ControllerComm.Connected()) { return false; }

            bool success = ControllerComm.Readvalues((int)mvarBaseAddress.UnitID,mvarBaseAddress.Address, Size);
            return success;
        }

        private void baseAddressChanged(ST_BaseAddress value)
        {
            mvarBaseAddress = value;
            // The arrays are chained in order: each one starts at the previous array's new base
            // shifted by that array's Size, so DigitalInputs must be placed first.
            _DigitalInputs.BaseAddress = value.Clone(0);
            _DigitalOutputs.BaseAddress = _DigitalInputs.BaseAddress.Clone(_DigitalInputs.Size);
            _AnalogInputs.BaseAddress = _DigitalOutputs.BaseAddress.Clone(_DigitalOutputs.Size);
            _AnalogOutputs.BaseAddress = _AnalogInputs.BaseAddress.Clone(_AnalogInputs.Size);
        }

        //Default constructor of the object
        public RENLAVIA_ST_IO_Info()
        {
            // Without identification the counts are fixed at 20, 20, 8 and 8, and no handler is
            // registered.
            _DigitalInputs = new RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(1, 20);
            _DigitalOutputs = new RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(1, 20);
            _AnalogInputs = new RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(1, 8);
            _AnalogOutputs = new RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(1, 8);
            // 9520 = 20 × 226 + 20 × 226 + 8 × 30 + 8 × 30, using the default digital and analog
            // record sizes.
            Size = 9520;
        }

        //Set the Communcation object
        public void SetComm(class_ControllerCommunication ComObject)
        {
            // Must run before any element is read, since the element accessors call the
            // communication object directly; until then ManualUpdate also returns false.
            this.ControllerComm = ComObject;
            for (int Index1 = ((RENLAVIA_IArray)_DigitalInputs).Min[0]; Index1 <= ((RENLAVIA_IArray)_DigitalInputs).Max[0]; Index1++)
            {
                ((RENLAVIA_ST_IO_DigitalInfo)_DigitalInputs[Index1]).SetComm(this.ControllerComm);
            }
            for (int Index1 = ((RENLAVIA_IArray)_DigitalOutputs).Min[0]; Index1 <= ((RENLAVIA_IArray)_DigitalOutputs).Max[0]; Index1++)
            {
                ((RENLAVIA_ST_IO_DigitalInfo)_DigitalOutputs[Index1]).SetComm(this.ControllerComm);
            }
            for (int Index1 = ((RENLAVIA_IArray)_AnalogInputs).Min[0]; Index1 <= ((RENLAVIA_IArray)_AnalogInputs).Max[0]; Index1++)
            {
                ((RENLAVIA_ST_IO_AnalogInfo)_AnalogInputs[Index1]).SetComm(this.ControllerComm);
            }
            for (int Index1 = ((RENLAVIA_IArray)_AnalogOutputs).Min[0]; Index1 <= ((RENLAVIA_IArray)_AnalogOutputs).Max[0]; Index1++)
            {
                ((RENLAVIA_ST_IO_AnalogInfo)_AnalogOutputs[Index1]).SetComm(this.ControllerComm);
            }
        }

        //The Baseaddress of the object
        [Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                // A null base, or a negative Address or Offset, is ignored, keeping the old base
                // and placements.
                if (value == null) { return; }
                if (value.Address < 0) { return; }
                if (value.Offset < 0) { return; }

                mvarBaseAddress = value;
                for (int Index1 = ((RENLAVIA_IArray)_DigitalInputs).Min[0]; Index1 <= ((RENLAVIA_IArray)_DigitalInputs).Max[0]; Index1++)
                {
                    // Digital records are spaced by 226, the DigitalInfo size for a name length of
                    // 49: 9 × 25 + 1.
                    int i1 = Index1 - DigitalInputs.Min[0];
                    ((RENLAVIA_ST_IO_DigitalInfo)_DigitalInputs[Index1]).BaseAddress = value.Clone(i1 * 226);
                }
                for (int Index1 = ((RENLAVIA_IArray)_DigitalOutputs).Min[0]; Index1 <= ((RENLAVIA_IArray)_DigitalOutputs).Max[0]; Index1++)
                {
                    // 4520 = 20 × 226, the end of twenty digital input records; output 3 (i1 = 2)
                    // lands at 4520 + 452 = 4972.
                    int i1 = Index1 - DigitalOutputs.Min[0];
                    ((RENLAVIA_ST_IO_DigitalInfo)_DigitalOutputs[Index1]).BaseAddress = value.Clone(4520 + (i1 * 226));
                }
                for (int Index1 = ((RENLAVIA_IArray)_AnalogInputs).Min[0]; Index1 <= ((RENLAVIA_IArray)_AnalogInputs).Max[0]; Index1++)
                {
                    // 9040 = 2 × 4520, and analog records are spaced by 30.
                    int i1 = Index1 - AnalogInputs.Min[0];
                    ((RENLAVIA_ST_IO_AnalogInfo)_AnalogInputs[Index1]).BaseAddress = value.Clone(9040 + (i1 * 30));
                }
                for (int Index1 = ((RENLAVIA_IArray)_AnalogOutputs).Min[0]; Index1 <= ((RENLAVIA_IArray)_AnalogOutputs).Max[0]; Index1++)
                {
                    // 9280 = 9040 + 8 × 30.
                    int i1 = Index1 - AnalogOutputs.Min[0];
                    ((RENLAVIA_ST_IO_AnalogInfo)_AnalogOutputs[Index1]).BaseAddress = value.Clone(9280 + (i1 * 30));
                }
                // Invoked after the fixed placement; for identification-built instances,
                // baseAddressChanged then sets the four arrays' bases from their actual sizes.
                onBaseAddressChanged?.Invoke((ST_BaseAddress)value);
            }
        }

        //Data sequence: DigitalInputs
        public ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo DigitalInputs
        {
            get { return _DigitalInputs; }
            // Only the concrete array class is accepted; any other implementation of the interface
            // throws InvalidCastException.
            set { _DigitalInputs = (RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo)value; }
        }

        //Data sequence: DigitalOutputs
        public ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo DigitalOutputs
        {
            get { return _DigitalOutputs; }
            set { _DigitalOutputs = (RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo)value; }
        }

        //Data sequence: AnalogInputs
        public ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo AnalogInputs
        {
            get { return _AnalogInputs; }
            set { _AnalogInputs = (RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo)value; }
        }

        //Data sequence: AnalogOutputs
        public ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo AnalogOutputs
        {
            get { return _AnalogOutputs; }
            set { _AnalogOutputs = (RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo)value; }
        }
    }
}
