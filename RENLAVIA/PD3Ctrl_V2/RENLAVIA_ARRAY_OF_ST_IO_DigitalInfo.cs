/*
 * Holds a one-dimensional array of digital IO info elements, addressed by an index range from Min
 * to Max, and keeps each element tied to the array's address and communication object. A
 * constructor builds every element and totals their sizes. Setting BaseAddress gives each element
 * a clone of that address based on its slot, and SetComm hands one communication object to all
 * elements. The indexer clamps the index and converts it to a zero-based slot.
 */
using RENLAVIA.Communication;
using System.ComponentModel;

namespace RENLAVIA.PD3Ctrl_V2
{
  public class RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo : ITF_RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo, RENLAVIA_IArray
  {
    #region Attributs

    private ControllerComm.class_ControllerCommunication ControllerComm;
    private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
    private RENLAVIA_ST_IO_DigitalInfo[] _DigitalInputs;

    #endregion

    #region Constructor

    internal RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(int min1, int max1, int ioNameLength)
    {
      // When max1 is below min1, nothing is allocated: Min, Max, Count and the element array stay
      // null, and Size stays zero.
      if (max1 < min1) return;
      Dimensions = 1;
      Min = new int[Dimensions]; Min[0] = min1;
      Max = new int[Dimensions]; Max[0] = max1;
      Count = new int[Dimensions];
      int n = 1;
      for (int i = 0; i < Dimensions; ++i)
      {
        // Both bounds are included, so min1 0 and max1 15 give 16 elements.
        Count[i] = Max[i] - Min[i] + 1;
        n *= Count[i];
      }
      _DigitalInputs = new RENLAVIA_ST_IO_DigitalInfo[n];
      for (int i = 0; i < n; ++i)
        _DigitalInputs[i] = new RENLAVIA_ST_IO_DigitalInfo(ioNameLength);
      // The total is computed from the first element's Size, so every element is assumed to have
      // the same size.
      Size = n * _DigitalInputs[0].Size;
    }

    #endregion

    #region Properties

    [Browsable(false)]
    public ST_BaseAddress BaseAddress
    {
      get { return mvarBaseAddress; }
      set
      {
        // A null value, or one with a negative Address or Offset, is dropped silently. The old
        // address and the elements' addresses are kept.
        if (value == null) return; if (value.Address < 0) return; if (value.Offset < 0) return;
        mvarBaseAddress = value;
        for (int pos1 = Min[0]; pos1 <= Max[0]; ++pos1)
        {
          int _pos1 = pos1 - Min[0];
          // Slot k receives Clone(k × element Size). With Min 0, index 4 gets Clone(4 × Size).
          _DigitalInputs[_pos1].BaseAddress = value.Clone(_pos1 * _DigitalInputs[_pos1].Size);
        }
        // The callback runs after every element has been given its new address.
        if (onBaseAddressChanged != null) onBaseAddressChanged(value);
      }
    }
    internal delegateBaseAddressChanged onBaseAddressChanged;

    internal RENLAVIA_ARRAY_OF_ST_IO_DigitalInfo(int min1, int max1)
    {
      Dimensions = 1;
      Min = new int[Dimensions]; Min[0] = min1;
      Max = new int[Dimensions]; Max[0] = max1;
      Count = new int[Dimensions];
      int n = 1;
      for (int i = 0; i < Dimensions; ++i)
      {
        Count[i] = Max[i] - Min[i] + 1;
        n *= Count[i];
      }
      _DigitalInputs = new RENLAVIA_ST_IO_DigitalInfo[n];
      for (int i = 0; i < n; ++i)
        _DigitalInputs[i] = new RENLAVIA_ST_IO_DigitalInfo();
      Size = n * _DigitalInputs[0].Size;
    }

    #endregion

    #region IArray

    public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
    {
      this.ControllerComm = ComObject;
      for (int i = 0; i < _DigitalInputs.Length; ++i)
        _DigitalInputs[i].SetComm(ComObject);
    }

    [Browsable(false)]
    public int[] Min { get; private set; }

    [Browsable(false)]
    public int[] Max { get; private set; }

    [Browsable(false)]
    public int[] Count { get; private set; }

    [Browsable(false)]
    public int Dimensions { get; private set; }

    [Browsable(false)]
    public int Size { get; private set; }

    #endregion

    #region Indexer

    public ITF_RENLAVIA_ST_IO_DigitalInfo this[int Index1]
    {
      get
      {
        // The index is clamped instead of rejected. With Min 0 and Max 7, index −3 reads slot 0
        // and index 12 reads slot 7.
        if (Index1 < Min[0]) Index1 = Min[0]; if (Index1 > Max[0]) Index1 = Max[0];
        return _DigitalInputs[Index1 - Min[0]];
      }
    }

    #endregion
  }
}
