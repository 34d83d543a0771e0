/*
 * Exposes one controller mode record as typed properties that read and write live through the
 * communication object, with no local copy. Each accessor targets the record's base address plus a
 * fixed field offset. The record holds a name, REAL motion and data values, and two WORD fields.
 * SetComm must provide the communication object, and BaseAddress must provide a location, before
 * any property is touched. Assigning BaseAddress moves all fields together and then notifies
 * onBaseAddressChanged.
 */
using RENLAVIA.Communication;
using System.ComponentModel;

namespace RENLAVIA.PD3Ctrl_V3
{
  public class RENLAVIA_ST_CONFIG_Modes : RENLAVIA_IData, ITF_RENLAVIA_ST_CONFIG_Modes
  {
    #region Attributs

    private ControllerComm.class_ControllerCommunication ControllerComm;
    private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
    /// <summary>
    /// Offsets are added to the base Offset. The name occupies 0 up to 160, the REAL fields step by
    /// 32, and the two WORD fields step by 16.
    /// </summary>
    private int _name = 0;
    private int _name_length = 20;
    private int _velocity = 160;
    private int _acceleration = 192;
    private int _deceleration = 224;
    /// <summary>
    /// The three dummy fields are mapped as REAL at 256, 288 and 320 and are read and written like
    /// any other field.
    /// </summary>
    private int _dummy1 = 256;
    private int _dummy2 = 288;
    private int _dummy3 = 320;
    /// <summary>
    /// IOMask at 352 and IOSet at 368 are only 16 apart. The REAL spacing of 32 resumes with
    /// OffsetX at 384.
    /// </summary>
    private int _iomask = 352;
    private int _ioset = 368;
    private int _offsetx = 384;
    private int _offsety = 416;
    /// <summary>
    /// Data1 to Data6 run from 448 to 608. The layout ends at 608 + 32 = 640, which is 16 times
    /// Size 40.
    /// </summary>
    private int _data1 = 448;
    private int _data2 = 480;
    private int _data3 = 512;
    private int _data4 = 544;
    private int _data5 = 576;
    private int _data6 = 608;

    #endregion

    #region Constructor

    public RENLAVIA_ST_CONFIG_Modes()
    {
      // Size is a fixed constant and is not computed from the offsets. Anything that spaces
      // records by Size relies on it matching the layout above.
      Size = 40;
    }

    #endregion

    #region IArray

    public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
    {
      // The object is only stored here. Every property accessor calls through it, so this must be
      // set before any property is used.
      this.ControllerComm = ComObject;
    }

    [Browsable(false)]
    public ST_BaseAddress BaseAddress { get { return mvarBaseAddress; } set { if (value == null) return; if (value.Address < 0) return; if (value.Offset < 0) return; mvarBaseAddress = value; onBaseAddressChanged?.Invoke(value); } }
    internal delegateBaseAddressChanged onBaseAddressChanged;

    [Browsable(false)]
    public int Size { get; private set; }

    #endregion

    #region Properties

    [PLCInfo("STRING", 19)]
    public string Name
    {
      // UnitID is cast to int. The name is read and written at offset 0 with the fixed length
      // _name_length.
      get { return this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _name, _name_length); }
      set { this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _name, value, _name_length); }
    }

    [PLCInfo("REAL")]
    public float Velocity
    {
      // For example, a base Offset of 0 places Velocity at 160, Acceleration at 192 and
      // Deceleration at 224.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _velocity); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _velocity, value); }
    }

    [PLCInfo("REAL")]
    public float Acceleration
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _acceleration); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _acceleration, value); }
    }

    [PLCInfo("REAL")]
    public float Deceleration
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _deceleration); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _deceleration, value); }
    }

    [PLCInfo("REAL")]
    public float Dummy1
    {
      // Dummy fields go through the same Single calls as the named REAL fields.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _dummy1); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _dummy1, value); }
    }

    [PLCInfo("REAL")]
    public float Dummy2
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _dummy2); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _dummy2, value); }
    }

    [PLCInfo("REAL")]
    public float Dummy3
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _dummy3); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _dummy3, value); }
    }

    [PLCInfo("WORD")]
    public ushort IOMask
    {
      // WORD fields use the UInt16 get and set calls instead of the Single ones, so they transfer
      // a ushort at offset 352.
      get { return this.ControllerComm.GetValue_UInt16((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _iomask); }
      set { this.ControllerComm.SetValue_UInt16((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _iomask, value); }
    }

    [PLCInfo("WORD")]
    public ushort IOSet
    {
      // IOSet sits at offset 368, directly after IOMask.
      get { return this.ControllerComm.GetValue_UInt16((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _ioset); }
      set { this.ControllerComm.SetValue_UInt16((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _ioset, value); }
    }

    [PLCInfo("REAL")]
    public float OffsetX
    {
      // OffsetX and OffsetY sit at 384 and 416, after the two WORD fields.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _offsetx); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _offsetx, value); }
    }

    [PLCInfo("REAL")]
    public float OffsetY
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _offsety); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _offsety, value); }
    }

    [PLCInfo("REAL")]
    public float Data1
    {
      // Data1 starts the run of generic REAL slots at offset 448.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data1); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data1, value); }
    }

    [PLCInfo("REAL")]
    public float Data2
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data2); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data2, value); }
    }

    [PLCInfo("REAL")]
    public float Data3
    {
      // Data3 sits at 512, halfway through the data slots.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data3); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data3, value); }
    }

    [PLCInfo("REAL")]
    public float Data4
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data4); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data4, value); }
    }

    [PLCInfo("REAL")]
    public float Data5
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data5); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data5, value); }
    }

    [PLCInfo("REAL")]
    public float Data6
    {
      // Data6 is the last field, at offset 608. Its 32-step slot closes the record at 640.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data6); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _data6, value); }
    }

    #endregion
  }
}
