/*
 * Presents a one-dimensional block of motor communication structures in controller memory as a
 * bound-indexed array. The constructor creates one element for each index from min1 to max1 and
 * sums their sizes. Setting BaseAddress gives each element a clone of that address, shifted by its
 * position, and then raises onBaseAddressChanged. SetComm passes the same communication object
 * down to every element. The indexer clamps out-of-range indices to the nearest bound instead of
 * throwing.
 */
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    public class RENLAVIA_ARRAY_OF_ST_COMM_Motor : RENLAVIA_IArray, ITF_RENLAVIA_ARRAY_OF_ST_COMM_Motor
    {

        private ControllerComm.class_ControllerCommunication ControllerComm;

        #region "_ArrayImplementation"

        /// <summary>
        /// Called with the accepted address at the end of a successful BaseAddress assignment. It
        /// is not raised when the value is rejected, and it is null when nothing has subscribed.
        /// </summary>
        internal delegateBaseAddressChanged onBaseAddressChanged;
        private RENLAVIA_ST_COMM_Motor[] _Motor;

        [System.ComponentModel.Browsable(false)]
        public ST_BaseAddress BaseAddress 
        {
            get
            {
                return mvarBaseAddress;
            }
            set
            {
                // Null, or a negative Address or Offset, is ignored silently, so the previous
                // address and every element's address stay as they were.
                if (value == null)
                    return;
                if (value.Address < 0)
                    return;
                if (value.Offset < 0)
                    return;
                mvarBaseAddress = value;

                //Set baseaddress of all members
                for (int _I = Min[0]; _I <= Max[0]; _I++)
                {
                    int _i = _I - Min[0];
                    // Each element is shifted by its zero-based position times its own Size. With
                    // Min 1 and an element Size of 12, index 3 gives _i = 2 and receives
                    // value.Clone(24).
                    _Motor[_i].BaseAddress = value.Clone(_i * _Motor[_i].Size);
                }
                //Raise Baseaddress changed
                if (onBaseAddressChanged != null)
                    onBaseAddressChanged(value);
            }
        }

        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();

        internal RENLAVIA_ARRAY_OF_ST_COMM_Motor(int min1, int max1)
        {
            Dimensions = 1;

            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;

            Count = new int[Dimensions];
            int quantity = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                // Bounds are inclusive, so min1 1 and max1 4 give four elements. max1 must not be
                // below min1, because the Size line reads element 0.
                Count[i] = Max[i] - Min[i] + 1;
                quantity *= Count[i];
            }

            _Motor = new RENLAVIA_ST_COMM_Motor[quantity];
            for (int i = 0; i < quantity; i++)
                _Motor[i] = new RENLAVIA_ST_COMM_Motor();

            // Total Size takes the first element's size as the size of every element.
            Size = quantity * _Motor[0].Size;
        }
        #endregion

        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
            // Every element gets the same communication object this array stores.
            for (int i = 0; i < _Motor.Length; i++)
                _Motor[i].SetComm(ComObject);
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

        public ITF_RENLAVIA_ST_COMM_Motor this[int Index1]
        {
            get
            {
                // Out-of-range indices are clamped, not rejected. With bounds 1..4, index 0
                // returns element 1 and index 9 returns element 4.
                if (Index1 < Min[0])
                    Index1 = Min[0];
                if (Index1 > Max[0])
                    Index1 = Max[0];
                return _Motor[Index1 - Min[0]];
            }
        }
        #endregion
    }
}
