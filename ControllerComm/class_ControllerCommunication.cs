/*
 * Keeps a local image of Modbus registers per unit ID and synchronises it with one device through
 * class_ModbusTCPIP. AddVariableRange records read blocks and sizes each unit's image; Update
 * optimises the blocks, sends queued writes and write-once blocks, then reads continuous and
 * read-once blocks into the image. Typed GetValue_ and SetValue_ methods convert .NET values to
 * and from 16-bit words; setters patch the image and queue the words in the WriteData ring via
 * AddToWriteData. Pending writes are copied over fresh reads that cover their start address.
 * Diagnostics, logging and file save and load surround this cycle.
 */
#pragma warning disable CS0108
#pragma warning disable CS0169
#pragma warning disable CS0067
#pragma warning disable CS0162
#pragma warning disable CS0168
#pragma warning disable CS0219
#pragma warning disable CS0414
#pragma warning disable CS1030
#pragma warning disable CS1591
#pragma warning disable CS1574

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ControllerComm
{
    /// <summary>
    /// One instance talks to one device address and port. The per-unit arrays are indexed by 1 +
    /// UnitID, so unit -1 (used by the short overloads) lands at index 0 and unit 255 at index 256.
    /// </summary>
    public class class_ControllerCommunication
    {
        public delegate void OnNewMessageEventHandler(string Msg);
        /// <summary>
        /// Raised only when EnableUpdateLoggingEvent is set. It carries connect and disconnect
        /// notes, range optimisation notes, one line per sent write and the text of failed writes.
        /// </summary>
        public event OnNewMessageEventHandler OnNewMessage;
        public delegate void OnNewLoggingEventHandler(string Msg);
        public event OnNewLoggingEventHandler OnNewLogging;
        public delegate void OnErrorEventHandler(string Msg);
        /// <summary>
        /// Raised from Update when a write-once block or a read block fails, with the unit, address
        /// and size in the text; queued-write failures only go to logging and diagnostics.
        /// </summary>
        public event OnErrorEventHandler OnError;

        /// <summary>
        /// Backing field for modbus. It is created in the constructor and only replaced through the
        /// property setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private class_ModbusTCPIP _modbus;
        private class_ModbusTCPIP modbus
        {
            get
            {
                return _modbus;
            }
            // The Synchronized attribute makes assignments take a lock on this instance; reads
            // through the getter take no lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _modbus = value;
            }
        }

        /// <summary>
        /// Only used by the Name property; it plays no part in communication.
        /// </summary>
        string mvarName;
        string mvarIPAddress;
        /// <summary>
        /// Unit ID handed to class_ModbusTCPIP on Connect, 255 from the constructor. The range,
        /// read, write and value methods pass their own UnitID per call instead.
        /// </summary>
        int mvarUnitID;
        /// <summary>
        /// TCP port, 502 from the constructor, copied into modbus.ServerPort on Connect.
        /// </summary>
        int mvarPort;

        /// <summary>
        /// Continuous blocks are read on every Update. ReadOnce blocks are read until one read
        /// succeeds and are then set to None. None blocks are skipped by the read pass.
        /// </summary>
        public enum enumReadType : int
        {
            Continuous,
            ReadOnce,
            None
        }

        /// <summary>
        /// Mode per channel ID. UpdateOnChange lets AddToWriteData queue changes for that channel;
        /// WriteOnce makes Update send the whole block from the image once and then set the mode to
        /// None; None makes AddToWriteData refuse writes for IDs above 0.
        /// </summary>
        public enum enumWriteType : int
        {
            UpdateOnChange,
            WriteOnce,
            None
        }

        /// <summary>
        /// One read block: Address is the first register, Size the count, ID the channel used for
        /// write modes and per-channel diagnostics.
        /// </summary>
        private struct typeVarRange
        {
            public int ID;
            public int UnitID;
            public long Address;
            public int Size;
            public enumReadType ReadType;
        }
        /// <summary>
        /// One-based list of read blocks; element 0 is never used and NrOfVarLocations is the count
        /// in use. OptimageVariableRanges reorders, merges and splits it in place.
        /// </summary>
        private typeVarRange[] VarLocations;

        /// <summary>
        /// Indexed directly by channel ID; ID 0 is the channel of the short AddVariableRange
        /// overloads.
        /// </summary>
        private enumWriteType[] WriteTypes;

        /// <summary>
        /// For each PLC channel ID we counting if a read or write event is executed. For this we add an ID to the VariableRange for connecting reading and writing
        /// at the variable level. All variables with the same ID are therefore using the same counter as a channel. The diagnostics stored here are the sum of the received
        /// and transmitted messages.
        /// </summary>
        private ChannelDiagnosticData[] DiagnosticDataPerID;

        /// <summary>
        /// Used with two meanings: the largest register count of one read block after splitting,
        /// and the byte budget of one optimised write batch. Default 120, clamped to 1..5000 by
        /// MaximumFrameLength.
        /// </summary>
        int mvarMaxFrameLength;
        /// <summary>
        /// Number of blocks in VarLocations; grows on AddVariableRange and on splitting, shrinks on
        /// merging.
        /// </summary>
        int NrOfVarLocations;
        /// <summary>
        /// Register image for one unit: element k holds register values_startaddress + k. The array
        /// has nrofvalues + 1 elements, so the accessors' check ra &gt; nrofvalues still lets ra
        /// equal nrofvalues.
        /// </summary>
        private struct typeData
        {
            public long[] values;
            public int nrofvalues;
        }
        /// <summary>
        /// 258 entries indexed by 1 + UnitID. An entry whose unit never got a range keeps a null
        /// values array, which Readvalues, Writevalues and the file methods test for.
        /// </summary>
        private typeData[] valueData;
        /// <summary>
        /// Lowest register of each unit's image, indexed by 1 + UnitID. The accessors subtract it
        /// from a register address to get the index into valueData.
        /// </summary>
        private long[] values_startaddress;
        /// <summary>
        /// Highest register covered by any range of the unit; together with values_startaddress it
        /// gives nrofvalues.
        /// </summary>
        private long[] values_maxaddress;
        /// <summary>
        /// Set while a connected Update runs; a second call during that time returns false at once
        /// instead of running another cycle.
        /// </summary>
        private bool update_busy;
        /// <summary>
        /// Set by AddVariableRange and MaximumFrameLength; the next connected Update then rebuilds
        /// the block list in OptimageVariableRanges and clears it.
        /// </summary>
        private bool VariableRangeChanged;

        /// <summary>
        /// One queued write. Values is one-based with room for 120 values; Ignore marks an entry
        /// superseded by a newer write of the same unit, address and count; Succes and ID are
        /// filled but not read in this class.
        /// </summary>
        private struct typeWriteData
        {
            public int ID;
            public int UnitID;
            public long Address;
            public long[] Values;
            public byte NrOfValues;
            public bool Succes;
            public bool Ignore;
        }
        /// <summary>
        /// Highest slot number of the WriteData ring; slots 1..5000 are used and slot 0 is skipped
        /// when the index wraps.
        /// </summary>
        private const int MAXWRITEDATA = 5000;
        /// <summary>
        /// Largest value count of one queued write and of one direct read or write chunk; it also
        /// sizes each slot's Values array.
        /// </summary>
        private const int MAXNROFVARSTOREAD = 120;
        /// <summary>
        /// Ring of pending writes. The queue is empty when WriteData_Actual equals WriteData_Next;
        /// entries run from WriteData_Actual + 1 up to, but not including, WriteData_Next, wrapping
        /// from 5000 to 1.
        /// </summary>
        private typeWriteData[] WriteData;
        /// <summary>
        /// Slot of the last write that was sent or skipped. A send pass only moves it forward after
        /// success, so a failed write stays queued for the next Update.
        /// </summary>
        private int WriteData_Actual;
        /// <summary>
        /// Slot that the next queued write fills; 0 until the first write is queued, after which it
        /// is always between 1 and 5000.
        /// </summary>
        private int WriteData_Next;
        /// <summary>
        /// Copy of WriteData_Next taken at the start of a send pass, so writes queued while sending
        /// wait for the next Update; reset to 0 when the pass ends.
        /// </summary>
        private int WriteData_Lock;

        public int BasePointer;

        /// <summary>
        /// Gates the OnNewLogging event; it is independent of the file logging flags.
        /// </summary>
        private bool bEnableUpdateLoggingEvent;

        /// <summary>
        /// When true, OptimageVariableRanges merges neighbouring blocks of the same unit and read
        /// mode; true from the constructor.
        /// </summary>
        private bool bAllowLocationCombination;

        /// <summary>
        /// Chooses UpdateWriteData_Optimised, which packs queued writes into batches, over
        /// UpdateWriteData_Classic, which sends one request per queued write.
        /// </summary>
        private bool bEnableOptimisedCommunication;

        /// <summary>
        /// Rises by one each time the first block of the list is read successfully, so it grows
        /// once per good Update; Disconnect resets it to 0.
        /// </summary>
        private int mvarConnectionCounter;
        /// <summary>
        /// Returns the counter boxed as object.
        /// </summary>
        public object ConnectionCounter
        {
            get
            {
                return mvarConnectionCounter;
            }
        }
        /// <summary>
        /// Highest entry index of WriteDataBuffer; entries are one-based.
        /// </summary>
        private const int MAXWRITEDATABUFFER = 500;
        /// <summary>
        /// Batch being built by UpdateWriteData_Optimised and handed to modbus.WriteValuesOptimised
        /// with the number of used entries.
        /// </summary>
        private class_ModbusTCPIP.typeOptimisedWriteData[] WriteDataBuffer;

        /// <summary>
        /// Backing field of ID. ClearVariableRanges resets it to 0 when it is above 100.
        /// </summary>
        private int _lastID;
        /// <summary>
        /// Tick count at the end of the previous connected Update; 0 until then, which is why the
        /// cycle time is only recorded from the second Update on.
        /// </summary>
        private int lastTime;
        /// <summary>
        /// Counts of the current Update per channel ID; they are folded into DiagnosticDataPerID at
        /// the end of the cycle.
        /// </summary>
        private ChannelDiagnosticData[] localDiagnosticDataPerID;

        /// <summary>
        /// Sets up the fixed-size arrays and defaults that every other method indexes into; nothing
        /// is sent until Connect and Update are called.
        /// </summary>
        public class_ControllerCommunication()
        {
            modbus = new class_ModbusTCPIP();
            // Sizes follow the 1 + UnitID indexing: unit IDs -1..255 map to 0..256.
            valueData = new typeData[258];
            values_startaddress = new long[257];
            values_maxaddress = new long[257];
            // 5001 slots so that indexes 1..MAXWRITEDATA are valid.
            WriteData = new typeWriteData[5001];
            bEnableUpdateLoggingEvent = false;
            bAllowLocationCombination = true;     // default op true

            bEnableOptimisedCommunication = false;

            connecting = false;

            lastTime = 0;

            int i;
            // Each slot owns a 121-element Values array, index 0 unused, giving room for
            // MAXNROFVARSTOREAD values per queued write.
            for (i = 0; i <= MAXWRITEDATA; i++)
                WriteData[i].Values = new long[121];

            // Buffer entries get their values arrays only when a batch is built, where they point
            // at the Values array of a WriteData slot.
            WriteDataBuffer = new class_ModbusTCPIP.typeOptimisedWriteData[MAXWRITEDATABUFFER + 1];

            mvarMaxFrameLength = MAXNROFVARSTOREAD;
            mvarUnitID = 255;
            mvarPort = 502;
            // Creates the empty VarLocations, WriteTypes and DiagnosticDataPerID arrays that the
            // indexer, Update and AddVariableRange rely on.
            ClearVariableRanges();
            _diagnostics = new DiagnosticsData();
        }

        /// <summary>
        /// Runs the parameterless constructor first, then stores the name.
        /// </summary>
        public class_ControllerCommunication(string name) : this()
        {
            mvarName = name;
        }

        public string Name
        {
            get
            {
                {
                    return mvarName;
                }
            }

            set
            {
                {
                    mvarName = value;
                }
            }
        }

        /// <summary>
        /// Device address; it is copied into modbus.ServerAddress on the next Connect.
        /// </summary>
        public string IPAddress
        {
            get
            {
                {
                    return mvarIPAddress;
                }
            }

            set
            {
                {
                    // Changes while connected are dropped without notice, so the connection in use
                    // never changes under a running cycle.
                    if (!modbus.Connected)
                        mvarIPAddress = value;
                }
            }
        }

        /// <summary>
        /// Port as text; the setter converts with Conversions.ToInteger, which throws for text that
        /// is not a number.
        /// </summary>
        public string Port
        {
            get
            {
                {
                    return mvarPort.ToString();
                }
            }

            set
            {
                {
                    if (!modbus.Connected)
                        mvarPort = Conversions.ToInteger(value);
                }
            }
        }

        /// <summary>
        /// The checked cast cannot fail for values stored by this class, since the setter only
        /// takes a byte and the default is 255.
        /// </summary>
        public byte UnitID
        {
            get
            {
                {
                    return checked((byte)mvarUnitID);
                }
            }

            set
            {
                {
                    if (!modbus.Connected)
                        mvarUnitID = value;
                }
            }
        }

        /// <summary>
        /// Passed straight through to class_ModbusTCPIP; this class adds no timeout handling of its
        /// own.
        /// </summary>
        public long TimeOut
        {
            get
            {
                {
                    return modbus.TimeOut;
                }
            }

            set
            {
                {
                    modbus.TimeOut = value;
                }
            }
        }

        public bool EnableUpdateLoggingEvent
        {
            get
            {
                {
                    return bEnableUpdateLoggingEvent;
                }
            }

            set
            {
                {
                    bEnableUpdateLoggingEvent = value;
                }
            }
        }

        public bool AllowLocationCombination
        {
            get
            {
                {
                    return bAllowLocationCombination;
                }
            }

            set
            {
                {
                    bAllowLocationCombination = value;
                }
            }
        }



        public bool EnableOptimisedCommunication
        {
            get
            {
                {
                    return bEnableOptimisedCommunication;
                }
            }

            set
            {
                {
                    bEnableOptimisedCommunication = value;
                }
            }
        }

        /// <summary>
        /// Values below 1 become 1 and values above 5000 become 5000, and the block list is rebuilt
        /// at the next Update so the new limit applies to read blocks.
        /// </summary>
        public int MaximumFrameLength
        {
            get
            {
                {
                    return mvarMaxFrameLength;
                }
            }

            set
            {
                {
                    mvarMaxFrameLength = value;
                    if (mvarMaxFrameLength < 1)
                        mvarMaxFrameLength = 1;
                    if (mvarMaxFrameLength > MAXWRITEDATA)
                        mvarMaxFrameLength = MAXWRITEDATA;
                    VariableRangeChanged = true;
                }
            }
        }

        /// <summary>
        /// Combined read mode of all blocks with this channel ID. ReadOnce wins over None, and None
        /// wins over Continuous; an ID with no block reports Continuous. Example: blocks Continuous
        /// and None give None, blocks None and ReadOnce give ReadOnce.
        /// </summary>
        [IndexerName("ReadType")]
        public enumReadType this[int ID]
        {
            get
            {
                {
                    enumReadType iIndex = enumReadType.Continuous;
                    int count = NrOfVarLocations;
                    // After optimisation a merged block keeps only the lower block's ID, so IDs of
                    // absorbed blocks are no longer found here.
                    for (int i = 1; i <= count; i++)
                    {
                        if (VarLocations[i].ID == ID)
                        {
                            if (VarLocations[i].ReadType == enumReadType.ReadOnce)
                                iIndex = enumReadType.ReadOnce;
                            if (VarLocations[i].ReadType == enumReadType.None)
                                if ((iIndex != enumReadType.ReadOnce))
                                    iIndex = enumReadType.None;
                        }
                    }

                    return iIndex;
                }
            }

            // Sets every block with this ID; setting ReadOnce makes the next Update read those
            // blocks once more.
            set
            {
                {
                    int count = NrOfVarLocations;
                    for (int i = 1; i <= count; i++)
                    {
                        if (VarLocations[i].ID == ID)
                            VarLocations[i].ReadType = value;
                    }
                }
            }
        }

        /// <summary>
        /// An ID past the end of WriteTypes returns the enum default, UpdateOnChange, because it is
        /// the first member.
        /// </summary>
        public enumWriteType get_WriteType(int ID)
        {
            enumWriteType WriteTypeRet = default;
            {
                if (ID > WriteTypes.Length - 1)
                {
                }
                else
                    WriteTypeRet = WriteTypes[ID];

                return WriteTypeRet;
            }
        }

        /// <summary>
        /// Wordt gebruikt om toegang te krijgen tot de diagnosedata per communicatie kanaal.
        /// </summary>
        public ChannelDiagnosticData get_Diagnostics(int ID)
        {
            // ID 0 and IDs past the end return a new empty object that is not stored, so counters
            // written to it are lost.
            if (ID <= 0) return new ChannelDiagnosticData();
            if (ID > DiagnosticDataPerID.Length - 1) return new ChannelDiagnosticData();
            return DiagnosticDataPerID[ID];
        }


        /// <summary>
        /// IDs past the end are ignored. Setting WriteOnce here makes the next Update send the
        /// blocks of that ID from the image.
        /// </summary>
        public void set_WriteType(int ID, enumWriteType Value)
        {
            {
                if (ID > WriteTypes.Length - 1)
                    return;
                WriteTypes[ID] = Value;
            }
        }

        /// <summary>
        /// Created in the constructor; Update, the write passes and AddErrorToDiagnostics write
        /// into it.
        /// </summary>
        private DiagnosticsData _diagnostics = null;

        /// <summary>
        /// Geef toegang tot de diagnose van de device algemeen.
        /// </summary>
        public DiagnosticsData Diagnostics
        {
            get
            {
                return _diagnostics;
            }
        }


        /// <summary>
        /// Unieke ID binnen de applicatie om de device toe te kunnen wijzen aan een diagnose.
        /// </summary>
        public int ID
        {
            // Not read by the communication code; ClearVariableRanges only resets it when it is
            // above 100.
            get { return _lastID; }
            set { _lastID = value; }
        }

        /// <summary>
        /// Copies the stored address, port and unit into modbus and starts a background thread to
        /// connect, then returns at once. Callers have to wait for Connected() before Update does
        /// any work, because Update returns false while not connected.
        /// </summary>
        public void Connect()
        {
            // While an earlier attempt is still running, the call is ignored so only one
            // connection thread exists at a time.
            if (connecting) return;

            modbus.ServerAddress = mvarIPAddress;
            modbus.ServerPort = mvarPort;
            modbus.UnitID = checked((byte)mvarUnitID);
            modbus.MessageBytesEvent = true;
            connecting = true;
            // The thread runs connectToDevice, which clears connecting when the attempt returns.
            System.Threading.Thread connectThread = new System.Threading.Thread(connectToDevice);
            connectThread.Name = "DeviceConnectionThread";
            connectThread.Start();

            if ((bEnableUpdateLoggingEvent))
            {
                var argMsg = "V1.0 : Connect to " + mvarIPAddress + ", port " + mvarPort;
                OnNewLogging?.Invoke(argMsg);
            }
        }

        /// <summary>
        /// Runs on the connection thread. The diagnostics counter counts attempts, since it rises
        /// whether or not the connection succeeded.
        /// </summary>
        private void connectToDevice()
        {
            System.Threading.Thread.Sleep(10);
            modbus.ConnectToDevice();
            _diagnostics.ConnectionCounter++;
            connecting = false;
        }


        /// <summary>
        /// Resets the good-read counter but leaves the diagnostics and the write queue as they are,
        /// so pending writes are sent after the next connect.
        /// </summary>
        public void Disconnect()
        {
            modbus.Disconnect();
            if ((bEnableUpdateLoggingEvent))
            {
                var argMsg1 = "Disconnect";
                OnNewLogging?.Invoke(argMsg1);
            }

            mvarConnectionCounter = 0;
        }

        public bool Connected()
        {
            return modbus.Connected;
        }

        /// <summary>
        /// Empties the block list and the per-ID tables but keeps the unit images and their bounds;
        /// the next AddVariableRange call sees NrOfVarLocations == 1 and resets the bounds of its
        /// unit.
        /// </summary>
        public void ClearVariableRanges()
        {
            NrOfVarLocations = 0;
            VarLocations = new typeVarRange[NrOfVarLocations + 1];
            WriteTypes = new enumWriteType[0 + 1];
            DiagnosticDataPerID = new ChannelDiagnosticData[0 + 1];
            if ((_lastID > 100))
                _lastID = 0;
        }

        /// <summary>
        /// Registers a block for unit -1 and channel 0 with write-on-change enabled; unit -1 uses
        /// index 0 of the per-unit arrays.
        /// </summary>
        public bool AddVariableRange(int Address, int Size, bool AutoRead = true)
        {
            return AddVariableRange(0, -1, (long)Address, (long)Size, AutoRead, true);
        }

        /// <summary>
        /// Same as above for a given unit, still channel 0 and write-on-change enabled.
        /// </summary>
        public bool AddVariableRange(int UnitID, int Address, int Size, bool AutoRead = true)
        {
            return AddVariableRange(0, UnitID, (long)Address, (long)Size, AutoRead, true);
        }

        /// <summary>
        /// Channel 0 with the write mode chosen by WriteOnChange.
        /// </summary>
        public bool AddVariableRange(int UnitID, long Address, long Size, bool AutoRead, bool WriteOnChange)
        {
            return AddVariableRange(0, UnitID, Address, Size, AutoRead, WriteOnChange);
        }

        /// <summary>
        /// Appends one block, sets the channel's write mode, widens the unit's image bounds and
        /// grows its image, and flags the list for re-optimisation. It always returns true.
        /// </summary>
        public bool AddVariableRange(int ID, int UnitID, long Address, long Size, bool AutoRead, bool WriteOnChange)
        {
            {
                NrOfVarLocations += 1;
                // Grows the list by one and keeps existing entries; the new block goes at the new
                // last index.
                VarLocations = (typeVarRange[])Utils.CopyArray(VarLocations, new typeVarRange[NrOfVarLocations + 1]);
                VarLocations[NrOfVarLocations].ID = ID;
                VarLocations[NrOfVarLocations].UnitID = UnitID;
                VarLocations[NrOfVarLocations].Address = Address;
                VarLocations[NrOfVarLocations].Size = checked((int)Size);
                // A block that is not auto-read is still read once by the next Update.
                VarLocations[NrOfVarLocations].ReadType = enumReadType.ReadOnce;
                if (AutoRead)
                    VarLocations[NrOfVarLocations].ReadType = enumReadType.Continuous;
                // WriteTypes and DiagnosticDataPerID are indexed directly by channel ID and grow
                // to ID+2 entries. The short overloads use ID 0, the channel without counters.
                if (WriteTypes.Length < ID + 1)
                {
                    WriteTypes = (enumWriteType[])Utils.CopyArray(WriteTypes, new enumWriteType[(ID + 1) + 1]);
                }

                // When the table grows, every entry including the old ones is replaced by a new
                // object, so channel totals gathered so far are reset.
                if (DiagnosticDataPerID.Length < ID + 1)
                {
                    DiagnosticDataPerID = (ChannelDiagnosticData[])Utils.CopyArray(DiagnosticDataPerID, new ChannelDiagnosticData[(ID + 1) + 1]);
                    for (int i = 0; i <= ID + 1; i++)
                        DiagnosticDataPerID[i] = new ChannelDiagnosticData();
                }

                // The mode is per channel, so the last block added for an ID decides its write
                // mode.
                WriteTypes[ID] = enumWriteType.None;
                if (WriteOnChange)
                    WriteTypes[ID] = enumWriteType.UpdateOnChange;
                // The very first block sets the unit's bounds outright. Later blocks only widen
                // them, so a unit whose first block is not the first in the list keeps its earlier
                // start, 0 if it was never set. Example: unit -1 at 100 size 10, then unit 1 at
                // 200 size 5, gives unit 1 a start of 0 and a maximum of 204.
                if (NrOfVarLocations == 1)
                {
                    values_startaddress[1 + UnitID] = VarLocations[NrOfVarLocations].Address;
                    checked { values_maxaddress[1 + UnitID] = VarLocations[NrOfVarLocations].Address + VarLocations[NrOfVarLocations].Size - 1L; }
                }
                else
                {
                    if (values_startaddress[1 + UnitID] > VarLocations[NrOfVarLocations].Address)
                        values_startaddress[1 + UnitID] = VarLocations[NrOfVarLocations].Address;
                    if ((values_maxaddress[1 + UnitID] < VarLocations[NrOfVarLocations].Address + VarLocations[NrOfVarLocations].Size - 1L))
                        checked { values_maxaddress[1 + UnitID] = VarLocations[NrOfVarLocations].Address + VarLocations[NrOfVarLocations].Size - 1L; }
                }

                VariableRangeChanged = true;
                // Image length from the bounds. Example: start 100, max 119 gives 20 values and an
                // array of 21; CopyArray keeps the values already stored, so a grown image keeps
                // its contents at the same indexes only while the start does not move.
                checked { valueData[1 + UnitID].nrofvalues = (int)(values_maxaddress[1 + UnitID] - values_startaddress[1 + UnitID] + 1L); }
                valueData[1 + UnitID].values = (long[])Utils.CopyArray(valueData[1 + UnitID].values, new long[valueData[1 + UnitID].nrofvalues + 1]);
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the block list in three steps: sort by unit and address, merge close blocks,
        /// and split blocks longer than the frame length. Update calls it before any transfer when
        /// the list has changed.
        /// </summary>
        private void OptimageVariableRanges()
        {
            int i, j;
            bool bChange, bNeedUpgrade;
            typeVarRange TmpVar;

            // Bubble sort; bChange turns false when a pass swaps anything, and the passes repeat
            // until one pass makes no swap.
            do
            {
                bChange = true;
                checked
                {
                    int last = NrOfVarLocations - 1;
                    for (i = 1; i <= last; i++)
                    {
                        bNeedUpgrade = false;
                        // Unit first, then address, so blocks of one unit end up next to each
                        // other as the merge step requires.
                        if (VarLocations[i].UnitID > VarLocations[i + 1].UnitID)
                            bNeedUpgrade = true;
                        if (((VarLocations[i].UnitID == VarLocations[i + 1].UnitID) & VarLocations[i].Address > VarLocations[i + 1].Address))
                            bNeedUpgrade = true;
                        if (bNeedUpgrade)
                        {
                            TmpVar = VarLocations[i];
                            VarLocations[i] = VarLocations[i + 1];
                            VarLocations[i + 1] = TmpVar;
                            bChange = false;
                        }
                    }
                }
            }
            while (!(bChange));
            checked
            {
                // Walks from the last block down so removing an entry does not shift the ones
                // still to be checked below it.
                if ((bAllowLocationCombination))
                {
                    i = NrOfVarLocations;
                    while (i > 1)
                    {
                        // Ranges on the same unit are merged when the gap between the end of one
                        // and the start of the next is under 10 registers. For example, 100 (size
                        // 10) and 115 (size 5) have a gap of 115-100-10 = 5, so they become 100
                        // with size 20. Overlapping ranges have a negative gap and are merged too.
                        // Only ranges with the same read mode are merged, as the merged range keeps
                        // the lower range's read mode and ID.
                        if (VarLocations[i].UnitID == VarLocations[i - 1].UnitID & VarLocations[i].ReadType == VarLocations[i - 1].ReadType & VarLocations[i].Address - VarLocations[i - 1].Address - VarLocations[i - 1].Size < 10L)
                        {
                            // The merged size runs from the lower start to the end of whichever
                            // range ends last, so a range inside the lower one leaves it whole.
                            VarLocations[i - 1].Size = Math.Max(VarLocations[i - 1].Size, (int)(VarLocations[i].Address - VarLocations[i - 1].Address + VarLocations[i].Size));
                            // Removes entry i by moving the entries above it down one place.
                            int lastMove = NrOfVarLocations - 1;
                            for (j = i; j <= lastMove; j++)
                                VarLocations[j] = VarLocations[j + 1];
                            NrOfVarLocations -= 1;
                            // The index does not step down after a merge, so the entry now at i,
                            // or the new last one, is compared with the grown block below; a chain
                            // of close blocks collapses into one.
                            if (i > NrOfVarLocations)
                                i = NrOfVarLocations;
                        }
                        else
                        {
                            i -= 1;
                        }
                    }
                }

                // Works from the top down. A block longer than mvarMaxFrameLength gives its last
                // mvarMaxFrameLength registers to a new entry inserted after it and shrinks; the
                // index stays so the shortened block is checked again. Example with 120: 100 size
                // 300 becomes 100 size 180 plus 280 size 120, then 100 size 60 plus 160 size 120.
                i = NrOfVarLocations;
                while (!(i < 1))
                {
                    if (VarLocations[i].Size > mvarMaxFrameLength)
                    {
                        // Makes room for one more entry before the move loop writes index
                        // NrOfVarLocations + 1; the second CopyArray below trims the array back to
                        // the new count plus the unused slot 0.
                        VarLocations = (typeVarRange[])Utils.CopyArray(VarLocations, new typeVarRange[NrOfVarLocations + 1 + 1]);
                        int firstMove = NrOfVarLocations + 1;
                        int lastMove = i + 1;
                        // Copies each entry up one place down to i + 1, so the new entry starts as
                        // a copy of block i with its ID and unit.
                        for (j = firstMove; j >= lastMove; j -= 1)
                            VarLocations[j] = VarLocations[j - 1];
                        NrOfVarLocations += 1;
                        VarLocations = (typeVarRange[])Utils.CopyArray(VarLocations, new typeVarRange[NrOfVarLocations + 1]);
                        // Block i keeps the front part; the new entry starts right after it.
                        VarLocations[i].Size -= mvarMaxFrameLength;
                        VarLocations[i + 1].Address += VarLocations[i].Size;
                        VarLocations[i + 1].Size = mvarMaxFrameLength;
                        VarLocations[i + 1].ReadType = VarLocations[i].ReadType;
                    }
                    else
                    {
                        i -= 1;
                    }
                }

                // Debug output of the final list; it has no effect on communication.
                Debug.Print("Optimize Ranges");
                int count = NrOfVarLocations;
                for (i = 1; i <= count; i++)
                    Debug.Print($"Varlocation {i} : UnitID={VarLocations[i].UnitID}, Address={VarLocations[i].Address}, Size={VarLocations[i].Size}, Read={VarLocations[i].ReadType}");
                Debug.Print("");
                // Cleared only here, so a failed Update before this point leaves the list to be
                // rebuilt next time.
                VariableRangeChanged = false;
            }
        }

        /// <summary>
        /// Sends queued writes one request each, from the slot after WriteData_Actual up to the
        /// snapshot in WriteData_Lock. It stops at the first failure or when the connection drops
        /// and returns false on failure; the failed write stays queued because WriteData_Actual
        /// only moves after success.
        /// </summary>
        private bool UpdateWriteData_Classic()
        {
            bool bRet = true;
            // Snapshot taken before sending so writes queued during this pass are left for the
            // next Update.
            WriteData_Lock = WriteData_Next;
            int i, j = default;

            if (WriteData_Actual != WriteData_Lock)
            {
                // The slot after the last handled one, wrapping from 5000 to 1 because slot 0 is
                // never used.
                i = WriteData_Actual + 1;
                if (i > MAXWRITEDATA)
                    i = 1;
                while (!(i == WriteData_Lock) & Connected() & bRet)
                {
                    checked
                    {
                        ref var writeItem = ref WriteData[i];
                        // Superseded entries and entries with a negative address are passed over
                        // without a request but are still counted as handled.
                        if (writeItem.Address >= 0L & !writeItem.Ignore)
                        {
                            if ((bEnableUpdateLoggingEvent))
                            {
                                var argMsg = WriteData_Actual + ";" + WriteData_Lock + ";" + i + ";" + writeItem.Address + ";" + writeItem.NrOfValues;
                                OnNewLogging?.Invoke(argMsg);
                            }

                            if ((LogTx))
                            {
                                // The register address times 16 is the bit address used as key in
                                // the variable name list.
                                var LogItem = GetNameData(Conversions.ToInteger(writeItem.Address * 16L));
                                if (!Information.IsNothing(LogItem))
                                {
                                    switch (LogItem.vartype)
                                    {
                                        case VariableNameType.tINT:
                                            {
                                                LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(writeItem.Address * 16L)) + " = " + LONG_TO_INT(writeItem.Values[1]));
                                                break;
                                            }

                                        case VariableNameType.tUINT:
                                            {
                                                LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(writeItem.Address * 16L)) + " = " + writeItem.Values[1]);
                                                break;
                                            }

                                        case VariableNameType.tDINT:
                                            {
                                                // A DINT keeps its low word first. Example:
                                                // Values[1] = 65535 and Values[2] = 65535 give
                                                // 4294967295, which the unchecked cast turns into
                                                // -1.
                                                var LongValue = unchecked((int)(writeItem.Values[2] * 65536L + writeItem.Values[1]));
                                                LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(writeItem.Address * 16L)) + " = " + LongValue);
                                                break;
                                            }

                                        case VariableNameType.tUDINT:
                                            {
                                                var LongValue = writeItem.Values[2] * 65536L + writeItem.Values[1];
                                                LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(writeItem.Address * 16L)) + " = " + LongValue);
                                                break;
                                            }

                                        case VariableNameType.tREAL:
                                            {
                                                // REAL and STRING values are decoded from the
                                                // one-based Values array of the queue entry.
                                                var RealValue = this.GetSingleValue_internal(writeItem.Values);
                                                LogWriter.WriteLine("Send " + LogItem.name + " = " + RealValue);
                                                break;
                                            }

                                        case VariableNameType.tSTRING:
                                            {
                                                var StringValue = this.GetStringValue_internal(writeItem.Values, LogItem.stringlength);
                                                LogWriter.WriteLine("Send " + LogItem.name + " = " + StringValue);
                                                break;
                                            }

                                        default:
                                            {
                                                LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(writeItem.Address * 16L)) + ", value1=" + writeItem.Values[1] + ", value2=" + writeItem.Values[2]);
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(writeItem.Address * 16L)) + ", value1=" + writeItem.Values[1] + ", value2=" + writeItem.Values[2]);
                                }
                            }

                            // Counts requests attempted in this pass, reported as WritesPerUpdate.
                            j += 1;
                            _diagnostics.MessageCounter += 1L;
                            // On success the entry is acknowledged by moving WriteData_Actual to
                            // it and the loop advances to the next slot.
                            if (modbus.WriteValues(writeItem.UnitID, writeItem.Address, writeItem.NrOfValues, writeItem.Values))
                            {
                                WriteData_Actual = i;
                                i += 1;
                                if (i > MAXWRITEDATA)
                                    i = 1;
                            }
                            else
                            {
                                // The entry is not acknowledged, so the next Update sends it again
                                // before anything queued after it.
                                var sErrMsg = $"Modbus write event failed on UnitID={writeItem.UnitID}, Address={writeItem.Address}, Size={writeItem.NrOfValues}";
                                if ((bEnableUpdateLoggingEvent))
                                    OnNewLogging?.Invoke(sErrMsg);
                                if ((LogTx))
                                    LogWriter.WriteLine(sErrMsg);
                                AddErrorToDiagnostics(sErrMsg);
                                bRet = false;
                            }
                        }
                        else
                        {
                            WriteData_Actual = i;
                            i += 1;
                            if (i > MAXWRITEDATA)
                                i = 1;
                        }
                    }
                }
            }

            // Lock is cleared so the ring is not held at the old snapshot outside a send pass.
            WriteData_Lock = 0;
            _diagnostics.WritesPerUpdate.Value = j;
            return bRet;
        }

        /// <summary>
        /// Sends queued writes in batches: each batch collects entries until the next one would
        /// exceed mvarMaxFrameLength bytes, merges entries that continue a buffer entry of the same
        /// unit, and goes out as one WriteValuesOptimised request. A batch is acknowledged as a
        /// whole, so on failure every entry of it stays queued and the pass returns false.
        /// </summary>
        private bool UpdateWriteData_Optimised()
        {
            bool bRet = true;
            WriteData_Lock = WriteData_Next;
            int i = default, j, p, k, n, LastValidWriteData = default, numberOfBufferEntries;
            bool bNotToBig, bRetry = false;
            // Bytes per value in the size estimate: 2, or 4 when the Modbus object works in double
            // words.
            int numberOfBytesToBeWritten = 2;
            if (modbus.DWords == true)
                numberOfBytesToBeWritten = 4;

            checked
            {
                if (WriteData_Actual != WriteData_Lock)
                {
                    j = WriteData_Actual + 1;
                    if (j > MAXWRITEDATA)
                        j = 1;
                    while (!(j == WriteData_Lock) && bRet && Connected())
                    {
                        // Each batch starts from a fresh byte count and an empty buffer.
                        p = 4;      // Transferbuffer code (2)+Transaction ID (2) = 4 bytes
                        numberOfBufferEntries = 0;
                        bRetry = false;
                        // Inner loop fills one batch; it ends at the snapshot, on failure, on a
                        // lost connection, or when bRetry marks an entry that did not fit.
                        while (!(j == WriteData_Lock) && bRet && !bRetry && Connected())
                        {
                            ref var writeItem = ref WriteData[j];
                            if (writeItem.Address >= 0L & !writeItem.Ignore)
                            {
                                // Estimated size of one entry: 2 + 4 header bytes plus its values.
                                // Example with 16-bit words: an entry of 2 values costs 10 bytes
                                // and one of 1 value costs 8.
                                n = 2 + 4 + writeItem.NrOfValues * numberOfBytesToBeWritten;
                                // When the next item would not fit, bRetry closes this batch. The
                                // same item is not advanced past and becomes the first one of the
                                // next batch, where it is taken even if it alone is too big.
                                if ((p + n) < mvarMaxFrameLength || numberOfBufferEntries == 0)
                                {
                                    bNotToBig = true;
                                    // Looks for a buffer entry of the same unit that ends right
                                    // where this write starts, so the two go out as one contiguous
                                    // block.
                                    for (k = 1; k <= numberOfBufferEntries; k++)
                                    {
                                        if ((writeItem.UnitID == WriteDataBuffer[k].UnitID))
                                        {
                                            if (writeItem.Address == (WriteDataBuffer[k].Address + WriteDataBuffer[k].Number))
                                            {
                                                // Appends the values behind those already in that
                                                // buffer entry, whose values array is the Values
                                                // array of the WriteData slot that opened it.
                                                // Example: entries at 100 with 2 values and at 102
                                                // with 1 value become one entry at 100 with 3
                                                // values.
                                                Array.Copy(writeItem.Values, 1, WriteDataBuffer[k].values, checked(WriteDataBuffer[k].Number + 1), writeItem.NrOfValues);
                                                WriteDataBuffer[k].Number += writeItem.NrOfValues;
                                                bNotToBig = false;
                                                break;
                                            }
                                        }
                                    }

                                    if (bNotToBig)
                                    {
                                        numberOfBufferEntries += 1;
                                        WriteDataBuffer[numberOfBufferEntries].UnitID = writeItem.UnitID;
                                        WriteDataBuffer[numberOfBufferEntries].Address = writeItem.Address;
                                        WriteDataBuffer[numberOfBufferEntries].Number = writeItem.NrOfValues;
                                        // The buffer entry points at the slot's own Values array
                                        // rather than a copy.
                                        WriteDataBuffer[numberOfBufferEntries].values = writeItem.Values;
                                    }

                                    // The byte count grows by the full entry size even when it was
                                    // merged into an earlier entry.
                                    p = checked(p + n);
                                }
                                else
                                {
                                    bRetry = true;
                                }
                            }

                            // Entries that fit, and entries skipped as superseded or with negative
                            // address, are consumed; an entry that did not fit is left for the
                            // next batch.
                            if ((bRetry == false))
                            {
                                // Last slot taken into this batch; a successful send moves
                                // WriteData_Actual to it in one step.
                                LastValidWriteData = j;
                                j += 1;
                                if (j > MAXWRITEDATA)
                                    j = 1;
                            }
                        }

                        // log..
                        if ((bEnableUpdateLoggingEvent | LogTx))
                        {
                            int entryCount = numberOfBufferEntries;
                            for (int i1 = 1; i1 <= entryCount; i1++)
                            {
                                ref var bufferItem = ref WriteDataBuffer[i1];
                                if ((bEnableUpdateLoggingEvent))
                                {
                                    var argMsg = bufferItem.Address + ";" + bufferItem.Number;
                                    OnNewLogging?.Invoke(argMsg);
                                }

                                if ((LogTx))
                                {
                                    var LogItem = GetNameData(Conversions.ToInteger(bufferItem.Address * 16L));
                                    if (!Information.IsNothing(LogItem))
                                    {
                                        switch (LogItem.vartype)
                                        {
                                            case VariableNameType.tINT:
                                                {
                                                    LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(bufferItem.Address * 16L)) + " = " + LONG_TO_INT(bufferItem.values[1]));
                                                    break;
                                                }

                                            case VariableNameType.tUINT:
                                                {
                                                    LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(bufferItem.Address * 16L)) + " = " + bufferItem.values[1]);
                                                    break;
                                                }

                                            case VariableNameType.tDINT:
                                                {
                                                    var LongValue = unchecked((int)(bufferItem.values[2] * 65536L + bufferItem.values[1]));
                                                    LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(bufferItem.Address * 16L)) + " = " + LongValue);
                                                    break;
                                                }

                                            case VariableNameType.tUDINT:
                                                {
                                                    var LongValue = bufferItem.values[2] * 65536L + bufferItem.values[1];
                                                    LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(bufferItem.Address * 16L)) + " = " + LongValue);
                                                    break;
                                                }

                                            case VariableNameType.tREAL:
                                                {
                                                    var RealValue = this.GetSingleValue_internal(bufferItem.values);
                                                    LogWriter.WriteLine("Send " + LogItem.name + " = " + RealValue);
                                                    break;
                                                }

                                            case VariableNameType.tSTRING:
                                                {
                                                    var StringValue = this.GetStringValue_internal(bufferItem.values, LogItem.stringlength);
                                                    LogWriter.WriteLine("Send " + LogItem.name + " = " + StringValue);
                                                    break;
                                                }

                                            default:
                                                {
                                                    LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(bufferItem.Address * 16L)) + ", value1=" + bufferItem.values[1] + ", value2=" + bufferItem.values[2]);
                                                    break;
                                                }
                                        }
                                    }
                                    else
                                    {
                                        LogWriter.WriteLine("Send " + GetLogName(Conversions.ToInteger(bufferItem.Address * 16L)) + ", value1=" + bufferItem.values[1] + ", value2=" + bufferItem.values[2]);
                                    }
                                }
                            }
                        }

                        // send
                        i += 1;
                        // One message per batch, and i counts batches for WritesPerUpdate.
                        _diagnostics.MessageCounter += 1L;

                        if (modbus.WriteValuesOptimised(WriteDataBuffer, numberOfBufferEntries))
                            WriteData_Actual = LastValidWriteData;
                        else
                        {
                            // The batch is not acknowledged, so all of its entries are resent by
                            // the next Update.
                            var sErrMsg = "Modbus optimised write event failed on ";
                            var entryCount = numberOfBufferEntries;
                            for (int i1 = 0; i1 <= entryCount; i1++)
                                sErrMsg += $"UnitID={WriteDataBuffer[i1].UnitID}, Address={WriteDataBuffer[i1].Address}, Size={WriteDataBuffer[i1].Number}, ";
                            if ((bEnableUpdateLoggingEvent))
                                OnNewLogging?.Invoke(sErrMsg);
                            if ((LogTx))
                                LogWriter.WriteLine(sErrMsg);
                            AddErrorToDiagnostics(sErrMsg);
                            bRet = false;
                        }
                    }
                }

                // Lock is cleared when the pass ends, whether it succeeded or not.
                WriteData_Lock = 0;
                _diagnostics.WritesPerUpdate.Value = i;
                return bRet;
            }
        }

        /// <summary>
        /// Runs one cycle: rebuild the block list if needed, send queued writes, send write-once
        /// blocks, read the blocks into the image, and update timing and per-channel diagnostics.
        /// It returns false when busy, when not connected, or when any write or read failed; only
        /// the last case still runs the rest of the cycle after a read or write-once failure.
        /// </summary>
        public bool Update()
        {
            bool bRet;

            long[] buffer;
            int i, readKey;
            long VarEndAddress;
            int ReadCounter, ReadTime, WriteTime, TotalTime, StartTime;
            var TmpStr = "";
            bRet = false;
            // A call made while a cycle is running returns false without touching anything.
            if ((update_busy))
                return bRet;
            checked
            {
                // One-based read and write buffer sized for the largest block after splitting.
                buffer = new long[mvarMaxFrameLength + 1];
                // Nothing is sent, read or counted while the connection is down, and update_busy
                // is left untouched.
                if (Connected())
                {

                    update_busy = true;
                    // Must run before any block is read, because the reads and the write-once pass
                    // index the image with the optimised list.
                    if ((VariableRangeChanged))
                    {
                        if (bEnableUpdateLoggingEvent)
                            OnNewLogging?.Invoke("Optimize ranges");

                        this.OptimageVariableRanges();
                    }

                    // start time
                    StartTime = Environment.TickCount;

                    // reset diags
                    if (localDiagnosticDataPerID is null) localDiagnosticDataPerID = new ChannelDiagnosticData[0 + 1];

                    // Per-cycle counters are sized from DiagnosticDataPerID so every channel ID of
                    // a block has an entry.
                    if (!(localDiagnosticDataPerID.Length == DiagnosticDataPerID.Length))
                    {
                        localDiagnosticDataPerID = new ChannelDiagnosticData[DiagnosticDataPerID.Length + 1];

                        for (i = 0; i <= localDiagnosticDataPerID.Length - 1; i++)
                            localDiagnosticDataPerID[i] = new ChannelDiagnosticData();
                    }

                    // Clears this cycle's counts for every channel that has a block.
                    var count = NrOfVarLocations;
                    for (i = 1; i <= count; i++)
                        localDiagnosticDataPerID[VarLocations[i].ID].Reset();

                    // Queued writes go first so values changed locally reach the device before the
                    // blocks are read back.
                    if (this.bEnableOptimisedCommunication == false)
                        bRet = this.UpdateWriteData_Classic();
                    else
                        bRet = this.UpdateWriteData_Optimised();
                    // A failed write ends the cycle before the reads, so stale device values do
                    // not overwrite the local changes that are still queued.
                    if (bRet == false)
                    {
                        update_busy = false;
                        return bRet;
                    }

                    // Send all 'write once' data
                    var count1 = NrOfVarLocations;
                    // Sends whole blocks from the image for channels in WriteOnce mode.
                    for (var i1 = 1; i1 <= count1; i1++)
                    {
                        if ((WriteTypes[VarLocations[i1].ID] == enumWriteType.WriteOnce))
                        {
                            // Copies the block's registers from the image into the buffer from
                            // index 1, the layout WriteValues takes.
                            Array.Copy(valueData[1 + VarLocations[i1].UnitID].values, VarLocations[i1].Address - values_startaddress[1 + VarLocations[i1].UnitID], buffer, 1L, VarLocations[i1].Size);
                            if ((modbus.WriteValues(VarLocations[i1].UnitID, VarLocations[i1].Address, VarLocations[i1].Size, buffer)))
                            {
                                // The mode is per channel, so after the first successful block of
                                // an ID the later blocks with that ID no longer match WriteOnce in
                                // this pass.
                                WriteTypes[VarLocations[i1].ID] = enumWriteType.None;
                                localDiagnosticDataPerID[VarLocations[i1].ID].WriteCounter += 1;
                            }
                            else
                            {
                                // The mode stays WriteOnce on failure, so the block is sent again
                                // in the next Update.
                                TmpStr = $"Modbus write-once event failed on UnitID={VarLocations[i1].UnitID}, Address={VarLocations[i1].Address}, Size={VarLocations[i1].Size}";
                                Debug.WriteLine(TmpStr);
                                OnError?.Invoke(TmpStr);
                                if ((LogTx))
                                    LogWriter.WriteLine("Write-once failed");
                                AddErrorToDiagnostics(TmpStr);
                                localDiagnosticDataPerID[VarLocations[i1].ID].ErrorCounter += 1;
                                bRet = false;
                            }
                        }
                    }

                    // get end of write time
                    WriteTime = Environment.TickCount - StartTime;

                    // Read all continuous and read once data
                    ReadTime = Environment.TickCount;
                    // Counts blocks attempted, reported as ReadsPerUpdate; a block skipped by the
                    // break below is counted before the break.
                    ReadCounter = 0;
                    var count2 = NrOfVarLocations;
                    for (var i1 = 1; i1 <= count2; i1++)
                    {
                        if ((VarLocations[i1].ReadType == enumReadType.Continuous | VarLocations[i1].ReadType == enumReadType.ReadOnce))
                        {
                            ReadCounter += 1;
                            // A lost connection ends the read pass; blocks after this one keep
                            // their old image values.
                            if ((!Connected()))
                            {
                                break;
                            }

                            _diagnostics.MessageCounter += 1L;
                            // The buffer is one-based; on success it holds Size registers starting
                            // at index 1.
                            if (modbus.ReadValues(VarLocations[i1].UnitID, VarLocations[i1].Address, VarLocations[i1].Size, ref buffer))
                            {
                                // Last register of the block, used to find pending writes that
                                // fall inside it.
                                VarEndAddress = VarLocations[i1].Address + VarLocations[i1].Size - 1L;

                                // Read ok, next, update write-data
                                if (WriteData_Next > 0)
                                {
                                    // Walks the whole pending queue up to WriteData_Next,
                                    // including writes queued during this cycle, which the send
                                    // pass left for later.
                                    readKey = WriteData_Actual + 1;
                                    if (readKey > MAXWRITEDATA)
                                        readKey = 1;
                                    while (!(readKey == WriteData_Next))
                                    {
                                        var pending = WriteData[readKey];
                                        // A pending write that starts inside the block is copied
                                        // over the fresh values at its offset. Example: block at
                                        // 100 size 10 and a pending write at 104 with 2 values
                                        // puts those values in buffer[5] and buffer[6].
                                        if ((pending.UnitID == VarLocations[i1].UnitID & pending.Address >= VarLocations[i1].Address & pending.Address <= VarEndAddress))
                                        {
                                            Array.Copy(pending.Values, 1L, buffer, pending.Address - VarLocations[i1].Address + 1L, Math.Min(pending.NrOfValues, mvarMaxFrameLength - (pending.Address - VarLocations[i1].Address + 1L) + 1L));
                                        }
                                        else if (pending.UnitID == VarLocations[i1].UnitID & pending.Address + pending.NrOfValues - 1L >= VarLocations[i1].Address & pending.Address + pending.NrOfValues - 1L <= VarEndAddress)
                                            Array.Copy(pending.Values, 1L, buffer, 1L, Math.Min(pending.NrOfValues, pending.Address + pending.NrOfValues - 1L - VarLocations[i1].Address + 1L));
                                        readKey += 1;
                                        if (readKey > MAXWRITEDATA)
                                            readKey = 1;
                                    }
                                }

                                // Stores the block in the unit's image at Address -
                                // values_startaddress.
                                Array.Copy(buffer, 1L, valueData[1 + VarLocations[i1].UnitID].values, VarLocations[i1].Address - values_startaddress[1 + VarLocations[i1].UnitID], VarLocations[i1].Size);
                                // Counts good reads of the first block only, so it rises once per
                                // successful cycle.
                                if (i1 == 1)
                                    mvarConnectionCounter += 1;
                                // A failed read leaves ReadOnce in place, so the block is tried
                                // again next Update.
                                if ((VarLocations[i1].ReadType == enumReadType.ReadOnce))
                                    VarLocations[i1].ReadType = enumReadType.None;
                                localDiagnosticDataPerID[VarLocations[i1].ID].ReadCounter += 1;
                            }
                            else
                            {
                                TmpStr = $"Modbus update event failed on UnitID={VarLocations[i1].UnitID}, Address={VarLocations[i1].Address}, Size={VarLocations[i1].Size}";
                                Debug.WriteLine(TmpStr);
                                OnError?.Invoke(TmpStr);
                                if ((LogTx))
                                    LogWriter.WriteLine("Read failed");
                                AddErrorToDiagnostics(TmpStr);
                                localDiagnosticDataPerID[VarLocations[i1].ID].ErrorCounter += 1;
                                bRet = false;
                            }

                            if ((this.LogRx))
                                LogWriter.WriteLine("Read UnitID=" + VarLocations[i1].UnitID + ", Address=" + VarLocations[i1].Address + ", Size=" + VarLocations[i1].Size);
                        }
                    }

                    // update times
                    ReadTime = Environment.TickCount - ReadTime;
                    // Times are in milliseconds from Environment.TickCount; write time runs from
                    // cycle start to the end of the write-once pass.
                    TotalTime = Environment.TickCount - StartTime;
                    _diagnostics.Write.Value = WriteTime;
                    _diagnostics.Read.Value = ReadTime;
                    _diagnostics.Update.Value = TotalTime;
                    // Cycle time is the gap between the ends of two connected Updates and is
                    // skipped on the first one.
                    if (lastTime > 0)
                        _diagnostics.Cycle.Value = Environment.TickCount - lastTime;
                    lastTime = Environment.TickCount;
                    _diagnostics.ReadsPerUpdate.Value = ReadCounter;
                    // Folds this cycle's counts into the running totals. Each block adds one to
                    // its channel's total when the channel had any read, write or error this
                    // cycle, so a channel with three blocks gains three per active cycle.
                    var count3 = NrOfVarLocations;
                    for (var i1 = 1; i1 <= count3; i1++)
                    {
                        if (localDiagnosticDataPerID[VarLocations[i1].ID].ReadCounter > 0)
                        {
                            DiagnosticDataPerID[VarLocations[i1].ID].ReadCounter += 1;
                        }

                        if (localDiagnosticDataPerID[VarLocations[i1].ID].WriteCounter > 0)
                        {
                            DiagnosticDataPerID[VarLocations[i1].ID].WriteCounter += 1;
                        }

                        if (localDiagnosticDataPerID[VarLocations[i1].ID].ErrorCounter > 0)
                        {
                            DiagnosticDataPerID[VarLocations[i1].ID].ErrorCounter += 1;
                        }

                        // Any error marks the channel unhealthy; otherwise any read or write marks
                        // it healthy; a channel with no activity keeps its previous state.
                        if (localDiagnosticDataPerID[VarLocations[i1].ID].ErrorCounter > 0)
                            DiagnosticDataPerID[VarLocations[i1].ID].Health = false;
                        else if ((localDiagnosticDataPerID[VarLocations[i1].ID].ReadCounter > 0 | localDiagnosticDataPerID[VarLocations[i1].ID].WriteCounter > 0))
                            DiagnosticDataPerID[VarLocations[i1].ID].Health = true;
                    }

                    // LogLine - Read - write
                    if ((this.LogRx))
                        LogWriter.WriteLine("WriteTime=" + WriteTime + ", ReadTime=" + ReadTime);
                    // Cleared at the end of a completed cycle so the next Update can run.
                    update_busy = false;
                }

                return bRet;
            }
        }

        /// <summary>
        /// Direct read for unit -1, outside the Update cycle.
        /// </summary>
        public bool Readvalues(long Address, int Number)
        {
            return Readvalues(-1, Address, Number);
        }
        /// <summary>
        /// Reads Number registers from the device straight into the unit's image in chunks of at
        /// most 120. Example: 300 registers are read as 120, 120 and 60. It returns false for
        /// Number below 1, for a unit with no image, or at the first failed chunk, with earlier
        /// chunks already stored.
        /// </summary>
        public bool Readvalues(int UnitID, long Address, int Number)
        {
            {
                bool bRet;
                long[] buffer;

                // One-based buffer with room for a 120-register chunk.
                buffer = new long[125 + 1];
                bRet = false;
                if (Number < 1)
                {
                }
                else if (valueData[1 + UnitID].values is null)
                {
                }
                else
                {
                    int n;
                    int nn = 0;
                    n = 0;
                    long RA = Address;
                    bRet = true;
                    while (nn < Number)
                    {
                        if (Number - nn > MAXNROFVARSTOREAD)
                            n = MAXNROFVARSTOREAD;
                        else
                            n = Number - nn;
                        if (this.modbus.ReadValues(UnitID, RA, n, ref buffer))
                        {
                            // The address is turned into an image index with the unit's start; the
                            // caller has to keep Address..Address+Number-1 inside the image.
                            Array.Copy(buffer, 1L, valueData[1 + UnitID].values, RA - values_startaddress[1 + UnitID], n);
                            nn += n;
                            RA += n;
                        }
                        else
                        {
                            bRet = false;
                            break;
                        }
                    }
                }

                return bRet;
            }
        }

        /// <summary>
        /// Direct write for unit -1, outside the queue.
        /// </summary>
        public bool Writevalues(long Address, int Number)
        {
            return Writevalues(-1, Address, Number);
        }
        /// <summary>
        /// Sends Number registers from the unit's image to the device in chunks of at most 120,
        /// bypassing the WriteData queue and its overlay. It returns false for Number below 1, for
        /// a unit with no image, or at the first failed chunk, with earlier chunks already written.
        /// </summary>
        public bool Writevalues(int UnitID, long Address, int Number)
        {
            bool bRet;
            long[] buffer;

            buffer = new long[125 + 1];
            bRet = false;
            if (Number < 1)
            {
            }
            else if (valueData[1 + UnitID].values is null)
            {
            }
            else
            {
                int n;
                int nn = 0;
                n = 0;
                long RA = Address;
                bRet = true;
                while (nn < Number)
                {
                    if (Number - nn > MAXNROFVARSTOREAD)
                        n = MAXNROFVARSTOREAD;
                    else
                        n = Number - nn;
                    // Takes the chunk from the image at Address - values_startaddress into the
                    // one-based buffer.
                    Array.Copy(valueData[1 + UnitID].values, RA - values_startaddress[1 + UnitID], buffer, 1L, n);
                    if (this.modbus.WriteValues(UnitID, RA, n, buffer))
                    {
                        nn += n;
                        RA += n;
                    }
                    else
                    {
                        bRet = false;
                        break;
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Queues a single register value; only element 0 of the array is used.
        /// </summary>
        public bool AddToWriteData(int UnitID, long Address, short value)
        {
            var values = new short[2];
            values[0] = value;
            return this.AddToWriteData(UnitID, Address, (byte)1, values);
        }
        /// <summary>
        /// Queues up to 255 values starting at Address, split into entries of at most 120. It
        /// returns false when the block covering the address belongs to a channel above 0 whose
        /// mode is not UpdateOnChange, or when the ring is full.
        /// </summary>
        public bool AddToWriteData(int UnitID, long Address, byte Number, short[] values)
        {
            bool bRet;
            int offset;
            int N;

            bRet = false;
            checked
            {
                // Only the first block of the unit that contains the address is checked; its end
                // is taken inclusive, so Address + Size also counts as inside.
                int count = NrOfVarLocations;
                for (int i = 1; i <= count; i++)
                {
                    if ((VarLocations[i].UnitID == UnitID))
                    {
                        if (Address >= VarLocations[i].Address & Address <= VarLocations[i].Address + VarLocations[i].Size)
                        {
                            // Channel 0 and addresses outside every block are always allowed.
                            if (VarLocations[i].ID > 0 && WriteTypes[VarLocations[i].ID] != enumWriteType.UpdateOnChange)
                                return bRet;
                            break;
                        }
                    }
                }

                // Example: 200 values at 1000 are queued as 120 values at 1000 and 80 values at
                // 1120.
                offset = 0;
                while (Number > 0)
                {
                    N = Math.Min((int)Number, MAXNROFVARSTOREAD);
                    // A failed chunk stops the loop, leaving the chunks already queued in place.
                    bRet = AddToWriteDataMaxData(UnitID, Address, (byte)N, values.Skip(offset).ToArray());
                    if (bRet != true)
                        return bRet;
                    offset += N;
                    Number = (byte)(Number - N);
                    Address += N;
                }

                bRet = true;
                return bRet;
            }
        }

        /// <summary>
        /// Puts one entry of at most 120 values at WriteData_Next and advances it. Older pending
        /// entries with the same unit, address and count are marked Ignore, so only the newest of
        /// them is sent while the others still take up their slots.
        /// </summary>
        private bool AddToWriteDataMaxData(int UnitID, long Address, byte Number, short[] values)
        {
            bool bRet;
            int i, j;

            bRet = false;
            checked
            {
                if ((Number > MAXNROFVARSTOREAD))
                {
                }
                else
                {
                    // The scan for older duplicates only runs while the queue holds something.
                    if (WriteData_Actual != WriteData_Next)
                    {
                        if (WriteData_Next > 0)
                        {
                            i = WriteData_Actual + 1;
                            if (i > MAXWRITEDATA)
                                i = 1;
                            while (!(i == WriteData_Next))
                            {
                                ref var pending = ref WriteData[i];
                                if (pending.UnitID == UnitID & pending.Address == Address & pending.NrOfValues == Number)
                                    pending.Ignore = true;
                                i += 1;
                                if (i > MAXWRITEDATA)
                                    i = 1;
                            }
                        }
                    }

                    // The first queued write starts at slot 1, since slot 0 is not part of the
                    // ring.
                    if (WriteData_Next < 1)
                        WriteData_Next = 1;
                    if (WriteData_Next != WriteData_Actual)
                    {
                        i = WriteData_Next;
                        ref var newItem = ref WriteData[i];
                        newItem.ID = 0;
                        newItem.UnitID = UnitID;
                        newItem.Address = Address;
                        newItem.NrOfValues = Number;
                        newItem.Succes = false;
                        newItem.Ignore = false;
                        int count = Number;
                        // Values are stored one-based and turned into 0..65535 by INT_TO_LONG, so
                        // -1 is stored as 65535.
                        for (j = 1; j <= count; j++)
                            WriteData[i].Values[j] = INT_TO_LONG(values[j - 1]);
                        bRet = true;

                        i += 1;
                        if (i > MAXWRITEDATA)
                            i = 1;
                        // When the next slot is WriteData_Actual the ring is full: WriteData_Next
                        // stays put, so this entry is not queued and will be overwritten by the
                        // next call, and false is returned.
                        if (i != WriteData_Actual)
                            WriteData_Next = i;
                        else
                        {
                            bRet = false;
                        }
                    }
                }

                return bRet;
            }
        }

        /// <summary>
        /// Returns 2 to the power BitNr - 1, so the callers pass Bitnr + 1 to get the mask of bit
        /// Bitnr. Example: PowerOfTwo(1) = 1, PowerOfTwo(4) = 8; values of BitNr below 2 give 1.
        /// </summary>
        public long PowerOfTwo(int BitNr)
        {
            long iBit;
            int i;

            iBit = 1L;
            var last = BitNr;
            checked
            {
                for (i = 2; i <= last; i++)
                    iBit = iBit * 2L;
                return iBit;
            }
        }

        /// <summary>
        /// Reads the low 16 bits as a signed value. Example: 65535 gives -1, 40000 gives -25536,
        /// 70000 gives 4464.
        /// </summary>
        public int LONG_TO_INT(long value)
        {
            checked
            {
                value &= 65535L;
                if (value > 32767L)
                    value -= 65536L;
                return (int)value;
            }
        }

        /// <summary>
        /// Maps a negative 16-bit value to its unsigned form by adding 65536. Example: -1 gives
        /// 65535 and -25536 gives 40000; values that are not negative pass unchanged.
        /// </summary>
        public long INT_TO_LONG(long value)
        {
            long TmpLong = value;
            checked
            {
                if (TmpLong < 0L)
                    TmpLong = 65536L + TmpLong;
                return TmpLong;
            }
        }

        /// <summary>
        /// Counts the error and keeps the ten latest messages with a time stamp, newest at index 0;
        /// LastErrors has 11 elements and index 10 is not written here.
        /// </summary>
        private void AddErrorToDiagnostics(string sError)
        {
            _diagnostics.ErrorCounter += 1;
            checked
            {
                // Moves entries 0..8 one place down, dropping the oldest at index 9.
                for (int i = 9; i >= 1; i += -1)
                    _diagnostics.LastErrors[i] = _diagnostics.LastErrors[i - 1];
                _diagnostics.LastErrors[0] = DateTime.Now.ToString("HH:mm:ss.fff") + " : " + sError;
            }
        }

        /// <summary>
        /// Binder for LoadData's BinaryFormatter: it only resolves the type name of long[] and
        /// throws SerializationException for any other type named in the payload, which then leaves
        /// LoadData through the exception.
        /// </summary>
        private sealed class LongArrayBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(long[]).FullName)
                    return typeof(long[]);
                throw new SerializationException("Unexpected type in data file: " + typeName);
            }
        }

        /// <summary>
        /// Reads a file written by SaveActualData and copies its values into a unit's image.
        /// Layout: Int16 unit, Int32 address, Int32 offset in bits, Int32 count, Int32 payload
        /// length, then a BinaryFormatter payload holding a long array. Returns false for a missing
        /// file or a failed check.
        /// </summary>
        public bool LoadData(string filename)
        {
            bool LoadData = default;
            FileStream FS;
            checked
            {
                if (valueData is null)
                    return LoadData;
                if (!File.Exists(filename))
                    return LoadData;
                LoadData = true;
                int offset;
                long ra;
                // The file is opened before the header is checked, so every path below reaches
                // FS.Close unless an exception is thrown.
                FS = File.Open(filename, FileMode.Open);
                var bu = new byte[10 + 1];
                FS.Read(bu, 0, 2);                                      // UnitID
                var UnitID = System.BitConverter.ToInt16(bu, 0);
                FS.Read(bu, 0, 4);                                      // Address
                var Address = System.BitConverter.ToInt32(bu, 0);
                FS.Read(bu, 0, 4);                                      // Offset
                var Offset = System.BitConverter.ToInt32(bu, 0);
                FS.Read(bu, 0, 4);                                      // Size
                var Number = System.BitConverter.ToInt32(bu, 0);
                // The offset is in bits and is turned into a word offset. Example: start 100,
                // Address 100, Offset 32 gives offset 2 and ra 2, and a count of 5 then needs
                // nrofvalues of at least 7.
                offset = (int)Conversion.Int(Offset / 16d);
                // The unit has to map to an index inside the per-unit arrays before ra is
                // computed, otherwise ra is set to -1.
                bool unitInRange = 1 + UnitID >= 0 && 1 + UnitID < values_startaddress.Length && 1 + UnitID + 1 <= valueData.Count();
                ra = unitInRange ? Address + offset - values_startaddress[1 + UnitID] : -1L;
                if (!unitInRange)                                               // valueData
                {
                    LoadData = false;
                }
                else if (ra < 0L | ra > valueData[1 + UnitID].nrofvalues)      // Address
                {
                    LoadData = false;
                }
                else if (Number < 0 || valueData[1 + UnitID].nrofvalues < ra + Number)      // Size
                {
                    LoadData = false;
                }
                else if (valueData[1 + UnitID].values is null)                // Existing data
                {
                    LoadData = false;
                }
                else
                {
                    var bf = new BinaryFormatter();
                    bf.Binder = new LongArrayBinder();
                    var MS = new MemoryStream();
                    // Length of the serialized payload, checked against the bytes left in the file
                    // before the buffer is allocated.
                    FS.Read(bu, 0, 4);  // Betabyte count
                    var NN = System.BitConverter.ToInt32(bu, 0);
                    if (NN < 0 || NN > FS.Length - FS.Position)
                    {
                        LoadData = false;
                    }
                    else
                    {
                        bu = new byte[NN + 1];
                        FS.Read(bu, 0, NN); // parse to stream
                        MS.Write(bu, 0, bu.Count());
                        MS.Seek(0L, SeekOrigin.Begin);
                        long[] L = (long[])bf.Deserialize(MS);

                        // The stored array has to hold at least the count from the header; the
                        // first Number values go into the image at ra.
                        if (L is null || L.Length < Number)
                            LoadData = false;
                        else
                            Array.Copy(L, 0L, valueData[1 + UnitID].values, ra, Number);
                    }
                }

                FS.Close();

                return LoadData;
            }
        }

        /// <summary>
        /// Writes a slice of a unit's image to a file in the layout LoadData reads. The header is
        /// written before the checks, so a failed check leaves a file with only the header and
        /// returns false.
        /// </summary>
        public bool SaveActualData(string filename, short UnitID, int Address, int Offset, int Number)
        {
            bool SaveActualData = default;
            FileStream FS;

            if (valueData is null)
                return SaveActualData;

            SaveActualData = true;
            int offset;
            long ra;
            // FileMode.Create replaces an existing file.
            FS = File.Open(filename, FileMode.Create);
            var bu = System.BitConverter.GetBytes(UnitID);
            FS.Write(bu, 0, bu.Count());
            bu = System.BitConverter.GetBytes(Address);
            FS.Write(bu, 0, bu.Count());
            bu = System.BitConverter.GetBytes(Offset);
            FS.Write(bu, 0, bu.Count());
            bu = System.BitConverter.GetBytes(Number);
            FS.Write(bu, 0, bu.Count());

            checked
            {
                // Same bit-to-word offset as LoadData, so the same arguments address the same
                // registers in both.
                offset = (int)Conversion.Int(Offset / 16d);
                ra = Address + offset - values_startaddress[1 + UnitID];

                // The unit index is checked here only after values_startaddress has already been
                // indexed with it above.
                if (1 + UnitID + 1 > valueData.Count())                        // valueData
                {
                    SaveActualData = false;
                }
                else if (ra < 0L | ra > valueData[1 + UnitID].nrofvalues)      // Address
                {
                    SaveActualData = false;
                }
                else if (valueData[1 + UnitID].nrofvalues < ra + Number)      // Size
                {
                    SaveActualData = false;
                }
                else if (valueData[1 + UnitID].values is null)                // Existing data
                {
                    SaveActualData = false;
                }
                else
                {
                    var bf = new BinaryFormatter();
                    var MS = new MemoryStream();
                    // The array has Number + 1 elements, the last one zero; LoadData only copies
                    // the first Number back.
                    var L = new long[Number + 1];
                    Array.Copy(valueData[1 + UnitID].values, ra, L, 0L, Number);

                    bf.Serialize(MS, L);
                    // The length written is the stream's capacity, which can be larger than the
                    // serialized length; that many bytes of the stream buffer follow in the file.
                    var iBetacount = MS.Capacity;
                    bu = System.BitConverter.GetBytes(iBetacount);
                    FS.Write(bu, 0, bu.Count());
                    FS.Write(MS.GetBuffer(), 0, iBetacount);
                }

                FS.Close();
            }

            return SaveActualData;
        }

        /// <summary>
        /// Type of a named variable, used only to format values in the transmit log.
        /// </summary>
        private enum VariableNameType
        {
            tUnknown,
            tBOOL, tINT, tDINT, tUINT, tUDINT, tREAL, tSTRING
        }

        /// <summary>
        /// Entry of the variable name list; address is a bit address, word address times 16 plus
        /// the bit offset, matching the key the logging code builds.
        /// </summary>
        private struct VariableNameData
        {
            public string name;
            public int address;
            public VariableNameType vartype;
            public int stringlength;
        }

        /// <summary>
        /// Null until SetVariableNames runs; GetNameData then switches from plain address labels to
        /// list lookups.
        /// </summary>
        private List<VariableNameData> VariableNames;

        /// <summary>
        /// Loads variable names from a semicolon-separated text file, keeping only lines that
        /// contain "%MW". Each kept line needs at least 29 fields, since field 28 is written.
        /// </summary>
        public void SetVariableNames(string filename)
        {
            VariableNameData VarNameData = default;
            string sLine;
            string[] sLine_split;

            // The list is replaced even when the file does not exist, which leaves it empty rather
            // than null.
            VariableNames = new List<VariableNameData>();
            if (File.Exists(filename))
            {
                using (var FS = new StreamReader(filename))
                {
                    checked
                    {
                        while (!FS.EndOfStream)
                        {
                            sLine = FS.ReadLine();
                            if (Strings.InStr(1, sLine, "%MW", CompareMethod.Binary) > 0)
                            {
                                sLine_split = sLine.Split(';');
                                VarNameData.name = sLine_split[1];
                                // Field 26 holds the word address; the number is read from its
                                // fourth character on, after the "%MW" prefix. Example: "%MW10"
                                // gives 10.
                                var wordAddress = Conversions.ToString(Conversion.Val(Strings.Mid(Strings.Trim(sLine_split[26]), 4)));
                                // An empty field 27 means bit 0; otherwise the number after its
                                // first character is the bit offset.
                                sLine_split[28] = Strings.Trim(sLine_split[27]);
                                string bitOffset;
                                if (Operators.CompareString(sLine_split[28], "", false) == 0)
                                    bitOffset = Conversions.ToString(0);
                                else
                                    bitOffset = Conversions.ToString(Conversion.Val(Strings.Mid(sLine_split[27], 2)));
                                // Example: word 10 with bit offset 3 gives bit address 163.
                                VarNameData.address = (int)Math.Round(Conversions.ToDouble(wordAddress) * 16d + Conversions.ToDouble(bitOffset));
                                VarNameData.vartype = VariableNameType.tUnknown;
                                // Field 2 is the type name; unknown names stay tUnknown and are
                                // logged with their raw first two values.
                                switch (sLine_split[2])
                                {
                                    case "BOOL":
                                        {
                                            VarNameData.vartype = VariableNameType.tBOOL;
                                            break;
                                        }

                                    case "STRING":
                                        {
                                            VarNameData.vartype = VariableNameType.tSTRING;
                                            // Field 7 gives the string length in bytes for STRING
                                            // variables.
                                            VarNameData.stringlength = (int)Math.Round(Conversion.Val(sLine_split[7]));
                                            break;
                                        }

                                    case "INT":
                                        {
                                            VarNameData.vartype = VariableNameType.tINT;
                                            break;
                                        }

                                    case "DINT":
                                        {
                                            VarNameData.vartype = VariableNameType.tDINT;
                                            break;
                                        }

                                    case "REAL":
                                        {
                                            VarNameData.vartype = VariableNameType.tREAL;
                                            break;
                                        }

                                    case "UINT":
                                        {
                                            VarNameData.vartype = VariableNameType.tUINT;
                                            break;
                                        }

                                    case "UDINT":
                                        {
                                            VarNameData.vartype = VariableNameType.tUDINT;
                                            break;
                                        }
                                }

                                VariableNames.Add(VarNameData);
                            }
                        }

                        FS.Close();
                    }
                }
            }
        }

        /// <summary>
        /// LogWrite covers SetValue_ calls, LogTx queued writes and failed transfers, LogRx reads
        /// and cycle times.
        /// </summary>
        private bool LogWrite = false;
        private bool LogTx = false;
        private bool LogRx = false;
        /// <summary>
        /// Every logging site writes to this directly, so the flags should only be on while it is
        /// open.
        /// </summary>
        private StreamWriter LogWriter = null;

        /// <summary>
        /// Opens a new log file and sets the three flags. It returns false when a log is already
        /// open, leaving that one in use.
        /// </summary>
        public bool StartLogging(string filename, bool logVarWrite, bool logSendToPLC, bool logReadFromPLC)
        {
            bool rV = default;

            if (LogWriter != null)
                return rV;
            LogWriter = new StreamWriter(filename);
            rV = LogWriter != null;
            if (rV)
            {
                LogWrite = logVarWrite;
                LogTx = logSendToPLC;
                LogRx = logReadFromPLC;
            }

            // Every line is flushed at once, so the file is current even if the process stops.
            LogWriter.AutoFlush = true;
            return rV;
        }

        /// <summary>
        /// Turns the flags off first and waits 20 ms before disposing the writer and setting it to
        /// null.
        /// </summary>
        public void StopLogging()
        {
            LogWrite = false;
            LogTx = false;
            LogRx = false;
            System.Threading.Thread.Sleep(20);
            if (LogWriter != null)
            {
                LogWriter.Dispose();
                LogWriter = null;
            }
        }

        /// <summary>
        /// Finds the list entry for a bit address. Without a list it returns a label with the word
        /// address, for example " 10" for 160, using VB Str, which puts a space before positive
        /// numbers. With a list and no match it returns an empty entry whose name is null.
        /// </summary>
        private VariableNameData GetNameData(int address)
        {
            var RetData = new VariableNameData();
            checked
            {
                if (VariableNames is null)
                {
                    RetData.name = "Address " + Conversion.Str(address / 16d);
                    RetData.address = address;
                }
                else
                {
                    // The first entry with this bit address wins when the list holds duplicates.
                    var tmpList = VariableNames.Where(v => v.address == address);
                    if (tmpList.Count() > 0)
                        RetData = tmpList.ElementAtOrDefault(0);
                    else
                    {
                        RetData = new VariableNameData();
                    }
                }

                return RetData;
            }
        }

        private string GetLogName(int address)
        {
            var RetData = GetNameData(address);
            if (!Information.IsNothing(RetData))
                return RetData.name;
            else
            {
                return "Address " + address;
            }
        }

        /// <summary>
        /// Changes the flags without opening or closing a file; turning a flag on is only valid
        /// after StartLogging.
        /// </summary>
        public void ChangeLogConfig(bool logVarWrite, bool logSendToPLC, bool logReadFromPLC)
        {
            LogWrite = logVarWrite;
            LogTx = logSendToPLC;
            LogRx = logReadFromPLC;
        }

        /// <summary>
        /// BaseAddress is a register address and BitAdres a bit offset from it: the word is
        /// BitAdres / 16 words further and the bit is BitAdres % 16. Example: BaseAddress 100,
        /// BitAdres 19 tests bit 3 of register 101. A negative BaseAddress or an index outside the
        /// image gives false.
        /// </summary>
        public bool GetValue_Boolean(int unitID, long BaseAddress, long BitAdres)
        {
            bool GetValue_Boolean = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_Boolean = false;
                else
                {
                    int intOffset;
                    int Bitnr;
                    long ra;

                    // Conversion.Int rounds down, so this is the whole number of words in the bit
                    // offset.
                    intOffset = (int)Conversion.Int(BitAdres / 16d);
                    Bitnr = (int)(BitAdres % 16L);
                    ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                    if (!(ra < 0L | ra > valueData[1 + unitID].nrofvalues))
                        GetValue_Boolean = (valueData[1 + unitID].values[(int)ra] & PowerOfTwo(Bitnr + 1)) > 0L;
                }

                return GetValue_Boolean;
            }
        }

        /// <summary>
        /// Sets or clears one bit in the image and queues the whole register on every call, even
        /// when the bit already had that value.
        /// </summary>
        public void SetValue_Boolean(int unitID, long BaseAddress, long BitAdres, bool Value)
        {
            int intOffset;
            int Bitnr;
            long ra;

            checked
            {
                if (BaseAddress < 0L)
                    return;
                intOffset = (int)Conversion.Int(BitAdres / 16d);
                Bitnr = (int)(BitAdres % 16L);
                ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                if (ra < 0L | ra > valueData[1 + unitID].nrofvalues)
                    return;
                if ((Value == true))
                {
                    // Example: register 0 with bit 3 set becomes 8, and register 8 is queued.
                    valueData[1 + unitID].values[(int)ra] = valueData[1 + unitID].values[(int)ra] | PowerOfTwo(Bitnr + 1);
                    AddToWriteData(unitID, (BaseAddress + intOffset), (short)LONG_TO_INT(valueData[1 + unitID].values[(int)ra]));
                }
                else
                {
                    // Subtraction binds tighter than &, so the mask is 65535 minus the bit, for
                    // bit 3 that is 65527; this clears the bit and keeps the other 15.
                    valueData[1 + unitID].values[(int)ra] = valueData[1 + unitID].values[(int)ra] & 65535L - PowerOfTwo(Bitnr + 1);
                    AddToWriteData(unitID, (BaseAddress + intOffset), (short)LONG_TO_INT(valueData[1 + unitID].values[(int)ra]));
                }

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        public bool GetValue_Bit(int unitID, long BaseAddress, long BitAdres)
        {
            return GetValue_Boolean(unitID, BaseAddress, BitAdres);
        }
        /// <summary>
        /// Like SetValue_Boolean, but the register is only changed and queued when the bit differs
        /// from the requested value.
        /// </summary>
        public void SetValue_Bit(int unitID, long BaseAddress, long BitAdres, bool Value)
        {
            int intOffset;
            int Bitnr;
            long TmpLong, ra;

            bool Valid;
            checked
            {
                if (BaseAddress < 0L)
                    return;
                intOffset = (int)Conversion.Int(BitAdres / 16d);
                Bitnr = (int)(BitAdres % 16L);
                // Mask of bit Bitnr; Bitnr is 0..15 for a BitAdres that is not negative.
                TmpLong = (long)Math.Round(Math.Pow(2d, Bitnr));
                ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                if (ra < 0L | ra > valueData[1 + unitID].nrofvalues)
                    return;
                Valid = (valueData[1 + unitID].values[(int)ra] & TmpLong) > 0L;
                // When the bit is set and has to be cleared, subtracting the mask removes exactly
                // that bit.
                if (Value != Valid)
                {
                    if ((Valid == true))
                        valueData[1 + unitID].values[(int)ra] = valueData[1 + unitID].values[(int)ra] - TmpLong;
                    else
                    {
                        valueData[1 + unitID].values[(int)ra] = valueData[1 + unitID].values[(int)ra] | TmpLong;
                    }

                    AddToWriteData(unitID, (BaseAddress + intOffset), (short)LONG_TO_INT(valueData[1 + unitID].values[(int)ra]));
                }

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Bit offset 0 selects the low byte of the register and any other bit offset in the word
        /// the high byte. Example: register 4660 gives 52 as low byte and 18 as high byte.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public byte GetValue_Byte(int unitID, long BaseAddress, long BitAdres)
        {
            byte GetValue_Byte = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_Byte = 0;
                else
                {
                    int intOffset;
                    int Bitnr;
                    long ra;

                    intOffset = (int)Conversion.Int(BitAdres / 16d);
                    Bitnr = (int)(BitAdres % 16L);
                    ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                    if (!(ra < 0L | ra > valueData[1 + unitID].nrofvalues))
                    {
                        if (Bitnr == 0)
                            GetValue_Byte = (byte)(valueData[1 + unitID].values[(int)ra] & 255L);
                        else
                        {
                            // Dividing by 256 and casting to byte keeps the whole part, the high
                            // byte, for values up to 65535.
                            GetValue_Byte = (byte)(valueData[1 + unitID].values[(int)ra] / 256d);
                        }
                    }
                }

                return GetValue_Byte;
            }
        }

        /// <summary>
        /// Replaces one byte of the register in the image and queues the whole register. Example:
        /// register 4660 with high byte set to 1 becomes 52 + 256 = 308.
        /// </summary>
        public void SetValue_Byte(int unitID, long BaseAddress, long BitAdres, byte Value)
        {
            int intOffset;
            int Bitnr;
            long ra;

            checked
            {
                if (BaseAddress < 0L)
                    return;
                intOffset = (int)Conversion.Int(BitAdres / 16d);
                Bitnr = (int)(BitAdres % 16L);
                ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                if (ra < 0L | ra > valueData[1 + unitID].nrofvalues)
                    return;
                // 65280 keeps the high byte and clears the low one before the new value is added.
                if (Bitnr == 0)
                    valueData[1 + unitID].values[(int)ra] = (valueData[1 + unitID].values[(int)ra] & 65280L) + Value;
                else
                {
                    valueData[1 + unitID].values[(int)ra] = (valueData[1 + unitID].values[(int)ra] & 255L) + Value * 256;
                }

                AddToWriteData(unitID, (BaseAddress + intOffset), (short)LONG_TO_INT(valueData[1 + unitID].values[(int)ra]));
                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Signed view of the byte chosen by SetValue_Byte's rule. Example: 200 gives -56.
        /// </summary>
        public short GetValue_Sint(int unitID, long BaseAddress, long BitAdres)
        {
            if (BaseAddress < 0L)
                return 0;
            checked
            {
                byte TmpValue = GetValue_Byte(unitID, BaseAddress, BitAdres);
                if (TmpValue < 128)
                    return TmpValue;
                else
                {
                    return (short)(TmpValue - 256);
                }
            }
        }

        /// <summary>
        /// Accepts -127..127 and ignores other values; negatives are stored as their unsigned byte,
        /// for example -56 as 200. With LogWrite on, both this method and SetValue_Byte log the
        /// write.
        /// </summary>
        public void SetValue_Sint(int unitID, long BaseAddress, long BitAdres, short Value)
        {
            if (BaseAddress < 0L)
                return;
            if (Value < -127)
                return;
            if (Value > 127)
                return;
            checked
            {
                if (Value < 0)
                    Value = (short)(256 + Value);
                SetValue_Byte(unitID, BaseAddress, BitAdres, (byte)Value);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Reads one register as signed 16 bits through LONG_TO_INT; the bit part of BitAdres only
        /// moves the word.
        /// </summary>
        public short GetValue_Int16(int unitID, long BaseAddress, long BitAdres)
        {
            short GetValue_Int16 = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_Int16 = 0;
                else
                {
                    int intOffset;
                    long ra;

                    intOffset = (int)Conversion.Int(BitAdres / 16d);
                    ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                    if (!(ra < 0L | ra > valueData[1 + unitID].nrofvalues))
                        GetValue_Int16 = (short)LONG_TO_INT(valueData[1 + unitID].values[(int)ra]);
                }

                return GetValue_Int16;
            }
        }

        /// <summary>
        /// Queues the value and stores its unsigned form in the image. Example: -1 is stored as
        /// 65535.
        /// </summary>
        public void SetValue_Int16(int unitID, long BaseAddress, long BitAdres, short Value)
        {
            int intOffset;
            long ra;

            checked
            {
                if (BaseAddress < 0L)
                    return;
                intOffset = (int)Conversion.Int(BitAdres / 16d);
                ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                if (ra < 0L | ra > valueData[1 + unitID].nrofvalues)
                    return;
                AddToWriteData(unitID, BaseAddress + intOffset, Value);
                valueData[1 + unitID].values[(int)ra] = INT_TO_LONG(Value);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// The image holds 0..65535, so the checked cast to ushort holds for values stored by this
        /// class.
        /// </summary>
        public ushort GetValue_UInt16(int unitID, long BaseAddress, long BitAdres)
        {
            ushort GetValue_UInt16 = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_UInt16 = 0;
                else
                {
                    int intOffset;
                    long ra;

                    intOffset = (int)Conversion.Int(BitAdres / 16d);
                    ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                    if (!(ra < 0L | ra > valueData[1 + unitID].nrofvalues))
                        GetValue_UInt16 = (ushort)valueData[1 + unitID].values[(int)ra];
                }

                return GetValue_UInt16;
            }
        }

        /// <summary>
        /// The queue takes signed shorts, so values above 32767 are moved down by 65536. Example:
        /// 40000 is queued as -25536, which AddToWriteDataMaxData turns back into 40000.
        /// </summary>
        public void SetValue_UInt16(int unitID, long BaseAddress, long BitAdres, ushort Value)
        {
            int intOffset;
            long ra;

            checked
            {
                if (BaseAddress < 0L)
                    return;
                intOffset = (int)Conversion.Int(BitAdres / 16d);
                ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                if (ra < 0L | ra > valueData[1 + unitID].nrofvalues)
                    return;
                short TmpValue;
                if (Value <= 32767)
                    TmpValue = (short)Value;
                else
                {
                    TmpValue = (short)(Value - 65536);
                }

                AddToWriteData(unitID, BaseAddress + intOffset, TmpValue);
                valueData[1 + unitID].values[(int)ra] = Value;

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Two registers, low word first: register ra is the low half and ra + 1 the high half.
        /// Example: 1 and 2 give 1 + 2 * 65536 = 131073.
        /// </summary>
        public uint GetValue_UInt32(int unitID, long BaseAddress, long BitAdres)
        {
            uint GetValue_UInt32 = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_UInt32 = 0U;
                else
                {
                    int intOffset;
                    long ra;
                    long[] TmpLongArray = new long[3];

                    intOffset = (int)Conversion.Int(BitAdres / 16d);
                    ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                    if (!(ra < 0L | ra > valueData[1 + unitID].nrofvalues))
                    {
                        TmpLongArray[0] = valueData[1 + unitID].values[(int)ra];
                        TmpLongArray[1] = valueData[1 + unitID].values[(int)(ra + 1L)];
                        GetValue_UInt32 = Convert.ToUInt32(TmpLongArray[1] * 65536L + TmpLongArray[0]);
                    }
                }

                return GetValue_UInt32;
            }
        }

        /// <summary>
        /// Values above 2147483647 are moved down by 4294967296. Example: 4294967295 gives -1.
        /// </summary>
        public int GetValue_Int32(int unitID, long BaseAddress, long BitAdres)
        {
            int GetValue_Int32 = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_Int32 = 0;
                else
                {
                    long TmpLong;

                    TmpLong = Convert.ToInt64(GetValue_UInt32(unitID, BaseAddress, BitAdres));
                    if (TmpLong > 2147483647L)
                        TmpLong -= 4294967296L;
                    GetValue_Int32 = Convert.ToInt32(TmpLong);
                }

                return GetValue_Int32;
            }
        }

        /// <summary>
        /// Splits the value into low and high words, stores both in the image and queues them as
        /// one entry of two values. Example: 131073 gives low word 1 and high word 2.
        /// </summary>
        public void SetValue_UInt32(int unitID, long BaseAddress, long BitAdres, uint Value)
        {
            int intOffset;
            short[] TmpShort = new short[3];
            long ra;

            checked
            {
                if (BaseAddress < 0L)
                    return;
                intOffset = (int)Conversion.Int(BitAdres / 16d);
                ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                if (ra < 0L | ra > valueData[1 + unitID].nrofvalues)
                    return;
                TmpShort[0] = (short)LONG_TO_INT(Value & 65535L);
                // Masking keeps the upper 16 bits, and dividing by 65536 gives exactly the high
                // word.
                TmpShort[1] = (short)LONG_TO_INT((long)Math.Round((Value & 0xFFFF0000L) / 65536d));
                valueData[1 + unitID].values[(int)ra] = INT_TO_LONG(TmpShort[0]);
                valueData[1 + unitID].values[(int)(ra + 1L)] = INT_TO_LONG(TmpShort[1]);
                AddToWriteData(unitID, BaseAddress + intOffset, (byte)2, TmpShort);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Negative values are moved into the unsigned range first. Example: -1 becomes 4294967295,
        /// two words of 65535. With LogWrite on, both this method and SetValue_UInt32 log the
        /// write.
        /// </summary>
        public void SetValue_Int32(int unitID, long BaseAddress, long BitAdres, int Value)
        {
            checked
            {
                if (BaseAddress < 0L)
                    return;
                long TmpLong = Value;
                if (TmpLong < 0L)
                    TmpLong = 4294967296L + TmpLong;
                SetValue_UInt32(unitID, BaseAddress, BitAdres, Convert.ToUInt32(TmpLong));

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Builds an IEEE single from two registers by copying their bytes through unmanaged
        /// memory: register ra supplies the first two bytes and ra + 1 the next two. On a
        /// little-endian machine, 1.0f is read from register ra = 0 and ra + 1 = 16256.
        /// </summary>
        public float GetValue_Single(int unitID, long BaseAddress, long BitAdres)
        {
            float GetValue_Single = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_Single = 0f;
                else
                {
                    int intOffset;
                    long ra;
                    var TmpShort = new short[2];
                    var TmpSingle = new float[1];
                    intOffset = (int)Conversion.Int(BitAdres / 16d);
                    ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                    if (!(ra < 0L | ra > valueData[1 + unitID].nrofvalues))
                    {
                        TmpShort[0] = (short)LONG_TO_INT(valueData[1 + unitID].values[(int)ra]);
                        TmpShort[1] = (short)LONG_TO_INT(valueData[1 + unitID].values[(int)(ra + 1L)]);
                        // The memory is freed in the finally block even when a copy throws.
                        IntPtr I = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(float));
                        try
                        {
                            System.Runtime.InteropServices.Marshal.Copy(TmpShort, 0, I, 2);
                            System.Runtime.InteropServices.Marshal.Copy(I, TmpSingle, 0, 1);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(I);
                        }

                        GetValue_Single = TmpSingle[0];
                    }
                }

                return GetValue_Single;
            }
        }


        /// <summary>
        /// Same decoding for the one-based Values arrays of queued writes, used by the transmit
        /// log: Values[1] is the first word and Values[2] the second.
        /// </summary>
        float GetSingleValue_internal(long[] v)
        {
            var TmpShort2 = new System.Int16[2];
            var TmpSingle2 = new float[1];

            TmpShort2[0] = (System.Int16)LONG_TO_INT(v[1]);
            TmpShort2[1] = (System.Int16)LONG_TO_INT(v[2]);
            IntPtr I = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(float));
            try
            {
                System.Runtime.InteropServices.Marshal.Copy(TmpShort2, 0, I, 2);
                System.Runtime.InteropServices.Marshal.Copy(I, TmpSingle2, 0, 1);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(I);
            }

            return TmpSingle2[0];
        }
        /// <summary>
        /// Splits a single into two words by the reverse byte copy, stores them in the image and
        /// queues them as one entry of two values. Example on a little-endian machine: 1.0f becomes
        /// 0 and 16256.
        /// </summary>
        public void SetValue_Single(int unitID, long BaseAddress, long BitAdres, float Value)
        {
            int ln;
            var TmpShort = new short[2];
            var TmpSingle = new float[1];

            if (BaseAddress < 0L)
                return;
            TmpSingle[0] = Value;
            IntPtr I = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(float));
            try
            {
                System.Runtime.InteropServices.Marshal.Copy(TmpSingle, 0, I, 1);
                System.Runtime.InteropServices.Marshal.Copy(I, TmpShort, 0, 2);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(I);
            }

            long ra;
            checked
            {
                ln = (int)Conversion.Int(BitAdres / 16d);
                ra = BaseAddress + ln - values_startaddress[1 + unitID];
                if (ra < 0L | ra > valueData[1 + unitID].nrofvalues)
                    return;
                // The range check only covers the first word; the second goes to ra + 1.
                valueData[1 + unitID].values[(int)ra] = INT_TO_LONG(TmpShort[0]);
                valueData[1 + unitID].values[(int)(ra + 1L)] = INT_TO_LONG(TmpShort[1]);
                AddToWriteData(unitID, BaseAddress + ln, (byte)2, TmpShort);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Builds a double from four registers, register ra first. On a little-endian machine 1.0
        /// is read from registers 0, 0, 0 and 16368.
        /// </summary>
        public double GetValue_Double(int unitID, long BaseAddress, long BitAdres)
        {
            double GetValue_Double = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_Double = 0.0;
                else
                {
                    int intOffset;
                    long ra;
                    var TmpShort = new short[4];
                    var TmpDouble = new double[1];

                    intOffset = (int)Conversion.Int(BitAdres / 16d);
                    ra = BaseAddress + intOffset - values_startaddress[1 + unitID];
                    if (!(ra < 0L | ra > valueData[1 + unitID].nrofvalues))
                    {
                        TmpShort[0] = (short)LONG_TO_INT(valueData[1 + unitID].values[(int)ra]);
                        TmpShort[1] = (short)LONG_TO_INT(valueData[1 + unitID].values[(int)(ra + 1L)]);
                        TmpShort[2] = (short)LONG_TO_INT(valueData[1 + unitID].values[(int)(ra + 2L)]);
                        TmpShort[3] = (short)LONG_TO_INT(valueData[1 + unitID].values[(int)(ra + 3L)]);
                        IntPtr I = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(double));
                        try
                        {
                            System.Runtime.InteropServices.Marshal.Copy(TmpShort, 0, I, 4);
                            System.Runtime.InteropServices.Marshal.Copy(I, TmpDouble, 0, 1);
                        }
                        finally
                        {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(I);
                        }

                        GetValue_Double = TmpDouble[0];
                    }
                }

                return GetValue_Double;
            }
        }

        /// <summary>
        /// Splits a double into four words, stores them in the image and queues them as one entry
        /// of four values.
        /// </summary>
        public void SetValue_Double(int unitID, long BaseAddress, long BitAdres, double Value)
        {
            int ln;
            long ra;
            var TmpShort = new short[4];
            var TmpDouble = new double[1];

            checked
            {
                if (BaseAddress < 0L)
                    return;
                TmpDouble[0] = Value;
                IntPtr I = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(double));
                try
                {
                    // If either copy throws, the message goes to debug output and the four zero
                    // words are stored and queued instead.
                    try
                    {
                        System.Runtime.InteropServices.Marshal.Copy(TmpDouble, 0, I, 1);
                        System.Runtime.InteropServices.Marshal.Copy(I, TmpShort, 0, 4);
                    }
                    catch (Exception ex)
                    {
                        Debug.Print("Double conversion error " + ex.Message);
                    }
                }

                finally
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(I);
                }

                ln = (int)Conversion.Int(BitAdres / 16d);
                ra = BaseAddress + ln - values_startaddress[1 + unitID];
                if (ra < 0L | ra > valueData[1 + unitID].nrofvalues)
                    return;
                valueData[1 + unitID].values[(int)ra] = INT_TO_LONG(TmpShort[0]);
                valueData[1 + unitID].values[(int)(ra + 1L)] = INT_TO_LONG(TmpShort[1]);
                valueData[1 + unitID].values[(int)(ra + 2L)] = INT_TO_LONG(TmpShort[2]);
                valueData[1 + unitID].values[(int)(ra + 3L)] = INT_TO_LONG(TmpShort[3]);
                AddToWriteData(unitID, BaseAddress + ln, (byte)4, TmpShort);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// The stored 32-bit value counts seconds from the base date in the code; only whole days
        /// are used, so the time of day is dropped.
        /// </summary>
        public DateTime GetValue_DATE(int unitID, long BaseAddress, long BitAdres)
        {
            DateTime GetValue_DATE = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_DATE = new DateTime();
                else
                {
                    DateTime Tmp;
                    uint TmpLong = GetValue_UInt32(unitID, BaseAddress, BitAdres);
                    uint TmpLong2;
                    // Subtracting 0.4999999999 before rounding makes this round down for these
                    // values. Example: 90000 seconds is 1.04 days and gives 1 day.
                    TmpLong2 = (uint)Math.Round(TmpLong / 86400d - 0.4999999999);
                    Tmp = new DateTime(1970, 1, 1).AddDays(TmpLong2);
                    GetValue_DATE = Tmp;
                }

                return GetValue_DATE;
            }
        }

        /// <summary>
        /// Stores seconds from the base date, including the time of day. Example: one day and one
        /// hour after the base gives 90000. A date before the base gives a negative count, which
        /// the checked cast rejects with OverflowException.
        /// </summary>
        public void SetValue_DATE(int unitID, long BaseAddress, long BitAdres, DateTime Value)
        {
            uint Tmplong;
            TimeSpan Tmp, Tmp2;

            Tmp = Value.Subtract(new DateTime(1970, 1, 1));
            Tmp2 = new TimeSpan(Tmp.Ticks);
            checked
            {
                Tmplong = (uint)Math.Round(Tmp2.TotalDays * 86400d);
                SetValue_UInt32(unitID, BaseAddress, BitAdres, Tmplong);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// The stored value counts milliseconds and is split into hours, minutes, seconds and
        /// milliseconds. Example: 3723004 gives 1 h 2 min 3 s 4 ms.
        /// </summary>
        public TimeSpan GetValue_TIME(int unitID, long BaseAddress, long BitAdres)
        {
            TimeSpan GetValue_TIME = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_TIME = new TimeSpan();
                else
                {
                    int Hours, Minutes, Seconds;
                    // Each division uses the same round-down trick as the date methods, and the
                    // remainder carries to the next unit.
                    long L = GetValue_UInt32(unitID, BaseAddress, BitAdres);
                    Hours = (int)Math.Round(L / 3600000.0d - 0.4999999999);
                    L -= Hours * 3600000;
                    Minutes = (int)Math.Round(L / 60000.0d - 0.4999999999);
                    L -= Minutes * 60000;
                    Seconds = (int)Math.Round(L / 1000.0d - 0.4999999999);
                    L -= Seconds * 1000;
                    GetValue_TIME = new TimeSpan(0, Hours, Minutes, Seconds, (int)L);
                }

                return GetValue_TIME;
            }
        }

        /// <summary>
        /// Uses only the Hours, Minutes, Seconds and Milliseconds parts, so whole days are dropped.
        /// Example: one day and two hours is stored as 7200000.
        /// </summary>
        public void SetValue_TIME(int unitID, long BaseAddress, long BitAdres, TimeSpan Value)
        {
            uint Tmplong;

            checked
            {
                Tmplong = (uint)(((Value.Hours * 3600) + (Value.Minutes * 60) + Value.Seconds) * 1000 + Value.Milliseconds);
                SetValue_UInt32(unitID, BaseAddress, BitAdres, Tmplong);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Splits the stored seconds into whole days, then hours, minutes and seconds of that day.
        /// Example: 90061 gives day 1 at 01:01:01 after the base date.
        /// </summary>
        public DateTime GetValue_DATE_AND_TIME(int unitID, long BaseAddress, long BitAdres)
        {
            DateTime GetValue_DATE_AND_TIME = default;
            checked
            {
                if (BaseAddress < 0L)
                    GetValue_DATE_AND_TIME = new DateTime();
                else
                {
                    DateTime Tmp;
                    uint TmpLong = GetValue_UInt32(unitID, BaseAddress, BitAdres);
                    uint TmpLong2;
                    int dd, ss, mm;
                    uint Day;
                    Day = (uint)Math.Round(TmpLong / 86400.0d - 0.4999999999);
                    TmpLong2 = (uint)(TmpLong - Day * 86400L);
                    dd = (int)Math.Round(TmpLong2 / 3600.0d - 0.4999999999);
                    TmpLong2 -= (uint)(dd * 3600);
                    mm = (int)Math.Round(TmpLong2 / 60.0d - 0.4999999999);
                    TmpLong2 -= (uint)(mm * 60);
                    ss = (int)TmpLong2;
                    // The time of day is built on the base date and the days are added after it.
                    Tmp = new DateTime(1970, 1, 1, dd, mm, ss).AddDays(Day);
                    GetValue_DATE_AND_TIME = Tmp;
                }

                return GetValue_DATE_AND_TIME;
            }
        }

        /// <summary>
        /// Stores whole days since the base date times 86400 plus the seconds of the day;
        /// milliseconds are dropped.
        /// </summary>
        public void SetValue_DATE_AND_TIME(int unitID, long BaseAddress, long BitAdres, DateTime Value)
        {
            uint Tmplong, Tmplong2, Tmplong3;
            TimeSpan Tmp, Tmp2, Tmp3;
            checked
            {
                Tmp = Value.TimeOfDay;
                Tmplong = (uint)(Tmp.Hours * 3600 + Tmp.Minutes * 60 + Tmp.Seconds);
                Tmp = Value.Subtract(new DateTime(1970, 1, 1));
                // Takes the time of day off the span so only the days remain, with any
                // milliseconds left as a fraction. Example: one day and 01:01:01.500 after the
                // base leaves one day and half a second, which rounds to 1, giving 86400 + 3661 =
                // 90061.
                Tmp2 = Tmp.Subtract(new TimeSpan(Value.TimeOfDay.Hours, Value.TimeOfDay.Minutes, Value.TimeOfDay.Seconds));
                Tmp3 = new TimeSpan(Tmp2.Ticks);
                Tmplong2 = (uint)Math.Round(Tmp3.TotalDays);
                Tmplong3 = (uint)(Tmplong2 * 86400L + Tmplong);
                SetValue_UInt32(unitID, BaseAddress, BitAdres, Tmplong3);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Value);
            }
        }

        /// <summary>
        /// Reads a byte string packed two bytes per register: even byte positions are the low byte,
        /// odd ones the high byte. A bit offset that is not a multiple of 16 starts at the high
        /// byte of the first word. It stops at the first zero byte and decodes as UTF-8 with
        /// trailing zeros removed.
        /// </summary>
        public string GetValue_String(int unitID, long BaseAddress, long BitAdres, int StringLength)
        {
            int NrVars = 0;
            string GetValue_String;
            int i, j;
            long ra, TmpLong;
            var oRec = new byte[StringLength];
            GetValue_String = "";
            checked
            {
                if (BaseAddress >= 0L)
                {
                    j = (int)Conversion.Int(BitAdres / 16d);
                    // NrVars shifts the byte position by one, so the string starts in the high
                    // byte of the word.
                    if ((BitAdres % 16L) > 0L)
                        NrVars = 1;
                    TmpLong = BaseAddress + j - values_startaddress[1 + unitID];
                    if (!(TmpLong < 0L | TmpLong > valueData[1 + unitID].nrofvalues))
                    {
                        ra = TmpLong;

                        int last = StringLength - 1 + NrVars;
                        for (i = NrVars; i <= last; i++)
                        {
                            // Example: register 16961 has low byte 65 and high byte 66, giving the
                            // characters 'A' then 'B'.
                            if (i % 2 == 0)
                                oRec[i - NrVars] = (byte)(valueData[1 + unitID].values[(int)Math.Round(ra + Conversion.Fix(i / 2d))] & 255L);
                            else
                            {
                                oRec[i - NrVars] = (byte)(valueData[1 + unitID].values[(int)Math.Round(ra + Conversion.Fix(i / 2d))] / 256d);
                            }

                            // A byte is never negative, so this stops at the first zero byte; the
                            // bytes after it stay zero and are trimmed.
                            if (oRec[i - NrVars] <= 0)
                            {
                                break;
                            }
                        }

                        // The buffer holds StringLength bytes, so a string with no zero byte is
                        // read to its full length.
                        GetValue_String = System.Text.Encoding.UTF8.GetString(oRec).TrimEnd('\0');
                    }
                }
            }

            return GetValue_String;
        }

        /// <summary>
        /// Decodes a byte string from the one-based Values array of a queued write, for the
        /// transmit log. It stops at the first byte below 32; a zero is trimmed, but another
        /// control byte stays at the end of the text.
        /// </summary>
        string GetStringValue_internal(long[] v, int StringLength)
        {
            int i;
            var oRec = new byte[StringLength];
            string GetStringValue_internal;
            checked
            {
                int last = StringLength - 1;
                for (i = 0; i <= last; i++)
                {
                    if (i % 2 == 0)
                        oRec[i] = (byte)(v[(int)Math.Round(1d + Conversion.Fix(i / 2d))] & 255L);
                    else
                    {
                        oRec[i] = (byte)(v[(int)Math.Round(1d + Conversion.Fix(i / 2d))] / 256d);
                    }

                    if (oRec[i] < 32)
                    {
                        break;
                    }
                }

                GetStringValue_internal = System.Text.Encoding.UTF8.GetString(oRec).TrimEnd('\0');
                return GetStringValue_internal;
            }
        }

        /// <summary>
        /// Packs text into registers two bytes per word, low byte first, starting at the high byte
        /// when the bit offset is not a multiple of 16. It keeps the other byte of a word it shares
        /// with neighbouring data, stores the result in the image and queues the words.
        /// </summary>
        public void SetValue_String(int unitID, long BaseAddress, long BitAdres, string Text, int StringLength)
        {
            int j, i;
            int ln, nr = 0;
            long ra;
            checked
            {
                var TmpShort = new short[StringLength - 1 + 1];
                if (BaseAddress < 0L)
                    return;
                j = (int)Conversion.Int(BitAdres / 16d);
                byte[] TmpByte;

                // Apply special offset
                if ((BitAdres % 16L) > 0L)
                    nr = 1;
                // The word index into the image is checked only for the start of the string.
                ln = (int)(BaseAddress + j - values_startaddress[1 + unitID]);
                if (ln < 0 | ln > valueData[1 + unitID].nrofvalues)
                    return;
                ra = ln;
                // Text is cut to StringLength - 1 characters, so at least the last byte of the
                // field is written as zero.
                if (Text.Length > StringLength - 1)
                    Text = Strings.Mid(Text, 1, StringLength - 1);
                // UTF-8 can give more bytes than characters; bytes beyond StringLength are not
                // written.
                TmpByte = System.Text.Encoding.UTF8.GetBytes(Text);

                long TmpVar;
                var last = TmpShort.Length - 1;
                for (i = 0; i <= last; i++)
                {
                    // Word holding byte position i + nr; two byte positions share one word.
                    ln = (int)Math.Round(ra + Conversion.Fix((i + nr) / 2d));
                    TmpVar = 0L;
                    if (i < TmpByte.Length)
                        TmpVar = TmpByte[i];

                    // Even positions replace the low byte (65280 keeps the high one), odd
                    // positions the high byte.
                    if ((i + nr) % 2 == 0)
                        valueData[1 + unitID].values[ln] = (valueData[1 + unitID].values[ln] & 65280L) + TmpVar;
                    else
                    {
                        valueData[1 + unitID].values[ln] = (TmpVar * 256L) + (valueData[1 + unitID].values[ln] & 255L);
                    }

                    // Keeps the queued copy of each word in step with the image.
                    TmpShort[(int)((i + nr) / 2d)] = (short)LONG_TO_INT(valueData[1 + unitID].values[ln]);
                }

                // Queues (StringLength + 1) / 2 words. Example: StringLength 5 and "Hello" store
                // "Hell" and a zero byte in three words, the last one keeping its high byte.
                AddToWriteData(unitID, (BaseAddress + j), (byte)((StringLength + 1) / 2d), TmpShort);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Text);
            }
        }

        /// <summary>
        /// Reads a UTF-16 string stored two bytes per character, low byte in even positions, with
        /// the same high-byte start rule as GetValue_String. It stops at an even byte below 32 and
        /// decodes with Encoding.Unicode, which is little-endian UTF-16.
        /// </summary>
        public string GetValue_WString(int unitID, long BaseAddress, long BitAdres, int StringLength)
        {
            int NrVars = 0;
            string GetValue_WString;
            int i, j;
            long ra = 0L - values_startaddress[1 + unitID], TmpLong;
            var oRec = new byte[StringLength * 2];
            GetValue_WString = "";
            checked
            {
                if (BaseAddress >= 0L)
                {
                    j = (int)Conversion.Int(BitAdres / 16.0d);
                    if ((BitAdres % 16L) > 0L)
                        NrVars = 1;
                    TmpLong = BaseAddress + j - values_startaddress[1 + unitID];
                    if (!(TmpLong < 0L | TmpLong > valueData[1 + unitID].nrofvalues))
                    {
                        ra = TmpLong;

                        // Reads up to (StringLength - 1) * 2 + 1 bytes into a buffer of
                        // StringLength * 2.
                        int last = (StringLength - 1) * 2 + NrVars;
                        for (i = NrVars; i <= last; i++)
                        {
                            if (i % 2 == 0)
                            {
                                oRec[i - NrVars] = (byte)(valueData[1 + unitID].values[(int)Math.Round(ra + Conversion.Fix(i / 2d))] & 255L);
                                // Only the low byte of a character is tested, so the read ends at
                                // a character whose low byte is below 32, including the zero
                                // terminator.
                                if (oRec[i - NrVars] < 32)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                oRec[i - NrVars] = (byte)(valueData[1 + unitID].values[(int)Math.Round(ra + Conversion.Fix(i / 2d))] / 256d);
                            }
                        }

                        GetValue_WString = System.Text.Encoding.Unicode.GetString(oRec).TrimEnd('\0');
                    }
                }
            }

            return GetValue_WString;
        }

        string GetWStringValue_internal(long[] v, int StringLength)
        {
            int i;
            var oRec = new byte[StringLength * 2];
            string GetWStringValue_internal;
            checked
            {
                int last = StringLength * 2 - 1;
                for (i = 0; i <= last; i++)
                {
                    if (i % 2 == 0)
                    {
                        oRec[i] = (byte)(v[1 + i] & 255L);
                        if (oRec[i] < 32)
                        {
                            break;
                        }
                    }
                    else
                    {
                        oRec[i] = (byte)(v[(int)Math.Round(1d + Conversion.Fix(i / 2d))] / 255d);
                    }
                }

                GetWStringValue_internal = System.Text.Encoding.Unicode.GetString(oRec).TrimEnd('\0');
                return GetWStringValue_internal;
            }
        }

        /// <summary>
        /// Packs text as UTF-16 bytes into StringLength words, with the same byte placement and
        /// neighbour-keeping rules as SetValue_String, then stores and queues the words.
        /// </summary>
        public void SetValue_WString(int unitID, long BaseAddress, long BitAdres, string Text, int StringLength)
        {
            int j, i;
            int ln, nr = 0;
            int ra;
            checked
            {
                // Two shorts per character are allocated, but only the first StringLength words
                // are filled from the packed bytes.
                var TmpShort = new short[StringLength * 2 - 1 + 1];
                if (BaseAddress < 0L)
                    return;
                j = (int)Conversion.Int(BitAdres / 16d);
                byte[] TmpByte;
                // Apply special offset
                if ((BitAdres % 16L) > 0L)
                    nr = 1;
                ln = (int)(BaseAddress + j - values_startaddress[1 + unitID]);
                if (ln < 0 | ln > valueData[1 + unitID].nrofvalues)
                    return;
                ra = ln;
                // Text is cut to StringLength - 1 characters, so at least the last character of
                // the field stays zero.
                if (Text.Length > StringLength - 1)
                    Text = Strings.Mid(Text, 1, StringLength - 1);
                // Encoding.Unicode gives two bytes per character, low byte first.
                TmpByte = System.Text.Encoding.Unicode.GetBytes(Text);

                long TmpVar;
                var last = TmpShort.Length - 1;
                for (i = 0; i <= last; i++)
                {
                    ln = (int)Math.Round(ra + Conversion.Fix((i + nr) / 2d));
                    TmpVar = 0L;
                    if (i < TmpByte.Length)
                        TmpVar = TmpByte[i];
                    // Even byte positions go to the low byte of the word, odd ones to the high
                    // byte.
                    if (((i + nr) & 1L) == 0)
                        valueData[1 + unitID].values[ln] = (valueData[1 + unitID].values[ln] & 65280L) + TmpVar;
                    else
                    {
                        valueData[1 + unitID].values[ln] = (TmpVar * 256L) + (valueData[1 + unitID].values[ln] & 255L);
                    }

                    TmpShort[(int)((i + nr) / 2d)] = (short)LONG_TO_INT(valueData[1 + unitID].values[ln]);
                }

                // Queues one word per character of the field, StringLength words in all.
                AddToWriteData(unitID, (BaseAddress + j), (byte)StringLength, TmpShort);

                if ((LogWrite))
                    LogWriter.WriteLine("Write " + GetLogName(Conversions.ToInteger(BaseAddress * 16L + BitAdres)) + " = " + Text);
            }
        }

        /// <summary>
        /// Gebruikt om de meetwaarde data op te slaan met het minimum en maximum van de ontvangen waarde.
        /// </summary>
        public class DataValue
        {
            /// <summary>
            /// int.MaxValue marks that no value has been recorded since the last reset.
            /// </summary>
            private int _min = int.MaxValue;

            /// <summary>
            /// Reports 0 until a value is recorded.
            /// </summary>
            public int Min
            {
                get
                {
                    if (_min == int.MaxValue) return 0; else return _min;
                }
            }

            /// <summary>
            /// int.MinValue marks that no value has been recorded since the last reset.
            /// </summary>
            private int _max = int.MinValue;

            public int Max
            {
                get
                {
                    if (_max == int.MinValue) return 0; else return _max;
                }
            }

            public DataValue()
            {
                Reset();
            }

            /// <summary>
            /// Clears the minimum and maximum but keeps Value, so the last reading stays visible.
            /// </summary>
            public void Reset()
            {
                _min = int.MaxValue;
                _max = int.MinValue;
            }

            private int _value;

            /// <summary>
            /// Update writes the timing and count values through this setter, so the minimum and
            /// maximum cover every cycle since the last reset.
            /// </summary>
            public int Value
            {
                get { return _value; }
                // Each assignment updates the extremes. Example: 5, 12 and 8 give Min 5, Max 12
                // and Value 8.
                set
                {
                    _value = value;
                    if (_min > _value) _min = _value;
                    if (_max < _value) _max = _value;
                }
            }
        }

        /// <summary>
        /// Het diagnose object die de berekende waarde opslaat voor de diagnose en daarbij ook informatie opslaat.
        /// </summary>
        public class DiagnosticsData
        {
            /// <summary>
            /// Milliseconds spent reading, writing, in the whole cycle, and between cycles; Update
            /// fills them in each connected cycle.
            /// </summary>
            public DataValue Read;
            public DataValue Write;
            public DataValue Update;
            public DataValue Cycle;
            /// <summary>
            /// Blocks read and write requests sent per cycle.
            /// </summary>
            public DataValue ReadsPerUpdate;
            public DataValue WritesPerUpdate;

            /// <summary>
            /// Total errors added by AddErrorToDiagnostics.
            /// </summary>
            public int ErrorCounter;

            /// <summary>
            /// Counts connection attempts made by Connect, successful or not.
            /// </summary>
            public int ConnectionCounter;

            /// <summary>
            /// Aantal verzoeken dat verzonden is naar de PLC.
            /// </summary>
            public long MessageCounter;

            /// <summary>
            /// Ten latest error texts, newest at index 0; the array has 11 elements and index 10 is
            /// not used by AddErrorToDiagnostics or Reset.
            /// </summary>
            public string[] LastErrors;

            /// <summary>
            /// Creates every DataValue so Update can write into them without null checks.
            /// </summary>
            public DiagnosticsData()
            {
                LastErrors = new string[10 + 1];
                Read = new DataValue();
                Write = new DataValue();
                Update = new DataValue();
                Cycle = new DataValue();
                ReadsPerUpdate = new DataValue();
                WritesPerUpdate = new DataValue();
            }

            /// <summary>
            /// Clears all counters, extremes and the error list, leaving the current Value of each
            /// DataValue in place.
            /// </summary>
            public void Reset()
            {
                Read.Reset();
                Write.Reset();
                Update.Reset();
                Cycle.Reset();
                ReadsPerUpdate.Reset();
                WritesPerUpdate.Reset();
                ErrorCounter = 0;
                ConnectionCounter = 0;
                MessageCounter = 0L;
                for (int i = 0; i <= 9; i++)
                    LastErrors[i] = "";
            }
        }

        /// <summary>
        /// Diag for each PLC channel.
        /// </summary>
        public class ChannelDiagnosticData
        {
            /// <summary>
            /// Used in two roles: per-cycle counts in localDiagnosticDataPerID and running totals
            /// in DiagnosticDataPerID. In the totals each counter counts active cycles per block,
            /// not messages.
            /// </summary>
            public int ReadCounter;

            public int WriteCounter;
            public int ErrorCounter;
            /// <summary>
            /// Set by Update from the last cycle with activity; false after creation or Reset.
            /// </summary>
            public bool Health;

            public ChannelDiagnosticData()
            {
            }

            /// <summary>
            /// Clears the counters and marks the channel unhealthy; Update calls it on the
            /// per-cycle entries at the start of each cycle.
            /// </summary>
            public void Reset()
            {
                ReadCounter = 0;
                WriteCounter = 0;
                ErrorCounter = 0;
                Health = false;
            }
        }

        /// <summary>
        /// Set by Connect and cleared by the connection thread when its attempt returns, so Connect
        /// ignores calls while an attempt is running.
        /// </summary>
        private bool connecting;
    }
}
#pragma warning restore CS0108
#pragma warning restore CS0169
#pragma warning restore CS0067
#pragma warning restore CS0162
#pragma warning restore CS0168
#pragma warning restore CS0219
#pragma warning restore CS0414
#pragma warning restore CS1030
#pragma warning restore CS1591
#pragma warning restore CS1574
