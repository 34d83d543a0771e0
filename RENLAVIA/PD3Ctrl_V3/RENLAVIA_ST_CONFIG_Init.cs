/*
 * Exposes one controller configuration record as typed properties. Each property is read or
 * written live through the communication object, at the record's base address plus a fixed field
 * offset, and nothing is cached locally. Every accessor dereferences ControllerComm and builds its
 * location from mvarBaseAddress, so SetComm and a valid BaseAddress are needed before any property
 * is used. Assigning BaseAddress moves all fields at once and then notifies onBaseAddressChanged.
 */
using RENLAVIA.Communication;
using System.ComponentModel;

namespace RENLAVIA.PD3Ctrl_V3
{
  public class RENLAVIA_ST_CONFIG_Init : RENLAVIA_IData, ITF_RENLAVIA_ST_CONFIG_Init
  {
    #region Attributs

    private ControllerComm.class_ControllerCommunication ControllerComm;
    private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
    /// <summary>
    /// Field offsets are added to the base Offset. The name starts at 0, and the REAL fields follow
    /// from 160 in steps of 32, so the layout ends at 448 + 32 = 480, which is 16 times Size.
    /// </summary>
    private int _name = 0;
    /// <summary>
    /// This value is passed as the length argument to both the string get call and the string set
    /// call.
    /// </summary>
    private int _name_length = 20;
    private int _rmin = 160;
    private int _rmax = 192;
    private int _rzero = 224;
    private int _rmaxvel = 256;
    private int _rmaxacc = 288;
    private int _rmaxdec = 320;
    private int _rjerk = 352;
    private int _rmanuvel = 384;
    private int _rmanuacc = 416;
    private int _rmanudec = 448;

    #endregion

    #region Constructor

    public RENLAVIA_ST_CONFIG_Init()
    {
      // Size is a fixed constant that is not derived from the offsets. Containers that space
      // elements by Size depend on it matching the record layout.
      Size = 30;
    }

    #endregion

    #region IArray

    public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
    {
      // The object is only stored here. Every property below calls through it, so this must run
      // before any property is read or written.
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
      // UnitID is cast to int for the call. The string is read from offset 0 of the record with
      // the fixed length _name_length.
      get { return this.ControllerComm.GetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _name, _name_length); }
      set { this.ControllerComm.SetValue_String((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _name, value, _name_length); }
    }

    [PLCInfo("REAL")]
    public float rMin
    {
      // Each REAL accessor works at Offset plus its field offset. For example, a base Offset of
      // 100 puts rMin at 260 and rMax at 292.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmin); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmin, value); }
    }

    [PLCInfo("REAL")]
    public float rMax
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmax); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmax, value); }
    }

    [PLCInfo("REAL")]
    public float rZero
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rzero); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rzero, value); }
    }

    [PLCInfo("REAL")]
    public float rMaxVel
    {
      // The motion limits rMaxVel, rMaxAcc and rMaxDec sit at 256, 288 and 320. The values are
      // transferred as single-precision floats.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxvel); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxvel, value); }
    }

    [PLCInfo("REAL")]
    public float rMaxAcc
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxacc); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxacc, value); }
    }

    [PLCInfo("REAL")]
    public float rMaxDec
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxdec); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmaxdec, value); }
    }

    [PLCInfo("REAL")]
    public float rJerk
    {
      // rJerk sits at 352, between the automatic limits and the manual values.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rjerk); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rjerk, value); }
    }

    [PLCInfo("REAL")]
    public float rManuVel
    {
      // The manual values occupy the last three slots, at 384, 416 and 448.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanuvel); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanuvel, value); }
    }

    [PLCInfo("REAL")]
    public float rManuAcc
    {
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanuacc); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanuacc, value); }
    }

    [PLCInfo("REAL")]
    public float rManuDec
    {
      // This is the last field in the layout. Its offset of 448 plus 32 marks the end of the
      // record.
      get { return this.ControllerComm.GetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanudec); }
      set { this.ControllerComm.SetValue_Single((int)mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _rmanudec, value); }
    }

    #endregion
  }
}
