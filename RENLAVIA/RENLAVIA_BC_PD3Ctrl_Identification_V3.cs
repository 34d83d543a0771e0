using ControllerComm;

namespace RENLAVIA
{
    namespace PD3Ctrl_Identification_V3
    {
        /// <summary>
        /// Both enums put None at 2, so values 0 and 1 line up: Continuous with UpdateOnChange,
        /// ReadOnce with WriteOnce.
        /// </summary>
        public enum ET_ReadType
        {
            Continuous = 0,
            ReadOnce = 1,
            None = 2
        }

        public enum ET_WriteType
        {
            UpdateOnChange = 0,
            WriteOnce = 1,
            None = 2
        }

        /// <summary>
        /// These are separate types from the same-named ones in RENLAVIA.Communication and cannot
        /// be used in their place.
        /// </summary>
        public interface RENLAVIA_IArray
        {
            int[] Min { get; }
            int[] Max { get; }
            int[] Count { get; }
            int Dimensions { get; }
            int Size { get; }
        }

        public interface RENLAVIA_IData
        {
            int Size { get; }
            ST_BaseAddress BaseAddress { get; }
        }

        internal delegate void delegateBaseAddressChanged(ST_BaseAddress value);
    }
}
