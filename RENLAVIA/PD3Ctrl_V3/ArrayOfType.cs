/*
 * Typed views over one-dimensional controller arrays. Each class maps an index range from Min to
 * Max onto addresses relative to a BaseAddress, and reads or writes through a
 * class_ControllerCommunication. The STRING and WORD arrays work out each element's bit offset and
 * call the controller themselves. The struct arrays instead hold one child object per element, and
 * setting their BaseAddress pushes a shifted address down to every child before
 * onBaseAddressChanged fires. SetComm must run before any indexer use, and the struct arrays
 * forward it to every child. Indices outside the range are clamped to the nearest bound instead of
 * raising an error.
 */
using ControllerComm;
using System;
using System.ComponentModel;

namespace RENLAVIA.PD3Ctrl_V3
{
    /// <summary>
    /// STRING elements sit back to back, each Length + 1 bytes long. BaseAddress here is a plain
    /// field, so assigning it notifies nothing.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_STRING : RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_STRING, RENLAVIA.Communication.RENLAVIA_IArray
    {
        class_ControllerCommunication ControllerComm;
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;

        [Browsable(false)] 
        public RENLAVIA.Communication.ST_BaseAddress BaseAddress;

        /// <summary>
        /// Size is (Length + 1) / 2 per element, using integer division, times the element count.
        /// For example, Length 29 over indices 1 to 4 gives 15 * 4 = 60.
        /// </summary>
        internal RENLAVIA_ARRAY_OF_STRING(Int32 length, Int32 min1, Int32 max1)
        {
            Length = length;
            Dimensions = 1;
            Min = new Int32[Dimensions]; Min[0] = min1;
            Max = new Int32[Dimensions]; Max[0] = max1;
            Count = new Int32[Dimensions];
            Size = length + 1; Size = Size / 2;
            for (int i = 0; i < Dimensions; i++)
            {
                // The count includes both bounds, so Min 1 and Max 4 give 4.
                Count[i] = Max[i] - Min[i] + 1;
                Size = Size * Count[i];
            }
        }
        /// <summary>
        /// This must be called before the indexer is used. Until then ControllerComm is null, and
        /// any get or set throws NullReferenceException.
        /// </summary>
        public void SetComm(class_ControllerCommunication ComObject)
        {
            ControllerComm = ComObject;
        }

        [Browsable(false)] 
        public Int32[] Min { get; private set; }
        [Browsable(false)] 
        public Int32[] Max { get; private set; }
        [Browsable(false)] 
        public Int32[] Count { get; private set; }
        [Browsable(false)]
        public Int32 Dimensions { get; private set; }
        [Browsable(false)] 
        public Int32 Size { get; private set; }
        [Browsable(false)]
        public Int32 Length { get; private set; }


        /// <summary>
        /// The attribute carries the type name and 29, but the indexer's address arithmetic uses
        /// the Length property, not this attribute.
        /// </summary>
        [PLCInfo("STRING", 29)]
        public String this[Int32 Index1]
        {
            get
            {
                // Out-of-range indices are clamped, not rejected. With Min 1 and Max 4, index 0
                // reads element 1 and index 9 reads element 4.
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                Int32 N1 = (Int32)(Index1 - Min[0]);

                // The offset counts bits, and each element advances 8 * (Length + 1). With Length
                // 29 and Min 1, index 2 (N1 = 1) starts 240 bits past BaseAddress.Offset, and
                // Length + 1 bytes are read.
                return ControllerComm.GetValue_String((int)this.BaseAddress.UnitID, this.BaseAddress.Address , this.BaseAddress.Offset + N1 * 8 * (Length + 1), Length + 1);
            }
            set
            {
                // The clamping matches the getter, so a write with an out-of-range index lands on
                // the first or last element.
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                Int32 N1 = (Int32)(Index1 - Min[0]);

                // This writes at the same bit offset the getter reads, again passing Length + 1 as
                // the length.
                ControllerComm.SetValue_String((int)this.BaseAddress.UnitID, this.BaseAddress.Address, this.BaseAddress.Offset + N1 * 8 * (Length + 1), value, Length + 1);
            }
        }
    }

