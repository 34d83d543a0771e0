/*
 * Defines one-dimensional, bound-indexed wrappers for controller arrays of bytes, strings, 32-bit
 * unsigned integers and single-precision floats. The byte dummy keeps its values in a local array.
 * The other four read and write each element through the communication object, at
 * BaseAddress.Offset plus a fixed step per index. Every constructor computes an inclusive Count
 * and a Size from it, and every indexer clamps out-of-range indices to the nearest bound. In these
 * classes BaseAddress is a plain public field with no checks or propagation, and SetComm only
 * stores the object. For the controller-backed arrays, both must be assigned before any element is
 * accessed.
 */
using System;
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    /// <summary>
    /// Values live only in the local _value array, so the indexer never contacts the controller.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_BYTE_Dummy : RENLAVIA_IArray, ITF_RENLAVIA_ARRAY_OF_BYTE
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;

        #region "_ArrayImplementation"

        internal delegateBaseAddressChanged onBaseAddressChanged;
        private byte[] _value;

        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress;

        internal RENLAVIA_ARRAY_OF_BYTE_Dummy(int min1, int max1)
        {
            Dimensions = 1;

            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;

            Count = new int[Dimensions];
            // Size starts at 1 and is multiplied by each Count, so it ends up equal to the element
            // count. That count is also the local array's length.
            Size = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                Size *= Count[i];
            }

            _value = new byte[Size];
        }

        #endregion

        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }


        #region "_ArrayImplementation_"

        [System.ComponentModel.Browsable(false)]
        public int[] Min { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Max { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Count { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Dimensions { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }

        [PLCInfo("BYTE")]
        public byte this[int Index1]
        {
            get
            {
                // An index below Min reads element Min, and one above Max reads element Max. The
                // setter likewise overwrites an end element instead of throwing.
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                return _value[_Index1];

            }
            set
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                _value[_Index1] = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Each string occupies a slot of Length + 1 bytes at BaseAddress. Every read and write goes to
    /// the communication object, and nothing is cached locally.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_STRING : RENLAVIA_IArray, ITF_RENLAVIA_ARRAY_OF_STRING
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;

        #region "_ArrayImplementation"

        internal delegateBaseAddressChanged onBaseAddressChanged;
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress;

        internal RENLAVIA_ARRAY_OF_STRING(int length, int min1, int max1) 
        {
            Length = length;

            Dimensions = 1;

            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;

            Count = new int[Dimensions];
            // Length 29 gives (29 + 1) / 2 = 15 words per element by integer division. Bounds
            // 1..10 then make Size 150.
            Size = (length + 1)/2; //Two bytes in one word!
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                Size *= Count[i];
            }
        }

        #endregion

        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }


        #region "_ArrayImplementation_"

        [System.ComponentModel.Browsable(false)]
        public int[] Min { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Max { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Count { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Dimensions { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Length { get; private set; }

        [PLCInfo("STRING", 29)]
        public string this[int Index1]
        {
            get
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                
                // The offset advances 8 per byte of the Length + 1 byte slot. With Length 29 and
                // Min 1, index 3 reads 30 bytes at Offset + 480. BaseAddress and SetComm must both
                // be assigned first, or this dereferences null.
                return this.ControllerComm.GetValue_String((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (_Index1 * 8 * (Length + 1)), Length + 1);
            }
            set
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];

                // The write uses the same offset and slot size as the read, so a stored value is
                // read back from the same place.
                this.ControllerComm.SetValue_String((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (_Index1 * 8 * (Length + 1)), value, Length + 1);
            }
        }
        #endregion
    }

    /// <summary>
    /// Each byte lives in controller memory at BaseAddress.Offset plus 8 per element. It is read
    /// and written directly through the communication object, with no local copy.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_BYTE : RENLAVIA_IArray, ITF_RENLAVIA_ARRAY_OF_BYTE
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;

        #region "_ArrayImplementation"

        internal delegateBaseAddressChanged onBaseAddressChanged;
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress;

        internal RENLAVIA_ARRAY_OF_BYTE(int min1, int max1)
        {
            Dimensions = 1;

            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;

            Count = new int[Dimensions];
            // As in the dummy, Size ends up equal to the element count.
            Size = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                Size *= Count[i];
            }

        }

        #endregion

        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }


        #region "_ArrayImplementation_"

        [System.ComponentModel.Browsable(false)]
        public int[] Min { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Max { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Count { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Dimensions { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }

        [PLCInfo("BYTE")]
        public byte this[int Index1]
        {
            get
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                // Example: with Min 0, index 5 reads at Offset + 40. BaseAddress and SetComm must
                // be assigned first.
                return this.ControllerComm.GetValue_Byte((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (_Index1 * 8));

            }
            set
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                // Writing past Max is clamped, so it overwrites the last byte.
                this.ControllerComm.SetValue_Byte((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (_Index1 * 8), value);
            }
        }
        #endregion
    }



    /// <summary>
    /// Same pattern as the byte array, but with 32-bit unsigned elements stepping 32 per index.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_DWORD : RENLAVIA_IArray, ITF_RENLAVIA_ARRAY_OF_DWORD
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;

        #region "_ArrayImplementation"

        internal delegateBaseAddressChanged onBaseAddressChanged;
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress;

        internal RENLAVIA_ARRAY_OF_DWORD(int min1, int max1)
        {
            Dimensions = 1;

            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;

            Count = new int[Dimensions];
            // Size again equals the element count.
            Size = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                Size *= Count[i];
            }
        }

        #endregion

        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }


        #region "_ArrayImplementation_"

        [System.ComponentModel.Browsable(false)]
        public int[] Min { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Max { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Count { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Dimensions { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }

        [PLCInfo("DWORD")]
        public UInt32 this[int Index1]
        {
            get
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                // Example: with bounds 1..8, index 4 gives _Index1 3 and reads at Offset + 96.
                // Index 20 is clamped to 8 and reads at Offset + 224.
                return this.ControllerComm.GetValue_UInt32((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (_Index1 * 32));

            }
            set
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                // The setter clamps the same way, so an out-of-range write lands on an end
                // element.
                this.ControllerComm.SetValue_UInt32((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (_Index1 * 32), value);
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds single-precision floats, with the same step of 32 per index as the DWORD array.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_REAL : RENLAVIA_IArray, ITF_RENLAVIA_ARRAY_OF_REAL
    {
        private ControllerComm.class_ControllerCommunication ControllerComm;

        #region "_ArrayImplementation"

        internal delegateBaseAddressChanged onBaseAddressChanged;
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress;

        internal RENLAVIA_ARRAY_OF_REAL(int min1, int max1)
        {
            Dimensions = 1;

            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;

            Count = new int[Dimensions];
            Size = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                // Size equals the element count here as well.
                Size *= Count[i];
            }
        }

        #endregion

        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }



        #region "_ArrayImplementation_"

        [System.ComponentModel.Browsable(false)]
        public int[] Min { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Max { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int[] Count { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Dimensions { get; private set; }
        [System.ComponentModel.Browsable(false)]
        public int Size { get; private set; }

        [PLCInfo("REAL")]
        public float this[int Index1]
        {
            get
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                // Every access goes to the controller through GetValue_Single. With Min 1, index 2
                // reads at Offset + 32.
                return this.ControllerComm.GetValue_Single((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (_Index1 * 32));

            }
            set
            {
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                int _Index1 = Index1 - Min[0];
                // Writes use the same clamped index and offset as reads, so writing past Max
                // replaces the last element.
                this.ControllerComm.SetValue_Single((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (_Index1 * 32), value);
            }
        }
        #endregion
    }
}
