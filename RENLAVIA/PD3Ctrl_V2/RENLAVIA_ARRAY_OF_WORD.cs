/// Structure name: RENLAVIA_ARRAY_OF_WORD

using ControllerComm;
using RENLAVIA.Communication;
using System;

namespace RENLAVIA.PD3Ctrl_V2
{
    /// <summary>
    /// Exposes a range of 16-bit WORD values held in the controller. Each indexed read or write
    /// goes straight through the communication object, and nothing is cached here.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_WORD : ITF_RENLAVIA_ARRAY_OF_WORD, RENLAVIA_IArray
    {
        private class_ControllerCommunication ControllerComm;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress;

        internal RENLAVIA_ARRAY_OF_WORD(int min1, int max1)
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
                // Size equals the number of words, so indexes 0..9 give 10.
                Size = Size * Count[d];
            }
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
                // Out-of-range indexes clamp to the nearest bound instead of throwing.
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                int i1 = (Int32)(Index1 - Min[0]);
                // Words are 16 offset units apart: with Min 0, index 2 is read at
                // BaseAddress.Offset + 32.
                return ControllerComm.GetValue_UInt16((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (i1 * 16));
            }
            set
            {
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                int i1 = (Int32)(Index1 - Min[0]);
                // The setter clamps the same way, so a write beyond Max lands on the last word.
                ControllerComm.SetValue_UInt16((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + (i1 * 16), value);
            }
        }
    }
}
