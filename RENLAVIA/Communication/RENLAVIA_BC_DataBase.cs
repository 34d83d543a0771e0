/*
 * Declares shape contracts: RENLAVIA_IArray exposes int arrays Min, Max and Count alongside
 * Dimensions and Size, RENLAVIA_IData pairs a Size with a settable ST_BaseAddress, and an internal
 * delegate takes an ST_BaseAddress.
 */
using ControllerComm;

namespace RENLAVIA.Communication
{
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
        ST_BaseAddress BaseAddress { set; get; }
    }

    internal delegate void delegateBaseAddressChanged(ST_BaseAddress value);
}
