/*
 * Implements a Modbus TCP client on top of a socket connection. Each public read or write builds a
 * request frame as a string in which every character carries one byte, and sends it. It then polls
 * for the reply until enough bytes arrive, the timeout passes, the link drops or an exception
 * reply is seen, and checks the reply byte for byte. Reads use function code 3, single-block
 * writes use function code 16, and WriteValuesOptimised packs several blocks into one request with
 * function code 116. All three share a rolling transaction number, the value width set by DWords,
 * the byte order set by WordOrder, the timeout and a no-data counter that disconnects after three
 * empty replies in a row. Value arrays are 1-based, so index 0 is never read or written.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Threading;

namespace ControllerComm
{
	public class class_ModbusTCPIP : SocketConnection
	{
		public delegate void ModbusErrorEventHandler(string Msg);

		public delegate void ModbusMsgEventHandler(string Msg);

		/// <summary>
		/// One block for WriteValuesOptimised: a UnitID outside 0..255 falls back to the class
		/// UnitID, Number is the count of values, and values is read from index 1 up to Number.
		/// </summary>
		public struct typeOptimisedWriteData
		{
			public int UnitID;

			public long Address;

			public int Number;

			public long[] values;
		}

		/// <summary>
		/// Default unit ID, used when a caller passes a unit outside 0..255 and as the unit
		/// expected in exception replies from WriteValuesOptimised.
		/// </summary>
		private byte mvarUnitID;

		/// <summary>
		/// 0 puts the most significant byte first when values are encoded and decoded; 1 puts the
		/// least significant byte first.
		/// </summary>
		private byte mvarWordOrder;

		private bool mvarDWORD;

		private bool mvarMessageBytesEvent;

		/// <summary>
		/// Reply timeout in milliseconds, added to Environment.TickCount to form each call's
		/// deadline.
		/// </summary>
		private long mvarTimeOut;

		/// <summary>
		/// Tick count of the latest send, used only to print elapsed milliseconds in trace
		/// messages.
		/// </summary>
		private double LastSendTime;

		/// <summary>
		/// Bytes per value: 2, or 4 when DWords is set; it drives register counts, byte counts and
		/// value encoding.
		/// </summary>
		private int mvarNrOfBytes;

		/// <summary>
		/// Transaction number shared by all requests, advanced before each one and wrapped from 99
		/// back to 1.
		/// </summary>
		private int iTransID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModbusMsgEventHandler ModbusMsgEvent;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModbusErrorEventHandler ModbusErrorEvent;

		private string _lastError;

		/// <summary>
		/// Each of these three flags is set when its method's last exchange failed, so the next
		/// call to that method first drains whatever is still waiting on the socket; otherwise a
		/// late reply to the old request would be read as the reply to the new one.
		/// </summary>
		private bool lastWriteValuesOptimisedWasError;

		private bool lastDoReadValuesWasError;

		private bool lastDoWriteValuesWasError;

		/// <summary>
		/// Defaults: unit 255, most significant byte first, 16-bit values, a 5000 ms timeout and no
		/// byte tracing.
		/// </summary>
		public class_ModbusTCPIP()
		{
			mvarUnitID = 255;
			mvarWordOrder = 0;
			mvarDWORD = false;
			mvarMessageBytesEvent = false;
			mvarTimeOut = 5000L;
			mvarNrOfBytes = 2;
			_lastError = "";
			lastWriteValuesOptimisedWasError = false;
			lastDoReadValuesWasError = false;
			lastDoWriteValuesWasError = false;
		}

		public event ModbusMsgEventHandler ModbusMsg
		{
			// Adds the handler without a lock: the combined delegate is stored only if the field
			// still holds the value it was built from, and the loop retries when another thread
			// changed it in between.
			add
			{
				ModbusMsgEventHandler modbusMsgEventHandler = ModbusMsgEvent;
				ModbusMsgEventHandler modbusMsgEventHandler2;
				do
				{
					modbusMsgEventHandler2 = modbusMsgEventHandler;
					ModbusMsgEventHandler value2 = (ModbusMsgEventHandler)MulticastDelegate.Combine(modbusMsgEventHandler2, value);
					modbusMsgEventHandler = Interlocked.CompareExchange(ref ModbusMsgEvent, value2, modbusMsgEventHandler2);
				}
				while (modbusMsgEventHandler != modbusMsgEventHandler2);
			}
			// Same compare-and-retry loop as add, removing the handler instead.
			remove
			{
				ModbusMsgEventHandler modbusMsgEventHandler = ModbusMsgEvent;
				ModbusMsgEventHandler modbusMsgEventHandler2;
				do
				{
					modbusMsgEventHandler2 = modbusMsgEventHandler;
					ModbusMsgEventHandler value2 = (ModbusMsgEventHandler)Delegate.Remove(modbusMsgEventHandler2, value);
					modbusMsgEventHandler = Interlocked.CompareExchange(ref ModbusMsgEvent, value2, modbusMsgEventHandler2);
				}
				while (modbusMsgEventHandler != modbusMsgEventHandler2);
			}
		}

		/// <summary>
		/// Raised only by ShowModbusError, with text for a Modbus exception code or a too-short
		/// read reply; the accessors use the same lock-free loop as ModbusMsg.
		/// </summary>
		public event ModbusErrorEventHandler ModbusError
		{
			add
			{
				ModbusErrorEventHandler modbusErrorEventHandler = ModbusErrorEvent;
				ModbusErrorEventHandler modbusErrorEventHandler2;
				do
				{
					modbusErrorEventHandler2 = modbusErrorEventHandler;
					ModbusErrorEventHandler value2 = (ModbusErrorEventHandler)MulticastDelegate.Combine(modbusErrorEventHandler2, value);
					modbusErrorEventHandler = Interlocked.CompareExchange(ref ModbusErrorEvent, value2, modbusErrorEventHandler2);
				}
				while (modbusErrorEventHandler != modbusErrorEventHandler2);
			}
			remove
			{
				ModbusErrorEventHandler modbusErrorEventHandler = ModbusErrorEvent;
				ModbusErrorEventHandler modbusErrorEventHandler2;
				do
				{
					modbusErrorEventHandler2 = modbusErrorEventHandler;
					ModbusErrorEventHandler value2 = (ModbusErrorEventHandler)Delegate.Remove(modbusErrorEventHandler2, value);
					modbusErrorEventHandler = Interlocked.CompareExchange(ref ModbusErrorEvent, value2, modbusErrorEventHandler2);
				}
				while (modbusErrorEventHandler != modbusErrorEventHandler2);
			}
		}

		public byte UnitID
		{
			get
			{
				return mvarUnitID;
			}
			set
			{
				mvarUnitID = value;
			}
		}

		public bool DWords
		{
			get
			{
				return mvarDWORD;
			}
			// Setting DWords makes every value take 4 bytes, that is two 16-bit registers, in
			// reads and writes alike.
			set
			{
				if (value)
				{
					mvarDWORD = true;
					mvarNrOfBytes = 4;
				}
				else
				{
					mvarDWORD = false;
					mvarNrOfBytes = 2;
				}
			}
		}

		public byte WordOrder
		{
			get
			{
				return mvarWordOrder;
			}
			set
			{
				// Any value above 1 is stored as 1, so only the two byte orders handled by ToBytes
				// and FromBytes can be selected.
				if (value > 1)
				{
					value = 1;
				}
				mvarWordOrder = value;
			}
		}

		public long TimeOut
		{
			get
			{
				return mvarTimeOut;
			}
			set
			{
				mvarTimeOut = value;
			}
		}

		public bool MessageBytesEvent
		{
			get
			{
				return mvarMessageBytesEvent;
			}
			set
			{
				mvarMessageBytesEvent = value;
			}
		}

		/// <summary>
		/// Cleared at the start of each connected read or write and set by ShowModbusError, so it
		/// describes only the latest exchange.
		/// </summary>
		public string LastError
		{
			get
			{
				return _lastError;
			}
			set
			{
				_lastError = value;
			}
		}

		/// <summary>
		/// Reads one value from the default unit; a 2-element array is used because values start at
		/// index 1, and the result is taken from index 1.
		/// </summary>
		public bool ReadValue(long Address, ref long value)
		{
			bool result = false;
			long[] array = new long[2];
			// -1 is out of range, so DoReadValues replaces it with the UnitID property.
			result = ReadValues(-1, Address, 1, ref array);
			value = array[1];
			return result;
		}

		/// <summary>
		/// values must already hold at least Number + 1 elements, since DoReadValues fills indices
		/// 1 to Number.
		/// </summary>
		public bool ReadValues(long Address, int Number, ref long[] values)
		{
			return DoReadValues(-1, Address, Number, ref values);
		}

		public bool ReadValue(int UnitID, long Address, ref long value)
		{
			bool result = false;
			long[] array = new long[2];
			result = DoReadValues(UnitID, Address, 1, ref array);
			value = array[1];
			return result;
		}

		public bool ReadValues(int UnitID, long Address, int Number, ref long[] values)
		{
			return DoReadValues(UnitID, Address, Number, ref values);
		}

		/// <summary>
		/// Stores the value at index 1 of a 2-element array to match the 1-based layout that
		/// DoWriteValues reads.
		/// </summary>
		public bool WriteValue(long Address, long value)
		{
			long[] array = new long[2];
			array[1] = value;
			return WriteValues(-1, Address, 1, array);
		}

		public bool WriteValues(long Address, int Number, long[] values)
		{
			return WriteValues(-1, Address, Number, values);
		}

		public bool WriteValue(int UnitID, long Address, int Number, long value)
		{
			long[] array = new long[2];
			array[1] = value;
			return DoWriteValues(UnitID, Address, 1, array);
		}

		public bool WriteValues(int UnitID, long Address, int Number, long[] values)
		{
			return DoWriteValues(UnitID, Address, Number, values);
		}

		/// <summary>
		/// Sends blocks 1 to Number of WriteData in one request and returns true only when the
		/// reply matches the expected acknowledgement exactly; it returns false at once when not
		/// connected.
		/// </summary>
		public bool WriteValuesOptimised(typeOptimisedWriteData[] WriteData, int Number)
		{
			bool result = false;
			string reply = "";
			if (!Connected)
			{
				return result;
			}
			_lastError = "";
			int blockCount = 1;
			// Versioned.TypeName of an array ends in "()"; for an array the block count is Number
			// capped at the highest index, because index 0 is skipped.
			if (Strings.InStr(1, Versioned.TypeName(WriteData), "()") != 0)
			{
				blockCount = Number;
				if (blockCount > Information.UBound(WriteData, 1))
				{
					blockCount = Information.UBound(WriteData, 1);
				}
			}
			if (lastWriteValuesOptimisedWasError)
			{
				string data = "";
				while (ReceiveData(ref data))
				{
				}
				lastWriteValuesOptimisedWasError = false;
			}
			// Transaction numbers run from 1 to 99, so the high byte of the transaction field is
			// always 0.
			iTransID++;
			if (iTransID > 99)
			{
				iTransID = 1;
			}
			int transactionId = iTransID;
			int protocolId = 0;
			// The length field counts the bytes after it: 4 for the zero byte, the function code
			// and the 2-byte block count, plus 6 header bytes per block (unit, address, register
			// count, byte count) and that block's data. Example: two blocks of 3 values, 2 bytes
			// each, give 4 + (6 + 6) + (6 + 6) = 28.
			int mbapLength = 4;
			for (int j = 1; j <= blockCount; j++)
			{
				mbapLength = mbapLength + 6 + WriteData[j].Number * mvarNrOfBytes;
			}
			byte functionCode = 116;
			// Each 16-bit field is written high byte first, the high byte being the integer part
			// of the value divided by 256; for 28 that gives bytes 0 and 28.
			string transactionHeader = Conversions.ToString(Strings.Chr((int)((double)transactionId / 256.0))) + Conversions.ToString(Strings.Chr(transactionId % 256));
			transactionHeader = transactionHeader + Conversions.ToString(Strings.Chr((int)((double)protocolId / 256.0))) + Conversions.ToString(Strings.Chr(protocolId % 256));
			string request = transactionHeader + Conversions.ToString(Strings.Chr((int)((double)mbapLength / 256.0))) + Conversions.ToString(Strings.Chr(mbapLength % 256));
			// replyBody builds the reply expected on success: a zero byte, the function code, the block
			// count, and then the first block's header.
			string replyBody = "\0";
			replyBody += Conversions.ToString(Strings.Chr(functionCode));
			replyBody = replyBody + Conversions.ToString(Strings.Chr((int)((double)blockCount / 256.0))) + Conversions.ToString(Strings.Chr(blockCount % 256));
			request += replyBody;
			// An exception reply carries the class UnitID and the function code with its top bit
			// set (116 + 128 = 244); the receive loop compares bytes 7 and 8 of the reply with
			// this.
			string exceptionHeader = Conversions.ToString(Strings.Chr(UnitID));
			exceptionHeader += Conversions.ToString(Strings.Chr(functionCode + 128));
			for (int k = 1; k <= blockCount; k++)
			{
				// Blocks with a UnitID in 0..255 use their own unit; the else branch builds the
				// same block with the class UnitID instead.
				if (WriteData[k].UnitID >= 0 && WriteData[k].UnitID <= 255)
				{
					checked
					{
						long address = WriteData[k].Address;
						// The register count is the block's data size in 16-bit registers: 3
						// values of 4 bytes give 12 / 2 = 6 registers.
						long registerCount = (long)Math.Round((double)(WriteData[k].Number * mvarNrOfBytes) / 2.0);
						string blockHeader = Conversions.ToString(Strings.Chr(WriteData[k].UnitID));
						blockHeader = blockHeader + Conversions.ToString(Strings.Chr((int)((double)address / 256.0))) + Conversions.ToString(Strings.Chr((int)(address % 256)));
						blockHeader = blockHeader + Conversions.ToString(Strings.Chr((int)((double)registerCount / 256.0))) + Conversions.ToString(Strings.Chr((int)(registerCount % 256)));
						request += blockHeader;
						if (k == 1)
						{
							replyBody += blockHeader;
						}
						int byteCount = WriteData[k].Number * mvarNrOfBytes;
						// The byte-count field is one byte, so larger blocks are clamped to 255
						// here while all of their values are still appended.
						if (byteCount > 255)
						{
							byteCount = 255;
						}
						request += Conversions.ToString(Strings.Chr(byteCount));
						for (int l = 1; l <= WriteData[k].Number; l++)
						{
							request += ToBytes(WriteData[k].values[l], mvarNrOfBytes);
						}
					}
				}
				else
				{
					checked
					{
						long address = WriteData[k].Address;
						long registerCount = (long)Math.Round((double)(WriteData[k].Number * mvarNrOfBytes) / 2.0);
						string blockHeader = Conversions.ToString(Strings.Chr(mvarUnitID));
						blockHeader = blockHeader + Conversions.ToString(Strings.Chr((int)((double)address / 256.0))) + Conversions.ToString(Strings.Chr((int)(address % 256)));
						blockHeader = blockHeader + Conversions.ToString(Strings.Chr((int)((double)registerCount / 256.0))) + Conversions.ToString(Strings.Chr((int)(registerCount % 256)));
						request += blockHeader;
						if (k == 1)
						{
							replyBody += blockHeader;
						}
						int byteCount = WriteData[k].Number * mvarNrOfBytes;
						if (byteCount > 255)
						{
							byteCount = 255;
						}
						request += Conversions.ToString(Strings.Chr(byteCount));
						for (int m = 1; m <= WriteData[k].Number; m++)
						{
							request += ToBytes(WriteData[k].values[m], mvarNrOfBytes);
						}
					}
				}
			}
			if (Connected)
			{
				checked
				{
					// The trace lists each byte as a decimal number (Str adds a leading space) and
					// the milliseconds since the previous send, measured before LastSendTime is
					// updated.
					if (mvarMessageBytesEvent)
					{
						string sentTrace = "";
						for (int n = 1; n <= Strings.Len(request); n++)
						{
							sentTrace += Conversion.Str(Strings.Asc(Strings.Mid(request, n, 1)));
						}
						sentTrace = sentTrace + "                    " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
						ModbusMsgEvent?.Invoke("-> " + sentTrace);
					}
					SendData(request);
					LastSendTime = Environment.TickCount;
					int headerLength = transactionHeader.Length;
					int exceptionHeaderLength = exceptionHeader.Length;
					bool exceptionReceived = false;
					// The deadline and a 5 ms sleep per pass bound the wait; the loop stops once
					// 15 bytes (replyLength + 6) have arrived, the deadline passes, the connection
					// drops or an exception reply is seen.
					double deadline = Environment.TickCount + mvarTimeOut;
					int replyLength = 9;
					reply = "";
					do
					{
						string data = "";
						if (ReceiveData(ref data))
						{
							reply += data;
						}
						// An exception reply is recognised once 9 bytes are in: the same
						// transaction and protocol bytes, then the unit and the function code plus
						// 128 at positions 7 and 8, with the exception code in byte 9.
						if (reply.Length >= 9 && Operators.CompareString(Strings.Mid(reply, 1, headerLength), transactionHeader, false) == 0 && Operators.CompareString(Strings.Mid(reply, headerLength + 3, exceptionHeaderLength), exceptionHeader, false) == 0)
						{
							exceptionReceived = true;
						}
						Thread.Sleep(5);
					}
					while (reply.Length < replyLength + 6 && !((double)Environment.TickCount > deadline) && Connected && !exceptionReceived);
					// Any received byte resets the shared no-data counter; a call that gets
					// nothing while still connected adds one, and the third such call in a row,
					// across reads and writes, disconnects.
					if (reply.Length > 0)
					{
						if (exceptionReceived)
						{
							ShowModbusError(Strings.Asc(Strings.Mid(reply, 9, 1)));
						}
						else
						{
							// A successful reply must equal the sent header with length 9,
							// followed by replyBody, byte for byte.
							string expectedReply = transactionHeader + "\0\t" + replyBody;
							result = (Operators.CompareString(reply, expectedReply, false) == 0);
						}
						if (mvarMessageBytesEvent)
						{
							string receivedTrace = "";
							for (int n = 1; n <= Strings.Len(reply); n++)
							{
								receivedTrace += Conversion.Str(Strings.Asc(Strings.Mid(reply, n, 1)));
							}
							receivedTrace = receivedTrace + "                     " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
							ModbusMsgEvent?.Invoke("<- " + receivedTrace);
						}
						iCounterNoDataReceived = 0;
					}
					else if (Connected)
					{
						iCounterNoDataReceived++;
						if (iCounterNoDataReceived >= 3)
						{
							Disconnect();
						}
					}
					// A failed or timed-out exchange makes the next call to this method drain
					// stale data first.
					lastWriteValuesOptimisedWasError = !result;
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads Number values starting at Address into values[1..Number] and returns true only
		/// when the reply has the sent transaction, unit and function code and its length field
		/// fits the bytes received; values is not written otherwise.
		/// </summary>
		private bool DoReadValues(int UnitID, long Address, int Number, ref long[] values)
		{
			bool result = false;
			string request = "";
			string reply = "";
			if (!Connected)
			{
				return result;
			}
			_lastError = "";
			if (lastDoReadValuesWasError)
			{
				string data = "";
				while (ReceiveData(ref data))
				{
				}
				lastDoReadValuesWasError = false;
			}
			iTransID++;
			if (iTransID > 99)
			{
				iTransID = 1;
			}
			int transactionId = iTransID;
			int protocolId = 0;
			checked
			{
				// Length 6 covers the unit, function code, 2-byte address and 2-byte register
				// count.
				int mbapLength = 6;
				// Out-of-range units, such as the -1 passed by the overloads without a unit, fall
				// back to the class UnitID.
				if (UnitID < 0 || UnitID > 255)
				{
					UnitID = mvarUnitID;
				}
				byte functionCode = 3;
				// Example: 5 values of 2 bytes ask for 5 registers; with DWords set, 10.
				long registerCount = (long)Math.Round((double)(Number * mvarNrOfBytes) / 2.0);
				// ToBytes writes these header fields in the byte order WordOrder selects, high
				// byte first under the default order 0.
				string transactionHeader = ToBytes(transactionId, 2);
				transactionHeader += ToBytes(protocolId, 2);
				request = transactionHeader + ToBytes(mbapLength, 2);
				string unitAndFunction = Conversions.ToString(Strings.Chr(UnitID));
				unitAndFunction += Conversions.ToString(Strings.Chr(functionCode));
				string exceptionHeader = Conversions.ToString(Strings.Chr(UnitID));
				exceptionHeader += Conversions.ToString(Strings.Chr(functionCode + 128));
				request = request + unitAndFunction + ToBytes(Address, 2);
				request += ToBytes(registerCount, 2);
				if (Connected)
				{
					double sendTime = Environment.TickCount;
					if (mvarMessageBytesEvent)
					{
						string sentTrace = "";
						for (int i = 1; i <= Strings.Len(request); i++)
						{
							sentTrace += Conversion.Str(Strings.Asc(Strings.Mid(request, i, 1)));
						}
						sentTrace = sentTrace + "                    " + Conversion.Str(Conversion.Fix(sendTime - LastSendTime)) + " ms";
						ModbusMsgEvent?.Invoke("-> " + sentTrace);
					}
					// One pending chunk is read and discarded before sending, and reply is reset
					// after the send.
					ReceiveData(ref reply);
					SendData(request);
					LastSendTime = sendTime;
					double deadline = Environment.TickCount + mvarTimeOut;
					// A normal reply carries the unit, function code and byte count plus the data;
					// with 6 header bytes in front, the loop waits for 9 + Number * width bytes,
					// for example 13 for two 2-byte values.
					int replyLength = 3 + Number * mvarNrOfBytes;
					reply = "";
					int headerLength = transactionHeader.Length;
					int unitAndFunctionLength = unitAndFunction.Length;
					bool exceptionReceived = false;
					do
					{
						string data = "";
						if (ReceiveData(ref data))
						{
							reply += data;
						}
						if (reply.Length >= 9 && Operators.CompareString(Strings.Mid(reply, 1, headerLength), transactionHeader, false) == 0 && Operators.CompareString(Strings.Mid(reply, headerLength + 3, unitAndFunctionLength), exceptionHeader, false) == 0)
						{
							exceptionReceived = true;
						}
						Thread.Sleep(5);
					}
					while (reply.Length < replyLength + 6 && !((double)Environment.TickCount > deadline) && Connected && !exceptionReceived);
					if (reply.Length > 0)
					{
						// Fewer than 9 bytes cannot hold a full reply header and are reported as
						// error 0.
						if (reply.Length < 9)
						{
							ShowModbusError(0);
						}
						else if (exceptionReceived)
						{
							ShowModbusError(Strings.Asc(Strings.Mid(reply, 9, 1)));
						}
						else
						{
							result = (Operators.CompareString(Strings.Mid(reply, 1, headerLength), transactionHeader, false) == 0 && Operators.CompareString(Strings.Mid(reply, headerLength + 3, unitAndFunctionLength), unitAndFunction, false) == 0);
							if (!result)
							{
								for (int j = 1; j <= reply.Length; j++)
								{
									result = (Operators.CompareString(Strings.Mid(reply, 1, headerLength), transactionHeader, false) == 0 && Operators.CompareString(Strings.Mid(reply, headerLength + 3, unitAndFunctionLength), unitAndFunction, false) == 0);
									if (result)
									{
										break;
									}
								}
							}
							// The length field at bytes 5 and 6, plus the 6 bytes before the unit,
							// must not exceed what was received, or the data is not read.
							int mbapLengthReceived = Strings.Asc(Strings.Mid(reply, headerLength + 1, 1)) * 256 + Strings.Asc(Strings.Mid(reply, headerLength + 2, 1));
							result &= mbapLengthReceived + 6 <= reply.Length;
							if (result)
							{
								// Data starts at byte 10, after the transaction, protocol, length,
								// unit, function code and byte count; value k starts at 10 + (k -
								// 1) * width, so with 4-byte values the second value starts at
								// byte 14.
								for (int k = 1; k <= Number; k++)
								{
									values[k] = FromBytes(Strings.Mid(reply, 10 + (k - 1) * mvarNrOfBytes), mvarNrOfBytes);
								}
							}
						}
						if (mvarMessageBytesEvent)
						{
							string receivedTrace = "";
							for (int l = 1; l <= Strings.Len(reply); l++)
							{
								receivedTrace += Conversion.Str(Strings.Asc(Strings.Mid(reply, l, 1)));
							}
							receivedTrace = receivedTrace + "                     " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
							ModbusMsgEvent?.Invoke("<- " + receivedTrace);
						}
						iCounterNoDataReceived = 0;
					}
					else if (Connected)
					{
						iCounterNoDataReceived++;
						if (iCounterNoDataReceived >= 3)
						{
							Disconnect();
						}
					}
					lastDoReadValuesWasError = !result;
					return result;
				}
				return result;
			}
		}

		/// <summary>
		/// Writes values[1..Number] to consecutive registers from Address and returns true only
		/// when the reply is the exact 12-byte echo of the request header.
		/// </summary>
		private bool DoWriteValues(int UnitID, long Address, int Number, long[] values)
		{
			bool result = false;
			string reply = "";
			if (!Connected)
			{
				return result;
			}
			_lastError = "";
			// Number is capped at the highest index of values, because index 0 is not sent.
			if (Strings.InStr(1, Versioned.TypeName(values), "()") == 0)
			{
				Number = 1;
			}
			else if (Number > Information.UBound(values, 1))
			{
				Number = Information.UBound(values, 1);
			}
			if (lastDoWriteValuesWasError)
			{
				string data = "";
				while (ReceiveData(ref data))
				{
				}
				lastDoWriteValuesWasError = false;
			}
			iTransID++;
			if (iTransID > 99)
			{
				iTransID = 1;
			}
			int transactionId = iTransID;
			int protocolId = 0;
			checked
			{
				// Length: unit, function code, 2-byte address, 2-byte register count and byte
				// count make 7, plus the data; 3 two-byte values give 13.
				int mbapLength = 7 + Number * mvarNrOfBytes;
				if (UnitID < 0 || UnitID > 255)
				{
					UnitID = mvarUnitID;
				}
				byte functionCode = 16;
				long registerCount = (long)Math.Round((double)(Number * mvarNrOfBytes) / 2.0);
				string transactionHeader = Conversions.ToString(Strings.Chr((int)((double)transactionId / 256.0))) + Conversions.ToString(Strings.Chr(transactionId % 256));
				transactionHeader = transactionHeader + Conversions.ToString(Strings.Chr((int)((double)protocolId / 256.0))) + Conversions.ToString(Strings.Chr(protocolId % 256));
				string request = transactionHeader + Conversions.ToString(Strings.Chr((int)((double)mbapLength / 256.0))) + Conversions.ToString(Strings.Chr(mbapLength % 256));
				string requestHeader = Conversions.ToString(Strings.Chr(UnitID));
				requestHeader += Conversions.ToString(Strings.Chr(functionCode));
				requestHeader = requestHeader + Conversions.ToString(Strings.Chr((int)((double)Address / 256.0))) + Conversions.ToString(Strings.Chr((int)(Address % 256)));
				requestHeader = requestHeader + Conversions.ToString(Strings.Chr((int)((double)registerCount / 256.0))) + Conversions.ToString(Strings.Chr((int)(registerCount % 256)));
				request += requestHeader;
				request += Conversions.ToString(Strings.Chr(Number * mvarNrOfBytes));
				string exceptionHeader = Conversions.ToString(Strings.Chr(UnitID));
				exceptionHeader += Conversions.ToString(Strings.Chr(functionCode + 128));
				for (int i = 1; i <= Number; i++)
				{
					request += ToBytes(values[i], mvarNrOfBytes);
				}
				if (Connected)
				{
					if (mvarMessageBytesEvent)
					{
						string sentTrace = "";
						for (int j = 1; j <= Strings.Len(request); j++)
						{
							sentTrace += Conversion.Str(Strings.Asc(Strings.Mid(request, j, 1)));
						}
						sentTrace = sentTrace + "                    " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
						ModbusMsgEvent?.Invoke("-> " + sentTrace);
					}
					ReceiveData(ref reply);
					SendData(request);
					LastSendTime = Environment.TickCount;
					reply = "";
					int headerLength = transactionHeader.Length;
					int exceptionHeaderLength = exceptionHeader.Length;
					bool exceptionReceived = false;
					double deadline = Environment.TickCount + mvarTimeOut;
					// Waits for 12 bytes: the 6-byte MBAP header, then the unit, function code,
					// address and register count.
					do
					{
						string data = "";
						if (ReceiveData(ref data))
						{
							reply += data;
						}
						if (reply.Length >= 9 && Operators.CompareString(Strings.Mid(reply, 1, headerLength), transactionHeader, false) == 0 && Operators.CompareString(Strings.Mid(reply, headerLength + 3, exceptionHeaderLength), exceptionHeader, false) == 0)
						{
							exceptionReceived = true;
						}
						Thread.Sleep(5);
					}
					while (reply.Length < 12 && !((double)Environment.TickCount > deadline) && Connected && !exceptionReceived);
					if (reply.Length > 0)
					{
						if (exceptionReceived)
						{
							ShowModbusError(Strings.Asc(Strings.Mid(reply, 9, 1)));
						}
						else
						{
							// The reply must repeat the transaction header, a length of 6, and the
							// sent unit, function code, address and register count exactly.
							string expectedReply = transactionHeader + "\0\u0006" + requestHeader;
							result = (Operators.CompareString(reply, expectedReply, false) == 0);
						}
						if (mvarMessageBytesEvent)
						{
							string receivedTrace = "";
							for (int k = 1; k <= Strings.Len(reply); k++)
							{
								receivedTrace += Conversion.Str(Strings.Asc(Strings.Mid(reply, k, 1)));
							}
							receivedTrace = receivedTrace + "                     " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
							ModbusMsgEvent?.Invoke("<- " + receivedTrace);
						}
						iCounterNoDataReceived = 0;
					}
					else if (Connected)
					{
						iCounterNoDataReceived++;
						if (iCounterNoDataReceived >= 3)
						{
							Disconnect();
						}
					}
					lastDoWriteValuesWasError = !result;
					return result;
				}
				return result;
			}
		}

		/// <summary>
		/// Maps a Modbus exception code to text, stores it in LastError and raises ModbusError;
		/// unmapped codes, including the 0 used for short replies, give "Unknown modbus error"
		/// followed by the number.
		/// </summary>
		private void ShowModbusError(int ErrorNr)
		{
			string argument = "Unknown modbus error " + Conversion.Str(ErrorNr);
			switch (ErrorNr)
			{
			case 1:
				argument = "Illegal Function";
				break;
			case 2:
				argument = "Illegal Data Address";
				break;
			case 3:
				argument = "Illegal Data Value";
				break;
			case 4:
				argument = "Server Failure";
				break;
			case 5:
				argument = "Acknowledge";
				break;
			case 6:
				argument = "Server Busy";
				break;
			// Codes 10 and 11 share one message.
			case 10:
			case 11:
				argument = "Gateway Problem";
				break;
			}
			_lastError = argument;
			ModbusErrorEvent?.Invoke(argument);
		}

		/// <summary>
		/// Encodes the low NrOfBytes bytes of value, one character per byte, by taking value mod
		/// 256 and then dividing by 256, repeated once per byte. With WordOrder 0 each byte is
		/// prepended, giving most significant first; with 1 each byte is appended, giving least
		/// significant first. Example: 4660 in 2 bytes gives bytes 18, 52 under order 0 and 52, 18
		/// under order 1. With 4 bytes, order 1 reverses all four bytes, not only the two
		/// registers.
		/// </summary>
		private string ToBytes(long value, int NrOfBytes = 2)
		{
			string result = "";
			checked
			{
				if (mvarWordOrder == 1)
				{
					for (int i = 1; i <= NrOfBytes; i++)
					{
						result += Conversions.ToString(Strings.Chr((int)(value % 256L)));
						value = (long)((double)value / 256.0);
					}
				}
				else
				{
					for (int j = 1; j <= NrOfBytes; j++)
					{
						result = Conversions.ToString(Strings.Chr((int)(value % 256L))) + result;
						value = (long)((double)value / 256.0);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Inverse of ToBytes: reads the first NrOfBytes characters, or fewer if value is shorter,
		/// and folds them into a base-256 number, walking from the last byte back under WordOrder
		/// 1. Example: bytes 18, 52 give 18 * 256 + 52 = 4660 under order 0; an empty string gives
		/// 0.
		/// </summary>
		private long FromBytes(string value, int NrOfBytes = 2)
		{
			long result = 0L;
			if (value.Length < NrOfBytes)
			{
				NrOfBytes = value.Length;
			}
			checked
			{
				if (mvarWordOrder == 1)
				{
					for (int i = NrOfBytes; i >= 1; i += -1)
					{
						result = result * 256 + Strings.Asc(Strings.Mid(value, i, 1));
					}
				}
				else
				{
					for (int j = 1; j <= NrOfBytes; j++)
					{
						result = result * 256 + Strings.Asc(Strings.Mid(value, j, 1));
					}
				}
				return result;
			}
		}
	}
}