    /// <summary>
    /// Each element is a RENLAVIA_ST_COMM_Motor object holding its own address. The indexer hands
    /// out that child object itself rather than a value.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_ST_COMM_Motor : RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_COMM_Motor, RENLAVIA.Communication.RENLAVIA_IArray
    {
        class_ControllerCommunication ControllerComm;
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;

        RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        [Browsable(false)]
        public RENLAVIA.Communication.ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                // A null value, or a negative Address or Offset, is ignored silently. The previous
                // base address and every child's address stay as they were.
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;

                mvarBaseAddress = value;
                // Each child gets value.Clone called with N1 times the child's Size. With Size 35,
                // the element at Min + 2 gets Clone(70).
                for (Int32 N1B = Min[0]; N1B <= Max[0]; N1B++)
                {
                    Int32 N1 = (Int32)(N1B - Min[0]);
                    _Motor[N1].BaseAddress = value.Clone(N1 * _Motor[N1].Size);
                }
                // Listeners are told only after every child has been given its new address.
                if (onBaseAddressChanged != null)
                    onBaseAddressChanged(value);
            }
        }

        RENLAVIA_ST_COMM_Motor[] _Motor;

        /// <summary>
        /// max1 must not be below min1. A count of zero leaves _Motor empty, so _Motor[0] throws; a
        /// negative count makes the array allocation throw.
        /// </summary>
        internal RENLAVIA_ARRAY_OF_ST_COMM_Motor(Int32 min1, Int32 max1)
        {
            Dimensions = 1;

            Min = new Int32[Dimensions]; Min[0] = min1;
            Max = new Int32[Dimensions]; Max[0] = max1;
            Count = new Int32[Dimensions];

            Int32 LenSub = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                LenSub = LenSub * Count[i];
            }
            // Every element is created here, so the indexer never returns null. The elements keep
            // their default addresses until BaseAddress is set.
            _Motor = new RENLAVIA_ST_COMM_Motor[LenSub];
            for (int i = 0; i < LenSub; i++) _Motor[i] = new RENLAVIA_ST_COMM_Motor();
            // Total Size is the element count times one motor's Size, for example 4 * 35 = 140.
            Size = LenSub * _Motor[0].Size;
        }
        public void SetComm(class_ControllerCommunication ComObject)
        {
            ControllerComm = ComObject;
            // Every child receives the same communication object, because the child objects do
            // their own reads and writes.
            for (int i = 0; i < _Motor.Length; i++) _Motor[i].SetComm(ComObject);
        }

        [Browsable(false)]
        public Int32[] Min { get; private set; }
        [Browsable(false)]
        public Int32[] Max { get; private set; }
        [Browsable(false)]
        public Int32[] Count { get; private set; }
        [Browsable(false)]
        public Int32 Dimensions { get; private set; }
        [Browsable(false)]
        public Int32 Size { get; private set; }

        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Motor this[Int32 Index1]
        {
            get
            {
                // Clamped like the other arrays. Repeated calls with the same index return the
                // same child instance.
                if (Index1 < Min[0]) Index1 = Min[0]; if (Index1 > Max[0]) Index1 = Max[0];
                return _Motor[(Int32)(Index1 - Min[0])];
            }
        }
    }

    /// <summary>
    /// This class follows the same rules as the motor array, but for RENLAVIA_ST_CONFIG_Init
    /// elements, whose Size sets the spacing between element addresses.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_ST_CONFIG_Init : RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Init, RENLAVIA.Communication.RENLAVIA_IArray
    {
        class_ControllerCommunication ControllerComm;
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;

        RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        [Browsable(false)]
        public RENLAVIA.Communication.ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;

                mvarBaseAddress = value;
                for (Int32 N1B = Min[0]; N1B <= Max[0]; N1B++)
                {
                    Int32 N1 = (Int32)(N1B - Min[0]);
                    // The element at position N1 gets Clone(N1 * element Size), so the elements
                    // follow one another without gaps.
                    _Init[N1].BaseAddress = value.Clone(N1 * _Init[N1].Size);
                }
                if (onBaseAddressChanged != null)
                    onBaseAddressChanged(value);
            }
        }

        RENLAVIA_ST_CONFIG_Init[] _Init;

        /// <summary>
        /// max1 must not be below min1, otherwise building the array or reading _Init[0].Size
        /// throws.
        /// </summary>
        internal RENLAVIA_ARRAY_OF_ST_CONFIG_Init(Int32 min1, Int32 max1)
        {
            Dimensions = 1;

            Min = new Int32[Dimensions]; Min[0] = min1;
            Max = new Int32[Dimensions]; Max[0] = max1;
            Count = new Int32[Dimensions];

            Int32 LenSub = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                LenSub = LenSub * Count[i];
            }
            _Init = new RENLAVIA_ST_CONFIG_Init[LenSub];
            for (int i = 0; i < LenSub; i++) _Init[i] = new RENLAVIA_ST_CONFIG_Init();
            Size = LenSub * _Init[0].Size;
        }
        public void SetComm(class_ControllerCommunication ComObject)
        {
            ControllerComm = ComObject;
            for (int i = 0; i < _Init.Length; i++) _Init[i].SetComm(ComObject);
        }

        [Browsable(false)]
        public Int32[] Min { get; private set; }
        [Browsable(false)]
        public Int32[] Max { get; private set; }
        [Browsable(false)]
        public Int32[] Count { get; private set; }
        [Browsable(false)]
        public Int32 Dimensions { get; private set; }
        [Browsable(false)]
        public Int32 Size { get; private set; }

        public RENLAVIA.Communication.ITF_RENLAVIA_ST_CONFIG_Init this[Int32 Index1]
        {
            get
            {
                // Out-of-range indices return the first or last element.
                if (Index1 < Min[0]) Index1 = Min[0]; if (Index1 > Max[0]) Index1 = Max[0];
                return _Init[(Int32)(Index1 - Min[0])];
            }
        }

    }

    /// <summary>
    /// This class follows the same rules as the motor array, but for RENLAVIA_ST_CONFIG_Modes
    /// elements.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_ST_CONFIG_Modes : RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_CONFIG_Modes, RENLAVIA.Communication.RENLAVIA_IArray
    {
        class_ControllerCommunication ControllerComm;
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;

        RENLAVIA.Communication.ST_BaseAddress mvarBaseAddress = new RENLAVIA.Communication.ST_BaseAddress();
        [Browsable(false)]
        public RENLAVIA.Communication.ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            set
            {
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;

                mvarBaseAddress = value;
                for (Int32 N1B = Min[0]; N1B <= Max[0]; N1B++)
                {
                    Int32 N1 = (Int32)(N1B - Min[0]);
                    // Each element's Clone argument is its zero-based position times the element
                    // Size.
                    _Modes[N1].BaseAddress = value.Clone(N1 * _Modes[N1].Size);
                }
                if (onBaseAddressChanged != null)
                    onBaseAddressChanged(value);
            }
        }

        RENLAVIA_ST_CONFIG_Modes[] _Modes;

        /// <summary>
        /// max1 must not be below min1, otherwise building the array or reading _Modes[0].Size
        /// throws.
        /// </summary>
        internal RENLAVIA_ARRAY_OF_ST_CONFIG_Modes(Int32 min1, Int32 max1)
        {
            Dimensions = 1;

            Min = new Int32[Dimensions]; Min[0] = min1;
            Max = new Int32[Dimensions]; Max[0] = max1;
            Count = new Int32[Dimensions];

            Int32 LenSub = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                LenSub = LenSub * Count[i];
            }
            _Modes = new RENLAVIA_ST_CONFIG_Modes[LenSub];
            for (int i = 0; i < LenSub; i++) _Modes[i] = new RENLAVIA_ST_CONFIG_Modes();
            Size = LenSub * _Modes[0].Size;
        }
        public void SetComm(class_ControllerCommunication ComObject)
        {
            ControllerComm = ComObject;
            for (int i = 0; i < _Modes.Length; i++) _Modes[i].SetComm(ComObject);
        }

        [Browsable(false)]
        public Int32[] Min { get; private set; }
        [Browsable(false)]
        public Int32[] Max { get; private set; }
        [Browsable(false)]
        public Int32[] Count { get; private set; }
        [Browsable(false)]
        public Int32 Dimensions { get; private set; }
        [Browsable(false)]
        public Int32 Size { get; private set; }

        public RENLAVIA.Communication.ITF_RENLAVIA_ST_CONFIG_Modes this[Int32 Index1]
        {
            get
            {
                // Out-of-range indices return the first or last element.
                if (Index1 < Min[0]) Index1 = Min[0]; if (Index1 > Max[0]) Index1 = Max[0];
                return _Modes[(Int32)(Index1 - Min[0])];
            }
        }
    }

    /// <summary>
    /// Each element is one 16-bit value read or written directly through ControllerComm.
    /// BaseAddress is a plain field with no change propagation.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_WORD : RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_WORD, RENLAVIA.Communication.RENLAVIA_IArray
    {
        class_ControllerCommunication ControllerComm;
        internal RENLAVIA.Communication.delegateBaseAddressChanged onBaseAddressChanged;

        [Browsable(false)] 
        public RENLAVIA.Communication.ST_BaseAddress BaseAddress;


        internal RENLAVIA_ARRAY_OF_WORD(Int32 min1, Int32 max1)
        {
            Dimensions = 1;
            Min = new Int32[Dimensions]; Min[0] = min1;
            Max = new Int32[Dimensions]; Max[0] = max1;
            Count = new Int32[Dimensions];
            // Size is one unit per element, so indices 0 to 9 give 10.
            Size = 1;
            for (int i = 0; i < Dimensions; i++)
            {
                Count[i] = Max[i] - Min[i] + 1;
                Size = Size * Count[i];
            }
        }
        public void SetComm(class_ControllerCommunication ComObject)
        {
            // This must be called before the indexer is used, or ControllerComm is still null.
            ControllerComm = ComObject;
        }

        [Browsable(false)] 
        public Int32[] Min { get; private set; }
        [Browsable(false)] 
        public Int32[] Max { get; private set; }
        [Browsable(false)] 
        public Int32[] Count { get; private set; }
        [Browsable(false)]
        public Int32 Dimensions { get; private set; }
        [Browsable(false)] 
        public Int32 Size { get; private set; }


        [PLCInfo("WORD")]
        public UInt16 this[Int32 Index1]
        {
            get
            {
                // Clamped to the range, so a read past Max returns the last WORD.
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                Int32 N1 = (Int32)(Index1 - Min[0]);

                // Element N1 sits N1 * 16 bits past BaseAddress.Offset. With Min 0, index 3 reads
                // at Offset + 48.
                return ControllerComm.GetValue_UInt16((int)this.BaseAddress.UnitID, this.BaseAddress.Address , this.BaseAddress.Offset + N1 * 16);
            }
            set
            {
                if (Index1 < Min[0]) Index1 = Min[0];
                if (Index1 > Max[0]) Index1 = Max[0];
                Int32 N1 = (Int32)(Index1 - Min[0]);

                // This writes the same 16-bit slot the getter reads.
                ControllerComm.SetValue_UInt16((int)this.BaseAddress.UnitID, this.BaseAddress.Address, this.BaseAddress.Offset + N1 * 16, value);
            }
        }
    }


}
