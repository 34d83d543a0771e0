/// Structure name: RENLAVIA_ARRAY_OF_WORD

using ControllerComm;
using RENLAVIA.Communication;
using System;

namespace RENLAVIA.PD3Ctrl_V2
{
    /// <summary>
    /// Same indexer contract as RENLAVIA_ARRAY_OF_WORD, but the values live only in the local
    /// _value array. The indexer touches neither ControllerComm nor BaseAddress, so it works
    /// without SetComm.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_WORD_Dummy : ITF_RENLAVIA_ARRAY_OF_WORD, RENLAVIA_IArray
    {
        private class_ControllerCommunication ControllerComm;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress;

        /// <summary>
        /// Backing store with one slot per index (slot = index − Min[0]). It is sized in the
        /// constructor and reads 0 until written.
        /// </summary>
        UInt16[] _value;
        internal RENLAVIA_ARRAY_OF_WORD_Dummy(int min1, int max1)
        {
            Dimensions = 1;
            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;
            Count = new int[Dimensions];
            Size = 1;
            for (int d = 0; d < Dimensions; d++)
            {
                Count[d] = (Max[d] - Min[d] + 1);
                // Size equals the word count, so indexes 5..8 give 4 slots.
                Size = Size * Count[d];
            }
            _value = new UInt16[Size];
        }

        public void SetComm(class_ControllerCommunication ComObject)
        {
            ControllerComm = ComObject;
        }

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
        [PLCInfo("WORD")]
        public UInt16 this[int Index1]
        {
            get
            {
                // Clamping matches the controller-backed version: with Min 5 and Max 8, index 20
                // reads slot 3.
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                int i1 = (Int32)(Index1 - Min[0]);
                return (_value[i1]);
            }
            set
            {
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                int i1 = (Int32)(Index1 - Min[0]);
                // A write is kept only in this object's memory and goes nowhere else.
                _value[i1] = value;
            }
        }
    }
}
