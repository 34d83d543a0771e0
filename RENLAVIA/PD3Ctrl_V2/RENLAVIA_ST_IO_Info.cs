/*
 * Models the controller's I/O information block as four arrays of digital and analog input and
 * output entries, laid out one after another in controller memory. When built from an
 * identification record, the arrays are sized from its counts and name length, and each group
 * reserves room for 50 entries. When built without one, each group holds entries 1 to 50, and Size
 * uses fixed entry sizes of 226 and 30. Setting BaseAddress places every entry at a fixed offset
 * and then raises onBaseAddressChanged. In the identification-built case, that handler recomputes
 * the offsets from the real entry sizes. SetComm hands the communication object to every entry.
 * ManualUpdate reads each group from the controller in one request.
 */
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ST_IO_Info : RENLAVIA_IData, ITF_RENLAVIA_ST_IO_Info
    {
        /// <summary>
        /// Null when the parameterless constructor is used. baseAddressChanged reads its counts,
        /// and it is only subscribed when this is set.
        /// </summary>
        private RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification;
        private ControllerComm.class_ControllerCommunication ControllerComm;
        #region "Variables"

        internal delegateBaseAddressChanged onBaseAddressChanged;
        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
        private RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo _DigitalInputs;
        private RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo _DigitalOutputs;
        private RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo _AnalogInputs;
        private RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo _AnalogOutputs;
        #endregion
        #region "Overloading"
        public RENLAVIA_ST_IO_Info(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification identification)
        {
            Identification = identification;
            // With no identification, the four arrays stay null, Size stays 0 and no handler is
            // subscribed.
            if (Identification == null)
                return;
            _DigitalInputs = new RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(1, (int)Identification.uiMaxNrOfDigitalInputs, (int)Identification.uiIONameLength);
            _DigitalOutputs = new RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(1, (int)Identification.uiMaxNrOfDigitalOutputs, (int)Identification.uiIONameLength);
            _AnalogInputs = new RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(1, (int)Identification.uiMaxNrOfAnalogInputs, (int)Identification.uiIONameLength);
            _AnalogOutputs = new RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(1, (int)Identification.uiMaxNrOfAnalogOutputs, (int)Identification.uiIONameLength);

            // addWord is the combined size of one entry from each group. Size = 50 * addWord then
            // reserves 50 entries per group, whatever the real counts. Example: entry sizes 10,
            // 10, 4 and 4 give addWord 28 and Size 1400.
            int addWord = 0;
            if (DigitalInputs.Dimensions > 0) addWord += ((RENLAVIA_IData)_DigitalInputs[1]).Size;
            if (DigitalOutputs.Dimensions > 0) addWord += ((RENLAVIA_IData)_DigitalOutputs[1]).Size;
            if (AnalogInputs.Dimensions > 0) addWord += ((RENLAVIA_IData)_AnalogInputs[1]).Size;
            if (AnalogOutputs.Dimensions > 0) addWord += ((RENLAVIA_IData)_AnalogOutputs[1]).Size;

            Size = 50 * addWord;
            // Because of this subscription, every accepted BaseAddress assignment ends by laying
            // the entries out again from the identification data. That overrides the fixed offsets
            // the setter applied just before.
            onBaseAddressChanged += new delegateBaseAddressChanged(baseAddressChanged);
        }

        public bool ManualUpdate()
        {
            // Returns false without reading when no communication object is set or it reports not
            // connected.
            if ((this.ControllerComm == null) || (!this.ControllerComm.Connected()))
                return false;
            bool success = true;
            int iLength;

            // Each group is read as one block of Count entries times the entry size, starting at
            // entry 1's address. Because of &&, once a read fails the later groups are not read
            // and the result is false.
            if (DigitalInputs.Dimensions > 0)
            {
                iLength = DigitalInputs.Count[0] * ((RENLAVIA_IData)DigitalInputs[0]).Size;
                success = success && this.ControllerComm.Readvalues((int)((RENLAVIA_IData)DigitalInputs[1]).BaseAddress.UnitID, ((RENLAVIA_IData)DigitalInputs[1]).BaseAddress.Address, iLength);
            }
            if (DigitalOutputs.Dimensions > 0)
            {
                iLength = DigitalOutputs.Count[0] * ((RENLAVIA_IData)DigitalOutputs[0]).Size;
                success = success && this.ControllerComm.Readvalues((int)((RENLAVIA_IData)DigitalOutputs[1]).BaseAddress.UnitID, ((RENLAVIA_IData)DigitalOutputs[1]).BaseAddress.Address, iLength);
            }
            if (AnalogInputs.Dimensions > 0)
            {
                iLength = AnalogInputs.Count[0] * ((RENLAVIA_IData)AnalogInputs[0]).Size;
                success = success && this.ControllerComm.Readvalues((int)((RENLAVIA_IData)AnalogInputs[1]).BaseAddress.UnitID, ((RENLAVIA_IData)AnalogInputs[1]).BaseAddress.Address, iLength);
            }
            if (AnalogOutputs.Dimensions > 0)
            {
                iLength = AnalogOutputs.Count[0] * ((RENLAVIA_IData)AnalogOutputs[0]).Size;
                success = success && this.ControllerComm.Readvalues((int)((RENLAVIA_IData)AnalogOutputs[1]).BaseAddress.UnitID, ((RENLAVIA_IData)AnalogOutputs[1]).BaseAddress.Address, iLength);
            }
            return success;
        }


        /// <summary>
        /// Within a group, entries are placed one after another. Each later group starts at the
        /// first entry of the previous group plus 50 of that group's entry sizes. Example: digital
        /// input entries of size 10 put digital output 1 at digital input 1's address cloned with
        /// 500.
        /// </summary>
        private void baseAddressChanged(ST_BaseAddress value)
        {
            mvarBaseAddress = value;
            for (int _I = 1; _I <= Identification.uiMaxNrOfDigitalInputs; _I++)
            {
                int _i = _I - DigitalInputs.Min[0];
                ((RENLAVIA_IData)_DigitalInputs[_I]).BaseAddress = value.Clone(_i * ((RENLAVIA_IData)_DigitalInputs[_I]).Size, 0);
            }
            for (int _I = 1; _I <= Identification.uiMaxNrOfDigitalOutputs; _I++)
            {
                int _i = _I - DigitalOutputs.Min[0];
                ((RENLAVIA_IData)_DigitalOutputs[_I]).BaseAddress = ((RENLAVIA_IData)_DigitalInputs[1]).BaseAddress.Clone(50 * ((RENLAVIA_IData)_DigitalInputs[1]).Size +  _i * ((RENLAVIA_IData)_DigitalOutputs[_I]).Size, 0);
            }
            for (int _I = 1; _I <= Identification.uiMaxNrOfAnalogInputs; _I++)
            {
                int _i = _I - AnalogInputs.Min[0];
                ((RENLAVIA_IData)_AnalogInputs[_I]).BaseAddress = ((RENLAVIA_IData)_DigitalOutputs[1]).BaseAddress.Clone(50 * ((RENLAVIA_IData)_DigitalOutputs[1]).Size + _i * ((RENLAVIA_IData)_AnalogInputs[_I]).Size, 0);
            }
            for (int _I = 1; _I <= Identification.uiMaxNrOfAnalogOutputs; _I++)
            {
                int _i = _I - AnalogOutputs.Min[0];
                ((RENLAVIA_IData)_AnalogOutputs[_I]).BaseAddress = ((RENLAVIA_IData)_AnalogInputs[1]).BaseAddress.Clone(50 * ((RENLAVIA_IData)_AnalogInputs[1]).Size + _i * ((RENLAVIA_IData)_AnalogOutputs[_I]).Size, 0);
            }
        }
        

        /// <summary>
        /// Fixed layout with 50 entries per group. Size = 11300 + 11300 + 1500 + 1500 = 25600.
        /// </summary>
        public RENLAVIA_ST_IO_Info()
        {
            _DigitalInputs = new RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(1, 50);
            _DigitalOutputs = new RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(1, 50);
            _AnalogInputs = new RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(1, 50);
            _AnalogOutputs = new RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(1, 50);

            Size = 50 * 226 + 50 * 226 + 50 * 30 + 50 * 30;
        }
        #endregion



        /// <summary>
        /// Each entry is cast to its concrete type to reach its own SetComm. ReadType and WriteType
        /// dereference ControllerComm, so they need this call first. ManualUpdate returns false
        /// until it is made.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
            for (int i = _DigitalInputs.Min[0]; i <= _DigitalInputs.Max[0]; i++)
                ((RENLAVIA_ST_IO_DigitalInfo)_DigitalInputs[i]).SetComm(this.ControllerComm);
            for (int i = _DigitalOutputs.Min[0]; i <= _DigitalOutputs.Max[0]; i++)
                ((RENLAVIA_ST_IO_DigitalInfo)_DigitalOutputs[i]).SetComm(this.ControllerComm);
            for (int i = _AnalogInputs.Min[0]; i <= _AnalogInputs.Max[0]; i++)
                ((RENLAVIA_ST_IO_AnalogInfo)_AnalogInputs[i]).SetComm(this.ControllerComm);
            for (int i = _AnalogOutputs.Min[0]; i <= _AnalogOutputs.Max[0]; i++)
                ((RENLAVIA_ST_IO_AnalogInfo)_AnalogOutputs[i]).SetComm(this.ControllerComm);

        }
        #region "Properties"

        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get
            {
                return mvarBaseAddress;
            }
            set
            {
                // Rejected values (null, or a negative Address or Offset) leave every entry
                // untouched and raise nothing.
                if (value == null)
                    return;
                if (value.Address < 0)
                    return;
                if (value.Offset < 0)
                    return;

                // These offsets match the parameterless layout. Digital entries step by 226 and
                // analog entries by 30. Digital outputs start at 11300 (50 × 226), analog inputs
                // at 22600 (100 × 226) and analog outputs at 24100 (22600 + 50 × 30).
                mvarBaseAddress = value;
                for (int i = _DigitalInputs.Min[0]; i <= _DigitalInputs.Max[0]; i++)
                {
                    int _i = i - DigitalInputs.Min[0];
                    ((RENLAVIA_ST_IO_DigitalInfo)_DigitalInputs[i]).BaseAddress = value.Clone(_i * 226, 0);
                }
                for (int i = _DigitalOutputs.Min[0]; i <= _DigitalOutputs.Max[0]; i++)
                {
                    int _i = i - DigitalOutputs.Min[0];
                    ((RENLAVIA_ST_IO_DigitalInfo)_DigitalOutputs[i]).BaseAddress = value.Clone(11300 + _i * 226, 0);
                }
                for (int i = _AnalogInputs.Min[0]; i <= _AnalogInputs.Max[0]; i++)
                {
                    int _i = i - AnalogInputs.Min[0];
                    ((RENLAVIA_ST_IO_AnalogInfo)_AnalogInputs[i]).BaseAddress = value.Clone(22600 + _i * 30, 0);
                }
                for (int i = _AnalogOutputs.Min[0]; i <= _AnalogOutputs.Max[0]; i++)
                {
                    int _i = i - AnalogOutputs.Min[0];
                    ((RENLAVIA_ST_IO_AnalogInfo)_AnalogOutputs[i]).BaseAddress = value.Clone(24100 + _i * 30, 0);
                }

                //Raise Baseaddress changed
                if (onBaseAddressChanged != null)
                    onBaseAddressChanged(value);
            }
        }



        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }


        [System.ComponentModel.Browsable(false)]
        public ET_ReadType ReadType
        {
            // The communication object keeps read and write modes per ID, looked up here by the
            // current base address's ID.
            get { return (RENLAVIA.Communication.ET_ReadType)ControllerComm[mvarBaseAddress.ID]; }
            set { ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
        }

        [System.ComponentModel.Browsable(false)]
        public ET_WriteType WriteType
        {
            get { return (RENLAVIA.Communication.ET_WriteType)ControllerComm.get_WriteType(mvarBaseAddress.ID); }
            set { ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
        }


        /// <summary>
        /// These setters cast to the concrete array class, so any other implementation of the
        /// interface throws InvalidCastException. A newly assigned array is not given the current
        /// address or communication object.
        /// </summary>
        public ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo DigitalInputs
        {
            get { return _DigitalInputs; }
            set { _DigitalInputs = (RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo)value; }
        }

        public ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo DigitalOutputs
        {
            get { return _DigitalOutputs; }
            set { _DigitalOutputs = (RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo)value; }
        }

        public ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo AnalogInputs
        {
            get { return _AnalogInputs; }
            set { _AnalogInputs = (RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo)value; }

        }

        public ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo AnalogOutputs
        {
            get { return _AnalogOutputs; }
            set { _AnalogOutputs = (RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo)value; }
        }
        #endregion
    }
}
