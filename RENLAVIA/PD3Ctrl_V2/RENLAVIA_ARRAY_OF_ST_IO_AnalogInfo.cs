/*
 * Holds a one-dimensional array of analog IO info elements, addressed by a caller-chosen index
 * range, and keeps each element's base address and communication object in step with the array's
 * own. A constructor fills every slot with a new element and totals their sizes. Setting
 * BaseAddress then gives each element a clone of the address that depends on its position, and
 * SetComm passes one communication object down to every element. The indexer maps an index in
 * Min..Max onto the zero-based backing array.
 */
using RENLAVIA.Communication;
using System.ComponentModel;

namespace RENLAVIA.PD3Ctrl_V2
{
  public class RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo : ITF_RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo, RENLAVIA_IArray
  {
    #region Attributs

    private ControllerComm.class_ControllerCommunication ControllerComm;
    private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
    private RENLAVIA_ST_IO_AnalogInfo[] _AnalogInputs;

    #endregion

    #region Constructor

    internal RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(int min1, int max1, int ioNameLength)
    {
      // An inverted range returns before anything is allocated, so Min, Max, Count and the element
      // array stay null, and Dimensions and Size stay zero.
      if (max1 < min1) return;
      Dimensions = 1;
      Min = new int[Dimensions]; Min[0] = min1;
      Max = new int[Dimensions]; Max[0] = max1;
      Count = new int[Dimensions];
      int n = 1;
      for (int i = 0; i < Dimensions; ++i)
      {
        // The count includes both bounds: min1 2 and max1 5 give 4 elements.
        Count[i] = Max[i] - Min[i] + 1;
        n *= Count[i];
      }
      _AnalogInputs = new RENLAVIA_ST_IO_AnalogInfo[n];
      for (int i = 0; i < n; ++i)
        _AnalogInputs[i] = new RENLAVIA_ST_IO_AnalogInfo(ioNameLength);
      // Size takes the size of the first element and assumes every element has that same size.
      Size = n * _AnalogInputs[0].Size;
    }

    #endregion

    #region Properties

    [Browsable(false)]
    public ST_BaseAddress BaseAddress
    {
      get { return mvarBaseAddress; }
      set
      {
        // Null values and negative Address or Offset values are ignored without error, so the
        // previous address and the elements' addresses stay as they were.
        if (value == null) return; if (value.Address < 0) return; if (value.Offset < 0) return;
        mvarBaseAddress = value;
        for (int pos1 = Min[0]; pos1 <= Max[0]; ++pos1)
        {
          int _pos1 = pos1 - Min[0];
          // Each element gets Clone(slot × element Size). With Min 1, index 3 is slot 2 and gets
          // Clone(2 × Size).
          _AnalogInputs[_pos1].BaseAddress = value.Clone(_pos1 * _AnalogInputs[_pos1].Size);
        }
        // Listeners are notified only after every element has a new address, and they receive the
        // array's own address.
        if (onBaseAddressChanged != null) onBaseAddressChanged(value);
      }
    }
    internal delegateBaseAddressChanged onBaseAddressChanged;

    /// <summary>
    /// Unlike the other constructor, this one does not check for max1 &lt; min1. It sets Size
    /// to the element count times the element Size, for example 8 × 30 = 240.
    /// </summary>
    internal RENLAVIA_ARRAY_OF_ST_IO_AnalogInfo(int min1, int max1)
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
      _AnalogInputs = new RENLAVIA_ST_IO_AnalogInfo[n];
      for (int i = 0; i < n; ++i)
        _AnalogInputs[i] = new RENLAVIA_ST_IO_AnalogInfo();
      Size = n * _AnalogInputs[0].Size;
    }

    #endregion

    #region IArray

    public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
    {
      this.ControllerComm = ComObject;
      for (int i = 0; i < _AnalogInputs.Length; ++i)
        _AnalogInputs[i].SetComm(ComObject);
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

    public ITF_RENLAVIA_ST_IO_AnalogInfo this[int Index1]
    {
      get
      {
        // Out-of-range indexes are clamped to the nearest bound instead of throwing. With Min 1
        // and Max 4, index 9 returns slot 3 and index 0 returns slot 0.
        if (Index1 < Min[0]) Index1 = Min[0]; if (Index1 > Max[0]) Index1 = Max[0];
        return _AnalogInputs[Index1 - Min[0]];
      }
    }

    #endregion
  }
}
