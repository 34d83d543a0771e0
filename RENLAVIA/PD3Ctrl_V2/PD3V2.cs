/*
 * Maps a PD3 controller's register memory onto typed blocks. A PD3 owns three blocks: process
 * communication, configuration and IO info. It gives each block a base address with a fresh ID,
 * unit ID and register address, wires it to a communication object with SetComm, and registers its
 * range with AddVariableRange. Setting a block's BaseAddress cascades to its children, which sit
 * back to back at register offsets: first a fixed layout, then, if an identification was supplied,
 * one recalculated through onBaseAddressChanged, which also sets Size. Size is read at
 * registration, so BaseAddress must be assigned first.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using RENLAVIA.Communication;

namespace RENLAVIA.PD3Ctrl_V2
{
    /// <summary>
    /// Is itself a controller communication object. The parameterless constructor and Initialise
    /// wire the three blocks to this instance and register their ranges here, while the other
    /// constructors wire them to, and register them with, a separate communication object passed
    /// in.
    /// </summary>
    public class PD3 : ControllerComm.class_ControllerCommunication, RENLAVIA.Communication.ITF_PD3
    {
        #region okay
       

        #region Initialisation

        /// <summary>
        /// Each of the three blocks takes its own ID from the ID counter, so its range and its read
        /// and write types can be addressed separately.
        /// </summary>
        private RENLAVIA_ST_COMM mvarPCComm;
        private RENLAVIA_ST_CONFIG mvarPCConfig;
        private RENLAVIA_ST_IO_Info mvarIONames;

        /// <summary>
        /// Set only by Initialise; every constructor leaves it false.
        /// </summary>
        public bool Initialised { get; internal set; }
        /// <summary>
        /// Rebuilds all three blocks from the identification and replaces every registered range.
        /// COMM sits at register dwAddress[1] and CONFIG at dwAddress[2], both on unit 255, while
        /// IO info stays at address 0 on unit 250. Each block takes the next ID, so calling
        /// Initialise again hands out three new IDs rather than reusing old ones. The blocks are
        /// always wired to this instance, even if the PD3 was built around another communication
        /// object.
        /// </summary>
        public void Initialise(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification)
        {
            this.mvarPCComm = new RENLAVIA_ST_COMM(Identification);
            // BaseAddress is assigned before Size is read below. For the COMM block, the setter's
            // onBaseAddressChanged handler is what computes Size from the identification.
            this.mvarPCComm.BaseAddress = new ST_BaseAddress() { ID = ++ID, Address = (int)Identification.dwAddress[1], UnitID = 255 };
            this.mvarPCComm.SetComm(this);

            this.mvarPCConfig = new RENLAVIA_ST_CONFIG(Identification);
            this.mvarPCConfig.BaseAddress = new ST_BaseAddress() { ID = ++ID, Address = (int)Identification.dwAddress[2], UnitID = 255 };
            this.mvarPCConfig.SetComm(this);

            this.mvarIONames = new RENLAVIA_ST_IO_Info(Identification);
            this.mvarIONames.BaseAddress = new ST_BaseAddress { ID = ++ID, Address = 0, UnitID = 250 };
            this.mvarIONames.SetComm(this);


            // Drops the ranges the parameterless constructor added at address 0, so only the
            // identification-based ranges remain.
            base.ClearVariableRanges();
            base.AddVariableRange(mvarPCComm.BaseAddress.ID, mvarPCComm.BaseAddress.UnitID, mvarPCComm.BaseAddress.Address, mvarPCComm.Size, true, true);
            base.AddVariableRange(mvarPCConfig.BaseAddress.ID, mvarPCConfig.BaseAddress.UnitID, mvarPCConfig.BaseAddress.Address, mvarPCConfig.Size, true, true);
            // The IO-info range is the only one registered with both flags false.
            base.AddVariableRange(mvarIONames.BaseAddress.ID, mvarIONames.BaseAddress.UnitID, mvarIONames.BaseAddress.Address, mvarIONames.Size, false, false);
            Initialised = true;
        }

        #region Interface
        /// <summary>
        /// FUB-Communikation
        /// </summary>
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM PCComm
        {
            get { return mvarPCComm; }
            // A direct cast: assigning an object of another ITF_RENLAVIA_ST_COMM implementation
            // throws InvalidCastException. The new block keeps whatever base address and
            // communication object it already had, and no range is re-registered for it.
            set { mvarPCComm = (RENLAVIA_ST_COMM)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_CONFIG PCConfig
        {
            get { return mvarPCConfig; }
            set { mvarPCConfig = (RENLAVIA_ST_CONFIG)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_IO_Info IONames
        {
            get { return mvarIONames; }
            set { mvarIONames = (RENLAVIA_ST_IO_Info)value; }
        }

        #endregion

        #endregion Initialisation
        #region Konstruktoren

        /// <summary>
        /// Builds blocks in their default shapes, all at address 0, and adds their ranges to this
        /// instance's list without clearing it first. With no identification, the COMM block keeps
        /// its fixed layout and its Size of 740.
        /// </summary>
        public PD3()
        {
            this.mvarPCComm = new RENLAVIA_ST_COMM();
            this.mvarPCComm.BaseAddress = new ST_BaseAddress() { ID = ++ID, Address = 0, UnitID = 255 };
            this.mvarPCComm.SetComm(this);

            this.mvarPCConfig = new RENLAVIA_ST_CONFIG();
            this.mvarPCConfig.BaseAddress = new ST_BaseAddress() { ID = ++ID, Address = 0, UnitID = 255 };
            this.mvarPCConfig.SetComm(this);

            this.mvarIONames = new RENLAVIA_ST_IO_Info();
            this.mvarIONames.BaseAddress = new ST_BaseAddress { ID = ++ID, Address = 0, UnitID = 250 };
            this.mvarIONames.SetComm(this);

            base.AddVariableRange(mvarPCComm.BaseAddress.ID, mvarPCComm.BaseAddress.UnitID, mvarPCComm.BaseAddress.Address, mvarPCComm.Size, true, true);
            base.AddVariableRange(mvarPCConfig.BaseAddress.ID, mvarPCConfig.BaseAddress.UnitID, mvarPCConfig.BaseAddress.Address, mvarPCConfig.Size, true, true);
            base.AddVariableRange(mvarIONames.BaseAddress.ID, mvarIONames.BaseAddress.UnitID, mvarIONames.BaseAddress.Address, mvarIONames.Size, false, false);
        }

        /// <summary>
        /// Same layout as the parameterless constructor, but the IDs come from the given object's
        /// counter, and the blocks and ranges are attached to that object, not to this PD3.
        /// </summary>
        public PD3(ControllerComm.class_ControllerCommunication Comm)
        {
            this.mvarPCComm = new RENLAVIA_ST_COMM();
            this.mvarPCComm.BaseAddress = new ST_BaseAddress() { ID = ++Comm.ID, Address = 0, UnitID = 255 };
            this.mvarPCComm.SetComm(Comm);

            this.mvarPCConfig = new RENLAVIA_ST_CONFIG();
            this.mvarPCConfig.BaseAddress = new ST_BaseAddress() { ID = ++Comm.ID, Address = 0, UnitID = 255 };
            this.mvarPCConfig.SetComm(Comm);

            this.mvarIONames = new RENLAVIA_ST_IO_Info();
            this.mvarIONames.BaseAddress = new ST_BaseAddress { ID = ++Comm.ID, Address = 0, UnitID = 250 };
            this.mvarIONames.SetComm(Comm);

            Comm.AddVariableRange(mvarPCComm.BaseAddress.ID, mvarPCComm.BaseAddress.UnitID, mvarPCComm.BaseAddress.Address, mvarPCComm.Size, true, true);
            Comm.AddVariableRange(mvarPCConfig.BaseAddress.ID, mvarPCConfig.BaseAddress.UnitID, mvarPCConfig.BaseAddress.Address, mvarPCConfig.Size, true, true);
            Comm.AddVariableRange(mvarIONames.BaseAddress.ID, mvarIONames.BaseAddress.UnitID, mvarIONames.BaseAddress.Address, mvarIONames.Size, false, false);
        }

        /// <summary>
        /// Like the previous constructor, except that all three blocks, IO info included, use the
        /// supplied unit ID instead of 255 and 250.
        /// </summary>
        public PD3(ControllerComm.class_ControllerCommunication Comm, short UnitID)
        {
            this.mvarPCComm = new RENLAVIA_ST_COMM();
            this.mvarPCComm.BaseAddress = new ST_BaseAddress() { ID = ++Comm.ID, Address = 0, UnitID = UnitID };
            this.mvarPCComm.SetComm(Comm);

            this.mvarPCConfig = new RENLAVIA_ST_CONFIG();
            this.mvarPCConfig.BaseAddress = new ST_BaseAddress() { ID = ++Comm.ID, Address = 0, UnitID = UnitID };
            this.mvarPCConfig.SetComm(Comm);

            this.mvarIONames = new RENLAVIA_ST_IO_Info();
            this.mvarIONames.BaseAddress = new ST_BaseAddress { ID = ++Comm.ID, Address = 0, UnitID = UnitID };
            this.mvarIONames.SetComm(Comm);

            Comm.AddVariableRange(mvarPCComm.BaseAddress.ID, mvarPCComm.BaseAddress.UnitID, mvarPCComm.BaseAddress.Address, mvarPCComm.Size, true, true);
            Comm.AddVariableRange(mvarPCConfig.BaseAddress.ID, mvarPCConfig.BaseAddress.UnitID, mvarPCConfig.BaseAddress.Address, mvarPCConfig.Size, true, true);
            Comm.AddVariableRange(mvarIONames.BaseAddress.ID, mvarIONames.BaseAddress.UnitID, mvarIONames.BaseAddress.Address, mvarIONames.Size, false, false);
        }

        #endregion Konstruktoren
        #endregion okay
    }      // end of class PD3

    #region okay
    #region Process Communication

    /// <summary>
    /// The process-communication block: a PLC counter register, then Stat, Cmd, System, one block
    /// per motor, IO, and the W, R and S interface arrays, followed by the PC counter register.
    /// </summary>
    public class RENLAVIA_ST_COMM : RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM
    {
        private RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification identification;
        /// <summary>
        /// Position of the PC counter, placed directly after the string interface area by
        /// baseAddressChanged.
        /// </summary>
        private RENLAVIA.Communication.ST_BaseAddress ipcCounterAddress;

        private ControllerComm.class_ControllerCommunication ControllerComm;

        private RENLAVIA_ST_COMM_Stat mvarStat;
        private RENLAVIA_ST_COMM_Cmd mvarCmd;
        private RENLAVIA_ST_COMM_System mvarSystem;
        private RENLAVIA_ARRAY_OF_ST_COMM_Motor mvarMotor;
        private RENLAVIA_ST_COMM_IO mvarIO;
        private RENLAVIA_ARRAY_OF_DWORD mvarInterfaceW;
        private RENLAVIA_ARRAY_OF_REAL mvarInterfaceR;
        private RENLAVIA_ARRAY_OF_STRING mvarInterfaceS;

        /// <summary>
        /// Only the identification constructor subscribes it. With the parameterless constructor it
        /// stays null, and the fixed layout from the BaseAddress setter is final.
        /// </summary>
        internal delegateBaseAddressChanged onBaseAddressChanged;


        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
        /// <summary>
        /// Both counter fields are offsets added to the base Offset, counted 16 per register as
        /// baseAddressChanged computes them. The PLC counter sits at offset 0, the start of the
        /// block.
        /// </summary>
        private int _iplccounter = 0;
        /// <summary>
        /// 11824 is 739 * 16, so register 739. That matches the fixed layout: 2 + 92 + 6 + 20 + 8 *
        /// 36 + 56 + 100 + 100 = 664 registers, plus 5 strings of length 29 taking 5 * 30 / 2 = 75.
        /// One register past the counter gives the default Size of 740.
        /// </summary>
        private int _ipccounter = 11824;



        /// <summary>
        /// Sizes every child from the identification, each array running from 1 up to the
        /// identification's maximum, and subscribes baseAddressChanged. Size stays 0 until
        /// BaseAddress is assigned.
        /// </summary>
        public RENLAVIA_ST_COMM(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification)
        {
            this.identification = Identification;

            this.mvarStat = new RENLAVIA_ST_COMM_Stat(identification);
            this.mvarCmd = new RENLAVIA_ST_COMM_Cmd();
            this.mvarSystem = new RENLAVIA_ST_COMM_System();
            this.mvarMotor = new RENLAVIA_ARRAY_OF_ST_COMM_Motor(1, Identification.uiMaxNrOfAxes);
            this.mvarIO = new RENLAVIA_ST_COMM_IO(Identification);
            this.mvarInterfaceW = new RENLAVIA_ARRAY_OF_DWORD(1, Identification.uiMaxNumberOfInterfaceW);
            this.mvarInterfaceR = new RENLAVIA_ARRAY_OF_REAL(1, Identification.uiMaxNumberOfInterfaceR);
            this.mvarInterfaceS = new RENLAVIA_ARRAY_OF_STRING((int)Identification.uiInterfaceSLength, 1, Identification.uiMaxNumberOfInterfaceS);

            onBaseAddressChanged += new delegateBaseAddressChanged(baseAddressChanged);
        }

        /// <summary>
        /// Runs after the setter's fixed layout and overwrites every child address with offsets
        /// from the actual child sizes. Each block starts where the previous one ends, rounded up
        /// to an even register count by MakeEven. Stat starts 2 registers in, after the PLC
        /// counter. For example, a Stat Size of 91 puts Cmd 92 registers after Stat. The handler
        /// ends by locating the PC counter after the string area and setting Size.
        /// </summary>
        private void baseAddressChanged(ST_BaseAddress value)
        {
            // A null value, a negative address or a negative offset is ignored, leaving the
            // previous layout and Size untouched.
            if (value == null) return;
            if (value.Address < 0) return;
            if (value.Offset < 0) return;
            mvarBaseAddress = value;
            mvarStat.BaseAddress = value.Clone(2);
            mvarCmd.BaseAddress = mvarStat.BaseAddress.Clone(MakeEven(mvarStat.Size));
            mvarSystem.BaseAddress = mvarCmd.BaseAddress.Clone(MakeEven(mvarCmd.Size));
            // Motor q = i - Min starts q padded motor sizes after the padded end of System. With
            // Min 1, motor 1 starts right after System and motor 3 two motor blocks later.
            for (int i = Motor.Min[0]; i <= Motor.Max[0]; i++)
            {
                int q = i - Motor.Min[0];
                (Motor[i] as RENLAVIA_IData).BaseAddress = this.mvarSystem.BaseAddress.Clone(MakeEven(mvarSystem.Size) + q * MakeEven((mvarMotor[i] as RENLAVIA_IData).Size));
            }

            // IO follows the last motor element, one padded motor size past that motor's start.
            mvarIO.BaseAddress = (mvarMotor[Motor.Max[0]] as RENLAVIA_IData).BaseAddress.Clone(MakeEven((mvarMotor[0] as RENLAVIA_IData).Size));
            mvarInterfaceW.BaseAddress = this.mvarIO.BaseAddress.Clone(MakeEven(mvarIO.Size));
            // Each DWORD or REAL takes 2 registers. With lower bound 1, Max[0] is the element
            // count, so 50 DWORDs give 100 registers before InterfaceR.
            mvarInterfaceR.BaseAddress = this.mvarInterfaceW.BaseAddress.Clone(MakeEven(InterfaceW.Max[0] * 2));
            mvarInterfaceS.BaseAddress = this.mvarInterfaceR.BaseAddress.Clone(MakeEven(InterfaceR.Max[0] * 2));
            // The string area spans Max * ToInt32(length + 1.5) / 2 registers, with the
            // multiplication done before the integer division. Convert.ToInt32 rounds halves to
            // even, so length 29 gives 30.5 -> 30, and 5 strings take 5 * 30 / 2 = 75 registers.
            // No MakeEven is applied to this span.
            ipcCounterAddress = mvarInterfaceS.BaseAddress.Clone(InterfaceS.Max[0] * Convert.ToInt32(identification.uiInterfaceSLength + 1.5) / 2);
            // Turns the counter position into an offset from the block base: whole registers times
            // 16 plus the remaining offset. This is the unit the counter properties add to the
            // base Offset. A counter 739 registers in gives 11824.
            _ipccounter = (ipcCounterAddress.Address - mvarBaseAddress.Address) * 16 + ipcCounterAddress.Offset;
            // Counts registers from the base through the counter register inclusive, so a counter
            // at base + 739 gives 740.
            Size = ipcCounterAddress.Address + 1 - value.Address;
        }

        /// <summary>
        /// Rounds odd values up by one: 91 becomes 92 and 92 stays 92. For a negative odd value %
        /// gives -1, so it comes back unchanged.
        /// </summary>
        private int MakeEven(int value)
        {
            if (value % 2 == 1) return value + 1; else return value;
        }

        #region Konstruktoren

        /// <summary>
        /// Fixed default shape: 8 motors, 50 DWORD and 50 REAL interface entries, and 5 strings.
        /// Size is set to 740 directly rather than computed, no identification is stored, and no
        /// handler is subscribed.
        /// </summary>
        public RENLAVIA_ST_COMM()
        {
            this.mvarStat = new RENLAVIA_ST_COMM_Stat();
            this.mvarCmd = new RENLAVIA_ST_COMM_Cmd();
            this.mvarSystem = new RENLAVIA_ST_COMM_System();
            this.mvarMotor = new RENLAVIA_ARRAY_OF_ST_COMM_Motor(1, 8);
            this.mvarIO = new RENLAVIA_ST_COMM_IO();
            this.mvarInterfaceW = new RENLAVIA_ARRAY_OF_DWORD(1, 50);
            this.mvarInterfaceR = new RENLAVIA_ARRAY_OF_REAL(1, 50);
            this.mvarInterfaceS = new RENLAVIA_ARRAY_OF_STRING(29, 1, 5);
            this.Size = 740;

        }

        #endregion Konstruktoren

        #region RENLAVIA_IData Implementierung

        /// <summary>
        /// Must run before ReadType, WriteType or either counter is used, since they dereference
        /// ControllerComm. The same object is passed to every child, including each motor from Min
        /// to Max.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;

            this.mvarStat.SetComm(this.ControllerComm);
            this.mvarCmd.SetComm(this.ControllerComm);
            this.mvarSystem.SetComm(this.ControllerComm);
            for (int i = ((RENLAVIA_IArray)mvarMotor).Min[0]; i <= ((RENLAVIA_IArray)mvarMotor).Max[0]; i++) (mvarMotor[i] as RENLAVIA_ST_COMM_Motor).SetComm(this.ControllerComm);
            this.mvarIO.SetComm(this.ControllerComm);
            this.mvarInterfaceW.SetComm(this.ControllerComm);
            this.mvarInterfaceR.SetComm(this.ControllerComm);
            this.mvarInterfaceS.SetComm(this.ControllerComm);
        }

        #region  Interface

        [Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            // Places each child at a cumulative offset cloned straight from the base, using the
            // constants below. The layout always assumes 8 motors and 50-entry W and R arrays,
            // whatever the children's actual sizes. If a handler is subscribed, its call at the
            // end replaces this layout.
            set
            {
                const int iCounterSize = 2;                     // register size of the PLC counter
                const int iStatSize = 92;                       // register size of data category
                const int iCmdSize = 6;                         // register size of data category
                const int iSystemSize = 20;                     // register size of data category
                const int iMotorSize = 36;                      // register size for this motor
                const int iIOSize = 56;                         // register size of data category
                const int iInterfaceWSize = 50 * 2;                                   // register size of data category
                const int iInterfaceRSize = 50 * 2;                                   // register size of data category





                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                mvarStat.BaseAddress = value.Clone(iCounterSize);
                mvarCmd.BaseAddress = value.Clone(iCounterSize + iStatSize);
                mvarSystem.BaseAddress = value.Clone(iCounterSize + iStatSize + iCmdSize);
                // Motor q sits at 120 + q * 36 registers past the base, so with Min 1, motor 1
                // starts at 120 and motor 8 at 372.
                for (int i = ((RENLAVIA_IArray)mvarMotor).Min[0]; i <= ((RENLAVIA_IArray)mvarMotor).Max[0]; i++)
                {
                    int q = i - Motor.Min[0];
                    (mvarMotor[i] as RENLAVIA_IData).BaseAddress = value.Clone(iCounterSize + iStatSize + iCmdSize + iSystemSize + q * iMotorSize);
                }
                // These offsets resolve to IO at 408, InterfaceW at 464, InterfaceR at 564 and
                // InterfaceS at 664 registers past the base.
                mvarIO.BaseAddress = value.Clone(iCounterSize + iStatSize + iCmdSize + iSystemSize + 8 * iMotorSize);
                mvarInterfaceW.BaseAddress = value.Clone(iCounterSize + iStatSize + iCmdSize + iSystemSize + 8 * iMotorSize + iIOSize);
                mvarInterfaceR.BaseAddress = value.Clone(iCounterSize + iStatSize + iCmdSize + iSystemSize + 8 * iMotorSize + iIOSize + iInterfaceWSize);
                mvarInterfaceS.BaseAddress = value.Clone(iCounterSize + iStatSize + iCmdSize + iSystemSize + 8 * iMotorSize + iIOSize + iInterfaceWSize + iInterfaceRSize);
                // Runs only after every fixed assignment, so the identification-based layout wins
                // whenever the handler is subscribed.
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }

        [Browsable(false)]
        public int Size { get; private set; }

        [Browsable(false)]
        public ET_ReadType ReadType
        {
            // The communication object keeps read and write types per range ID, so this reflects
            // the range registered under this block's ID. The two enum types are converted by
            // numeric value.
            get { return (RENLAVIA.Communication.ET_ReadType)ControllerComm[mvarBaseAddress.ID]; }
            set { this.ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
        }

        [Browsable(false)]
        public ET_WriteType WriteType
        {
            get { return (RENLAVIA.Communication.ET_WriteType)ControllerComm.get_WriteType(mvarBaseAddress.ID); }
            set { this.ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
        }

        [PLCInfo("INT")]
        public Int16 iPLCCounter
        {
            // Reads one 16-bit value at the block's first register, since _iplccounter is 0.
            get { return this.ControllerComm.GetValue_Int16(mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _iplccounter); }
            set { this.ControllerComm.SetValue_Int16(mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _iplccounter, (Int16)value); }
        }
        [PLCInfo("INT")]
        public Int16 iPCCounter
        {
            // Uses the offset computed by baseAddressChanged, or the default 11824 when no
            // identification is used.
            get { return this.ControllerComm.GetValue_Int16(mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _ipccounter); }
            set { this.ControllerComm.SetValue_Int16(mvarBaseAddress.UnitID, mvarBaseAddress.Address, mvarBaseAddress.Offset + _ipccounter, (Int16)value); }
        }
        #endregion  Interface

        #endregion RENLAVIA_IData Implementierung

        #region Interface
        /// <summary>
        /// Status der Steuerung
        /// </summary>
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Stat Stat
        {
            get { return mvarStat; }
            // Replacing a child does not give it an address or a communication object. Setting
            // this block's BaseAddress and calling SetComm again would assign both.
            set { mvarStat = (RENLAVIA_ST_COMM_Stat)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_Cmd Cmd
        {

            get { return mvarCmd; }
            set { mvarCmd = (RENLAVIA_ST_COMM_Cmd)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_System System
        {
            get { return mvarSystem; }
            set { mvarSystem = (RENLAVIA_ST_COMM_System)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_ST_COMM_Motor Motor
        {
            get { return mvarMotor; }
            set { mvarMotor = (RENLAVIA_ARRAY_OF_ST_COMM_Motor)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_IO IO
        {
            get { return mvarIO; }
            set { mvarIO = (RENLAVIA_ST_COMM_IO)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_DWORD InterfaceW
        {
            get { return mvarInterfaceW; }
            set { mvarInterfaceW = (RENLAVIA_ARRAY_OF_DWORD)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_REAL InterfaceR
        {
            get { return mvarInterfaceR; }
            set { mvarInterfaceR = (RENLAVIA_ARRAY_OF_REAL)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_STRING InterfaceS
        {
            get { return mvarInterfaceS; }
            set { mvarInterfaceS = (RENLAVIA_ARRAY_OF_STRING)value; }
        }
        #endregion

    }      // end of class RENLAVIA_ST_COMM

    /// <summary>
    /// The IO block: digital inputs, outputs, output set and output mask as byte arrays, then
    /// analog inputs and outputs as word arrays, laid out back to back. The force and set-value
    /// arrays are separate fixed-size objects. They get neither a base address nor a communication
    /// object, and Size does not count them.
    /// </summary>
    public class RENLAVIA_ST_COMM_IO : RENLAVIA_IData, RENLAVIA.Communication.ITF_RENLAVIA_ST_COMM_IO
    {
        private RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification identification;
        private ControllerComm.class_ControllerCommunication ControllerComm;

        private RENLAVIA_ARRAY_OF_BYTE mvarDigitalInputs;
        private RENLAVIA_ARRAY_OF_BYTE mvarDigitalOutputs;
        private RENLAVIA_ARRAY_OF_BYTE mvarDigitalOutputs_Set;
        private RENLAVIA_ARRAY_OF_BYTE mvarDigitalOutputs_Mask;
        private RENLAVIA_ARRAY_OF_WORD mvarAnalogInputs;
        private RENLAVIA_ARRAY_OF_WORD mvarAnalogOutputs;

        private ST_BaseAddress mvarBaseAddress = new ST_BaseAddress();
        internal delegateBaseAddressChanged onBaseAddressChanged;

        /// <summary>
        /// Fixed at 20 bytes or 8 words whatever the identification says.
        /// </summary>
        private RENLAVIA_ARRAY_OF_BYTE_Dummy _DigitalInputs_ForceSet = new RENLAVIA_ARRAY_OF_BYTE_Dummy(1, 20);
        private RENLAVIA_ARRAY_OF_BYTE_Dummy _DigitalInputs_ForceMask = new RENLAVIA_ARRAY_OF_BYTE_Dummy(1, 20);
        private RENLAVIA_ARRAY_OF_BYTE_Dummy _DigitalOutputs_ForceSet = new RENLAVIA_ARRAY_OF_BYTE_Dummy(1, 20);
        private RENLAVIA_ARRAY_OF_BYTE_Dummy _DigitalOutputs_ForceMask = new RENLAVIA_ARRAY_OF_BYTE_Dummy(1, 20);
        private RENLAVIA_ARRAY_OF_BYTE_Dummy _DigitalOutputs_ForceValue = new RENLAVIA_ARRAY_OF_BYTE_Dummy(1, 20);
        private RENLAVIA_ARRAY_OF_WORD_Dummy _AnalogInputs_ForceValue = new RENLAVIA_ARRAY_OF_WORD_Dummy(1, 8);
        private RENLAVIA_ARRAY_OF_WORD_Dummy _AnalogOutputs_SetValue = new RENLAVIA_ARRAY_OF_WORD_Dummy(1, 8);
        private RENLAVIA_ARRAY_OF_WORD_Dummy _AnalogOutputs_ForceValue = new RENLAVIA_ARRAY_OF_WORD_Dummy(1, 8);
        #region Konstruktoren

        /// <summary>
        /// Sizes the six mapped arrays from the identification and subscribes the handler; Size
        /// stays 0 until BaseAddress is set.
        /// </summary>
        public RENLAVIA_ST_COMM_IO(RENLAVIA.PD3Ctrl_Identification_V3.ITF_RENLAVIA_ST_Identification Identification)
        {
            this.identification = Identification;
            this.mvarDigitalInputs = new RENLAVIA_ARRAY_OF_BYTE(1, Identification.uiMaxNrOfDigitalInputs);
            this.mvarDigitalOutputs = new RENLAVIA_ARRAY_OF_BYTE(1, Identification.uiMaxNrOfDigitalOutputs);
            this.mvarDigitalOutputs_Set = new RENLAVIA_ARRAY_OF_BYTE(1, Identification.uiMaxNrOfDigitalOutputs);
            this.mvarDigitalOutputs_Mask = new RENLAVIA_ARRAY_OF_BYTE(1, Identification.uiMaxNrOfDigitalOutputs);
            this.mvarAnalogInputs = new RENLAVIA_ARRAY_OF_WORD(1, Identification.uiMaxNrOfAnalogInputs);
            this.mvarAnalogOutputs = new RENLAVIA_ARRAY_OF_WORD(1, Identification.uiMaxNrOfAnalogOutputs);
            onBaseAddressChanged += new delegateBaseAddressChanged(baseAddressChanged);
        }

        /// <summary>
        /// Recomputes offsets from the array bounds. A byte array takes (Max + 1) / 2 registers,
        /// two bytes per register rounded up, so 21 inputs take 11 registers and 20 take 10. A word
        /// array takes one register per element.
        /// </summary>
        private void baseAddressChanged(ST_BaseAddress value)
        {
            if (value == null) return;
            if (value.Address < 0) return;
            if (value.Offset < 0) return;
            mvarBaseAddress = value;
            mvarDigitalInputs.BaseAddress = value.Clone(00);
            mvarDigitalOutputs.BaseAddress = mvarDigitalInputs.BaseAddress.Clone((DigitalInputs.Max[0] + 1) / 2);
            mvarDigitalOutputs_Set.BaseAddress = mvarDigitalOutputs.BaseAddress.Clone((DigitalOutputs.Max[0] + 1) / 2);
            mvarDigitalOutputs_Mask.BaseAddress = mvarDigitalOutputs_Set.BaseAddress.Clone((DigitalOutputs_Set.Max[0] + 1) / 2);
            mvarAnalogInputs.BaseAddress = mvarDigitalOutputs_Mask.BaseAddress.Clone((DigitalOutputs_Mask.Max[0] + 1) / 2);
            // AnalogOutputs starts AnalogInputs.Max registers after AnalogInputs, one register per
            // word.
            mvarAnalogOutputs.BaseAddress = mvarAnalogInputs.BaseAddress.Clone(AnalogInputs.Max[0]);
            // Uses the identification counts with the same rounding. With 20 digital inputs and
            // outputs and 8 analog channels each way it gives 4 * 10 + 8 + 8 = 56, matching the
            // iIOSize the COMM block reserves.
            Size = (identification.uiMaxNrOfDigitalInputs + 1) / 2
                 + (identification.uiMaxNrOfDigitalOutputs + 1) / 2
                 + (identification.uiMaxNrOfDigitalOutputs + 1) / 2
                 + (identification.uiMaxNrOfDigitalOutputs + 1) / 2
                 + identification.uiMaxNrOfAnalogInputs
                 + identification.uiMaxNrOfAnalogOutputs;
        }

        public RENLAVIA_ST_COMM_IO()
        {
            this.mvarDigitalInputs = new RENLAVIA_ARRAY_OF_BYTE(1, 20);
            this.mvarDigitalOutputs = new RENLAVIA_ARRAY_OF_BYTE(1, 20);
            this.mvarDigitalOutputs_Set = new RENLAVIA_ARRAY_OF_BYTE(1, 20);
            this.mvarDigitalOutputs_Mask = new RENLAVIA_ARRAY_OF_BYTE(1, 20);
            this.mvarAnalogInputs = new RENLAVIA_ARRAY_OF_WORD(1, 8);
            this.mvarAnalogOutputs = new RENLAVIA_ARRAY_OF_WORD(1, 8);
            // The 56 registers match the fixed offsets in the BaseAddress setter and the iIOSize
            // of the COMM block.
            this.Size = (20 / 2) + (20 / 2) + (20 / 2) + (20 / 2) + 8 + 8;
        }

        #endregion Konstruktoren

        #region RENLAVIA_IData Implementierung

        /// <summary>
        /// Wires only the six mapped arrays; the force and set-value arrays get no communication
        /// object.
        /// </summary>
        public void SetComm(ControllerComm.class_ControllerCommunication ComObject)
        {
            this.ControllerComm = ComObject;
            this.mvarDigitalInputs.SetComm(this.ControllerComm);
            this.mvarDigitalOutputs.SetComm(this.ControllerComm);
            this.mvarDigitalOutputs_Set.SetComm(this.ControllerComm);
            this.mvarDigitalOutputs_Mask.SetComm(this.ControllerComm);
            this.mvarAnalogInputs.SetComm(this.ControllerComm);
            this.mvarAnalogOutputs.SetComm(this.ControllerComm);
        }

        #region  Interface

        [Browsable(false)]
        public ST_BaseAddress BaseAddress
        {
            get { return mvarBaseAddress; }
            // The fixed offsets assume the 20/8 defaults: 10 registers per byte array and 8 for
            // the analog inputs. The handler replaces them when it is subscribed.
            set
            {
                if (value == null) return;
                if (value.Address < 0) return;
                if (value.Offset < 0) return;
                mvarBaseAddress = value;
                mvarDigitalInputs.BaseAddress = value.Clone(0);
                mvarDigitalOutputs.BaseAddress = value.Clone(10);
                mvarDigitalOutputs_Set.BaseAddress = value.Clone(20);
                mvarDigitalOutputs_Mask.BaseAddress = value.Clone(30);
                mvarAnalogInputs.BaseAddress = value.Clone(40);
                mvarAnalogOutputs.BaseAddress = value.Clone(48);
                if (onBaseAddressChanged != null) onBaseAddressChanged(value);
            }
        }

        [Browsable(false)]
        public int Size { get; private set; }

        [Browsable(false)]
        public ET_ReadType ReadType
        {
            // Keyed by the ID carried in this block's base address, which comes from the parent's
            // Clone.
            get { return (RENLAVIA.Communication.ET_ReadType)this.ControllerComm[mvarBaseAddress.ID]; }
            set { this.ControllerComm[mvarBaseAddress.ID] = (global::ControllerComm.class_ControllerCommunication.enumReadType)value; }
        }

        [Browsable(false)]
        public ET_WriteType WriteType
        {
            get { return (RENLAVIA.Communication.ET_WriteType)this.ControllerComm.get_WriteType(mvarBaseAddress.ID); }
            set { this.ControllerComm.set_WriteType(mvarBaseAddress.ID, (global::ControllerComm.class_ControllerCommunication.enumWriteType)value); }
        }

        #endregion Interface

        #endregion RENLAVIA_IData Implementierung
        #region Interface
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs
        {
            get { return mvarDigitalInputs; }
            // Same direct-cast rule as the other setters. A replacement array keeps its own
            // address and communication object.
            set { mvarDigitalInputs = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs
        {
            get { return mvarDigitalOutputs; }
            set { mvarDigitalOutputs = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_Set
        {
            get { return mvarDigitalOutputs_Set; }
            set { mvarDigitalOutputs_Set = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_Mask
        {
            get { return mvarDigitalOutputs_Mask; }
            set { mvarDigitalOutputs_Mask = (RENLAVIA_ARRAY_OF_BYTE)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_WORD AnalogInputs
        {
            get { return mvarAnalogInputs; }
            set { mvarAnalogInputs = (RENLAVIA_ARRAY_OF_WORD)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs
        {
            get { return mvarAnalogOutputs; }
            set { mvarAnalogOutputs = (RENLAVIA_ARRAY_OF_WORD)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs_ForceSet
        {
            get { return _DigitalInputs_ForceSet; }
            // Requires the dummy type; a regular RENLAVIA_ARRAY_OF_BYTE passed here throws
            // InvalidCastException.
            set { _DigitalInputs_ForceSet = (RENLAVIA_ARRAY_OF_BYTE_Dummy)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalInputs_ForceMask
        {
            get { return _DigitalInputs_ForceMask; }
            set { _DigitalInputs_ForceMask = (RENLAVIA_ARRAY_OF_BYTE_Dummy)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceSet
        {
            get { return _DigitalOutputs_ForceSet; }
            set { _DigitalOutputs_ForceSet = (RENLAVIA_ARRAY_OF_BYTE_Dummy)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceMask
        {
            get { return _DigitalOutputs_ForceMask; }
            set { _DigitalOutputs_ForceMask = (RENLAVIA_ARRAY_OF_BYTE_Dummy)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_BYTE DigitalOutputs_ForceValue
        {
            get { return _DigitalOutputs_ForceValue; }
            set { _DigitalOutputs_ForceValue = (RENLAVIA_ARRAY_OF_BYTE_Dummy)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_WORD AnalogInputs_ForceValue
        {
            get { return _AnalogInputs_ForceValue; }
            set { _AnalogInputs_ForceValue = (RENLAVIA_ARRAY_OF_WORD_Dummy)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs_SetValue
        {
            get { return _AnalogOutputs_SetValue; }
            set { _AnalogOutputs_SetValue = (RENLAVIA_ARRAY_OF_WORD_Dummy)value; }
        }
        public RENLAVIA.Communication.ITF_RENLAVIA_ARRAY_OF_WORD AnalogOutputs_ForceValue
        {
            get { return _AnalogOutputs_ForceValue; }
            set { _AnalogOutputs_ForceValue = (RENLAVIA_ARRAY_OF_WORD_Dummy)value; }
        }
        #endregion
    }
    #endregion Process Communication
    #endregion okay
}        // end of namespace PD3Ctrl_V2
