using RENLAVIA.Communication;
using System;
using ControllerComm;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RENLAVIA.PD3Ctrl_V3
{
	/// <summary>
	/// One dimensional byte array view with a Min..Max index; out of range indices are clamped to
	/// the nearest bound rather than raising an error.
	/// </summary>
	public class RENLAVIA_ARRAY_OF_BYTE : ITF_RENLAVIA_ARRAY_OF_BYTE, RENLAVIA_IArray
	{
        //Object with the Communication infomation for the Controller communication channel
        private class_ControllerCommunication ControllerComm;

        //Event delegate for Baseaddress changes
        internal delegateBaseAddressChanged onBaseAddressChanged;

        //Starting Baseaddress of the data sequence
        [Browsable(false)]
        public ST_BaseAddress BaseAddress;

        /// <summary>
        /// Size here is the element count, not bytes; from 1 to 8 it gives 8.
        /// </summary>
        internal RENLAVIA_ARRAY_OF_BYTE(int min1, int max1)
        {
            Dimensions = 1;
            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;
            Count = new int[Dimensions];
            Size = 1;
            for (int i=0; i<Dimensions; i++) { Count[i] = Max[i] - Min[i] + 1; Size = Size * Count[i];  }
        }

        //Set the Communcation object
        public void SetComm(class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }

        [PLCInfo("BYTE")]
        public byte this[int Index1]
        {
            get
            {
                // Clamping means a bad index silently reads or writes the first or last element.
                if (Index1 < Min[0]) { Index1 = Min[0]; }
                if (Index1 > Max[0]) { Index1 = Max[0]; }
                int i1 = Index1 - Min[0];
                // Each element steps 8 address units, the same scale the struct classes use for
                // one byte.
                return ControllerComm.GetValue_Byte((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + i1 * 8);
            }
            set
            {
                if (Index1 < Min[0]) { Index1 = Min[0]; }
                if (Index1 > Max[0]) { Index1 = Max[0]; }
                int i1 = Index1 - Min[0];
                ControllerComm.SetValue_Byte((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + i1 * 8, value);
            }
        }

        //Minimal range values in each dimensions
        [Browsable(false)]
        public int[] Min { get; private set; }

        //Maximal range values in each dimensions
        [Browsable(false)]
        public int[] Max { get; private set; }

        //Number of elements in each dimensions
        [Browsable(false)]
        public int[] Count { get; private set; }

        //Number of dimensions in the array
        [Browsable(false)]
        public int Dimensions { get; private set; }

        //Data size of the objekt in number of bytes
        [Browsable(false)]
        public int Size { get; private set; }
    }

    /// <summary>
    /// One dimensional view of 32 bit unsigned values, with the same clamping of indices as the
    /// byte array.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_DWORD : ITF_RENLAVIA_ARRAY_OF_DWORD, RENLAVIA_IArray
    {
        //Object with the Communication infomation for the Controller communication channel
        private class_ControllerCommunication ControllerComm;

        //Event delegate for Baseaddress changes
        internal delegateBaseAddressChanged onBaseAddressChanged;

        //Starting Baseaddress of the data sequence
        [Browsable(false)]
        public ST_BaseAddress BaseAddress;

        /// <summary>
        /// Size counts elements, not bytes, so for this type it differs from the byte size of the
        /// block.
        /// </summary>
        internal RENLAVIA_ARRAY_OF_DWORD(int min1, int max1)
        {
            Dimensions = 1;
            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;
            Count = new int[Dimensions];
            Size = 1;
            for (int i = 0; i < Dimensions; i++) { Count[i] = Max[i] - Min[i] + 1; Size = Size * Count[i]; }
        }

        //Set the Communcation object
        public void SetComm(class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }

        [PLCInfo("DWORD")]
        public UInt32 this[int Index1]
        {
            get
            {
                if (Index1 < Min[0]) { Index1 = Min[0]; }
                if (Index1 > Max[0]) { Index1 = Max[0]; }
                int i1 = Index1 - Min[0];
                // Each element steps 32 units, the width of one DWORD in 8-per-byte units.
                return ControllerComm.GetValue_UInt32((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + i1 * 32);
            }
            set
            {
                if (Index1 < Min[0]) { Index1 = Min[0]; }
                if (Index1 > Max[0]) { Index1 = Max[0]; }
                int i1 = Index1 - Min[0];
                ControllerComm.SetValue_UInt32((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + i1 * 32, value);
            }
        }

        //Minimal range values in each dimensions
        [Browsable(false)]
        public int[] Min { get; private set; }

        //Maximal range values in each dimensions
        [Browsable(false)]
        public int[] Max { get; private set; }

        //Number of elements in each dimensions
        [Browsable(false)]
        public int[] Count { get; private set; }

        //Number of dimensions in the array
        [Browsable(false)]
        public int Dimensions { get; private set; }

        //Data size of the objekt in number of bytes
        [Browsable(false)]
        public int Size { get; private set; }
    }

    /// <summary>
    /// One dimensional view of single precision floats, with clamped indices and elements stepping
    /// 32 units.
    /// </summary>
    public class RENLAVIA_ARRAY_OF_REAL : ITF_RENLAVIA_ARRAY_OF_REAL, RENLAVIA_IArray
    {
        //Object with the Communication infomation for the Controller communication channel
        private class_ControllerCommunication ControllerComm;

        //Event delegate for Baseaddress changes
        internal delegateBaseAddressChanged onBaseAddressChanged;

        //Starting Baseaddress of the data sequence
        [Browsable(false)]
        public ST_BaseAddress BaseAddress;

        /// <summary>
        /// Size counts elements, so from 1 to 4 it is 4 even though the data spans 16 bytes.
        /// </summary>
        internal RENLAVIA_ARRAY_OF_REAL(int min1, int max1)
        {
            Dimensions = 1;
            Min = new int[Dimensions];
            Min[0] = min1;
            Max = new int[Dimensions];
            Max[0] = max1;
            Count = new int[Dimensions];
            Size = 1;
            for (int i = 0; i < Dimensions; i++) { Count[i] = Max[i] - Min[i] + 1; Size = Size * Count[i]; }
        }

        //Set the Communcation object
        public void SetComm(class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
        }

        //Array Index1: Array_Item, Type: Single
        [PLCInfo("REAL")]
        public float this[int Index1]
        {
            get
            {
                if (Index1 < Min[0]) { Index1 = Min[0]; }
                if (Index1 > Max[0]) { Index1 = Max[0]; }
                int i1 = Index1 - Min[0];
                // BaseAddress is a public field with no default, so it must be assigned before
                // indexing or this line dereferences null.
                return ControllerComm.GetValue_Single((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + i1 * 32);
            }
            set
            {
                if (Index1 < Min[0]) { Index1 = Min[0]; }
                if (Index1 > Max[0]) { Index1 = Max[0]; }
                int i1 = Index1 - Min[0];
                ControllerComm.SetValue_Single((int)BaseAddress.UnitID, BaseAddress.Address, BaseAddress.Offset + i1 * 32, value);
            }
        }

        //Minimal range values in each dimensions
        [Browsable(false)]
        public int[] Min { get; private set; }

        //Maximal range values in each dimensions
        [Browsable(false)]
        public int[] Max { get; private set; }

        //Number of elements in each dimensions
        [Browsable(false)]
        public int[] Count { get; private set; }

        //Number of dimensions in the array
        [Browsable(false)]
        public int Dimensions { get; private set; }

        //Data size of the objekt in number of bytes
        [Browsable(false)]
        public int Size { get; private set; }
    }
}
