/// Structure name: RENLAVIA_ARRAY_OF_ST_CONFIG_Modes

using ControllerComm;
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    /// <summary>
    /// Holds one RENLAVIA_ST_CONFIG_Modes per index from Min[0] to Max[0]. It does no reads or
    /// writes itself; it only hands each element the communication object and its own base address.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_ST_CONFIG_Modes : ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Modes, RENLAVIA_IArray
    {
        private class_ControllerCommunication ControllerComm;
        private RENLAVIA_ST_CONFIG_Modes[] _Modes;
        internal delegateBaseAddressChanged onBaseAddressChanged;
        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return (mvarBaseAddress); }
            set
            {
                // A null value, or a negative Address or Offset, is ignored: the old address
                // stays, and no element or listener is updated.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                // Element k, counted from zero, gets value.Clone(k * element Size). With an
                // element Size of 10, the element at Min[0] + 3 gets Clone(30), so the elements
                // sit back to back.
                for (int i = Min[0]; i <= Max[0]; i++)
                {
                    int i1 = i - Min[0];
                    _Modes[i1].BaseAddress = value.Clone((i1 * _Modes[i1].Size));
                }
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }
        ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        internal RENLAVIA_ARRAY_OF_ST_CONFIG_Modes(int min1, int max1)
        {
            Dimensions = 1;
            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;
            Count = new int[Dimensions];
            int size = 1;
            for (int d = 0; d < Dimensions; d++)
            {
                // Count is Max − Min + 1, so 3..7 gives 5. max1 must be at least min1, or
                // _Modes[0] is out of bounds on the Size line.
                Count[d] = (Max[d] - Min[d] + 1);
                size = size * Count[d];
            }
            _Modes = new RENLAVIA_ST_CONFIG_Modes[size];
            for (int i = 0; i < size; i++) _Modes[i] = new RENLAVIA_ST_CONFIG_Modes();
            // The total span is element count times one element's Size, in the same units the
            // Clone offsets use.
            Size = size * _Modes[0].Size;
        }

        public void SetComm(class_ControllerCommunication ComObject)
        {
            ControllerComm = ComObject;
            for (int i = 0; i < _Modes.Length; i++) _Modes[i].SetComm(ComObject);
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
        public ITF_RENLAVIA_ST_CONFIG_Modes this[int Index1]
        {
            get
            {
                // Out-of-range indexes clamp rather than throw: with Min 1 and Max 4, index 9
                // returns slot 3.
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                return (_Modes[Index1 - Min[0]]);
            }
        }
    }
}
