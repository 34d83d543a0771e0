using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Threading;

namespace ControllerComm
{
	/// <summary>
	/// Modbus TCP client that builds each frame as a string with one character per byte. Every
	/// request waits synchronously for its reply, and only one request is outstanding at a time.
	/// </summary>
	public class class_ModbusTCPIP : SocketConnection
	{
		public delegate void ModbusErrorEventHandler(string Msg);

		public delegate void ModbusMsgEventHandler(string Msg);

		public struct typeOptimisedWriteData
		{
			public int UnitID;

			public long Address;

			public int Number;

			public long[] values;
		}

		private byte mvarUnitID;

		private byte mvarWordOrder;

		private bool mvarDWORD;

		private bool mvarMessageBytesEvent;

		private long mvarTimeOut;

		private double LastSendTime;

		private int mvarNrOfBytes;

		private int iTransID;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModbusMsgEventHandler ModbusMsgEvent;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModbusErrorEventHandler ModbusErrorEvent;

		private string _lastError;

		private bool lastWriteValuesOptimisedWasError;

		private bool lastDoReadValuesWasError;

		private bool lastDoWriteValuesWasError;

		public class_ModbusTCPIP()
		{
			// The defaults are unit 255, byte order 0, 16-bit values and a 5000 ms reply timeout.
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
			add
			{
				// This is a lock-free subscribe. It retries the compare-exchange until no other
				// thread has changed the handler list in between.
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
			set
			{
				// This sets how many bytes each value takes on the wire. The register count sent
				// is Number * bytes / 2, so 3 values use 3 registers as words and 6 registers as
				// DWORDs.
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
				// Only 0 and 1 are meaningful. Anything larger is stored as 1.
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
		/// Value arrays are 1-based throughout this class, so element 0 is never read or written
		/// and a single value needs an array of length 2.
		/// </summary>
		public bool ReadValue(long Address, ref long value)
		{
			bool result = false;
			long[] array = new long[2];
			// A unit id of -1 is outside 0..255, so DoReadValues falls back to the UnitID
			// property.
			result = ReadValues(-1, Address, 1, ref array);
			value = array[1];
			return result;
		}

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
		/// Sends several write blocks in one frame with function code 116. Each block carries its
		/// own unit id, address and count, and the reply echoes only the block count and the first
		/// block's header. WriteData is 1-based.
		/// </summary>
		public bool WriteValuesOptimised(typeOptimisedWriteData[] WriteData, int Number)
		{
			bool result = false;
			string value = "";
			if (!Connected)
			{
				return result;
			}
			_lastError = "";
			int num = 1;
			// Versioned.TypeName ends in "()" only for an array. For a non-array, exactly one
			// block is sent, and Number is capped at the highest index present.
			if (Strings.InStr(1, Versioned.TypeName(WriteData), "()") != 0)
			{
				num = Number;
				if (num > Information.UBound(WriteData, 1))
				{
					num = Information.UBound(WriteData, 1);
				}
			}
			// After a failed exchange, late bytes may still arrive. They are drained here so they
			// are not taken as the reply to this request.
			if (lastWriteValuesOptimisedWasError)
			{
				string data = "";
				while (ReceiveData(ref data))
				{
				}
				lastWriteValuesOptimisedWasError = false;
			}
			// The transaction id cycles through 1..99 and is compared against the reply's first
			// bytes to match it to this request.
			iTransID++;
			if (iTransID > 99)
			{
				iTransID = 1;
			}
			int i = iTransID;
			int num2 = 0;
			// This is the MBAP length field: 4 bytes (unit, function, block count) plus 6 header
			// bytes and the data bytes for each block. For example, two word blocks of 3 values
			// give 4 + (6+6) + (6+6) = 28.
			int num3 = 4;
			int num4 = num;
			for (int j = 1; j <= num4; j++)
			{
				num3 = num3 + 6 + WriteData[j].Number * mvarNrOfBytes;
			}
			byte b = 116;
			string str = Conversions.ToString(Strings.Chr((int)((double)i / 256.0))) + Conversions.ToString(Strings.Chr(i % 256));
			str = str + Conversions.ToString(Strings.Chr((int)((double)num2 / 256.0))) + Conversions.ToString(Strings.Chr(num2 % 256));
			string path = str + Conversions.ToString(Strings.Chr((int)((double)num3 / 256.0))) + Conversions.ToString(Strings.Chr(num3 % 256));
			// str2 builds the reply expected on success: a zero byte, the function code, the block
			// count, and then the first block's header.
			string str2 = "\0";
			str2 += Conversions.ToString(Strings.Chr(b));
			str2 = str2 + Conversions.ToString(Strings.Chr((int)((double)num / 256.0))) + Conversions.ToString(Strings.Chr(num % 256));
			path += str2;
			// An exception reply carries the default unit id and the function code with bit 7 set
			// (116 + 128).
			string str3 = Conversions.ToString(Strings.Chr((int)UnitID));
			str3 += Conversions.ToString(Strings.Chr((int)(b + 128)));
			int num5 = num;
			for (int k = 1; k <= num5; k++)
			{
				// A block whose unit id is outside 0..255 is sent to the default unit id instead.
				if (WriteData[k].UnitID >= 0 && WriteData[k].UnitID <= 255)
				{
					checked
					{
						long num6 = WriteData[k].Address;
						long num7 = (long)Math.Round((double)(WriteData[k].Number * mvarNrOfBytes) / 2.0);
						string str4 = Conversions.ToString(Strings.Chr(WriteData[k].UnitID));
						str4 = str4 + Conversions.ToString(Strings.Chr((int)((double)num6 / 256.0))) + Conversions.ToString(Strings.Chr((int)(num6 % 256)));
						str4 = str4 + Conversions.ToString(Strings.Chr((int)((double)num7 / 256.0))) + Conversions.ToString(Strings.Chr((int)(num7 % 256)));
						path += str4;
						if (k == 1)
						{
							str2 += str4;
						}
						int num8 = WriteData[k].Number * mvarNrOfBytes;
						// The per-block byte count is a single byte, so it is capped at 255 even
						// when more data follows.
						if (num8 > 255)
						{
							num8 = 255;
						}
						path += Conversions.ToString(Strings.Chr(num8));
						int number = WriteData[k].Number;
						for (int l = 1; l <= number; l++)
						{
							path += ToBytes(WriteData[k].values[l], mvarNrOfBytes);
						}
					}
				}
				else
				{
					checked
					{
						long num6 = WriteData[k].Address;
						long num7 = (long)Math.Round((double)(WriteData[k].Number * mvarNrOfBytes) / 2.0);
						string str4 = Conversions.ToString(Strings.Chr(mvarUnitID));
						str4 = str4 + Conversions.ToString(Strings.Chr((int)((double)num6 / 256.0))) + Conversions.ToString(Strings.Chr((int)(num6 % 256)));
						str4 = str4 + Conversions.ToString(Strings.Chr((int)((double)num7 / 256.0))) + Conversions.ToString(Strings.Chr((int)(num7 % 256)));
						path += str4;
						if (k == 1)
						{
							str2 += str4;
						}
						int num8 = WriteData[k].Number * mvarNrOfBytes;
						if (num8 > 255)
						{
							num8 = 255;
						}
						path += Conversions.ToString(Strings.Chr(num8));
						int number = WriteData[k].Number;
						for (int m = 1; m <= number; m++)
						{
							path += ToBytes(WriteData[k].values[m], mvarNrOfBytes);
						}
					}
				}
			}
			if (Connected)
			{
				checked
				{
					if (mvarMessageBytesEvent)
					{
						string text = "";
						int num9 = Strings.Len(path);
						for (int n = 1; n <= num9; n++)
						{
							text += Conversion.Str(Strings.Asc(Strings.Mid(path, n, 1)));
						}
						// The trace shows each byte as a decimal number, followed by the
						// milliseconds since the previous send.
						text = text + "                    " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
						ModbusMsgEventHandler modbusMsgEvent = this.ModbusMsgEvent;
						modbusMsgEvent?.Invoke("-> " + text);
					}
					SendData(path);
					LastSendTime = Environment.TickCount;
					int length = str.Length;
					int length2 = str3.Length;
					bool flag = false;
					double num10 = Environment.TickCount + mvarTimeOut;
					// The loop stops when enough bytes have arrived, when the timeout passes, when
					// the connection drops, or as soon as an exception reply is recognised.
					num2 = 9;
					value = "";
					do
					{
						string data = "";
						if (ReceiveData(ref data))
						{
							value += data;
						}
						// An exception reply is recognised once at least 9 bytes are present. It
						// must match the first 4 sent bytes (transaction and protocol id), and
						// bytes 7-8 must be the unit id and the function code + 128. Byte 9 holds
						// the exception code.
						if (value.Length >= 9 && Operators.CompareString(Strings.Mid(value, 1, length), str, false) == 0 && Operators.CompareString(Strings.Mid(value, length + 3, length2), str3, false) == 0)
						{
							flag = true;
						}
						Thread.Sleep(5);
					}
					while (value.Length < num2 + 6 && !((double)Environment.TickCount > num10) && Connected && !flag);
					if (value.Length > 0)
					{
						if (flag)
						{
							ShowModbusError(Strings.Asc(Strings.Mid(value, 9, 1)));
						}
						else
						{
							// A successful reply must equal the sent header with length 9,
							// followed by str2, byte for byte.
							string str5 = str + "\0\t" + str2;
							result = (Operators.CompareString(value, str5, false) == 0);
						}
						if (mvarMessageBytesEvent)
						{
							string text3 = "";
							int num11 = Strings.Len(value);
							for (int num12 = 1; num12 <= num11; num12++)
							{
								text3 += Conversion.Str(Strings.Asc(Strings.Mid(value, num12, 1)));
							}
							text3 = text3 + "                     " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
							ModbusMsgEventHandler modbusMsgEvent2 = this.ModbusMsgEvent;
							modbusMsgEvent2?.Invoke("<- " + text3);
						}
						// Three calls in a row that receive nothing at all disconnect the socket.
						// Any reply resets the count.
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
					// The flag makes the next call drain stale input first.
					lastWriteValuesOptimisedWasError = !result;
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads holding registers with function 3. The values land in values[1..Number], so the
		/// array must have at least Number+1 elements.
		/// </summary>
		private bool DoReadValues(int UnitID, long Address, int Number, ref long[] values)
		{
			bool result = false;
			string text = "";
			string value = "";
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
			int num = iTransID;
			int num2 = 0;
			checked
			{
				int num3 = 6;
				// A unit id outside 0..255 selects the UnitID property.
				if (UnitID < 0 || UnitID > 255)
				{
					UnitID = mvarUnitID;
				}
				byte b = 3;
				long address = Address;
				// The quantity field counts 16-bit registers, e.g. 5 DWORD values request 10
				// registers.
				long num4 = (long)Math.Round((double)(Number * mvarNrOfBytes) / 2.0);
				string str = ToBytes(num, 2);
				str += ToBytes(num2, 2);
				text = str + ToBytes(num3, 2);
				string str2 = Conversions.ToString(Strings.Chr(UnitID));
				str2 += Conversions.ToString(Strings.Chr((int)b));
				string str3 = Conversions.ToString(Strings.Chr(UnitID));
				str3 += Conversions.ToString(Strings.Chr(b + 128));
				text = text + str2 + ToBytes(address, 2);
				text += ToBytes(num4, 2);
				if (Connected)
				{
					double num5 = Environment.TickCount;
					if (mvarMessageBytesEvent)
					{
						string text2 = "";
						int num6 = Strings.Len(text);
						for (int i = 1; i <= num6; i++)
						{
							text2 += Conversion.Str(Strings.Asc(Strings.Mid(text, i, 1)));
						}
						text2 = text2 + "                    " + Conversion.Str(Conversion.Fix(num5 - LastSendTime)) + " ms";
						ModbusMsgEventHandler modbusMsgEvent = this.ModbusMsgEvent;
						modbusMsgEvent?.Invoke("-> " + text2);
					}
					// One receive before sending discards a pending chunk left over from an
					// earlier exchange.
					ReceiveData(ref value);
					SendData(text);
					LastSendTime = num5;
					double num7 = Environment.TickCount;
					double num8 = num7 + mvarTimeOut;
					num3 = 3 + Number * mvarNrOfBytes;
					value = "";
					int length = str.Length;
					int length2 = str2.Length;
					bool flag = false;
					do
					{
						string data = "";
						if (ReceiveData(ref data))
						{
							value += data;
						}
						if (value.Length >= 9 && Operators.CompareString(Strings.Mid(value, 1, length), str, false) == 0 && Operators.CompareString(Strings.Mid(value, length + 3, length2), str3, false) == 0)
						{
							flag = true;
						}
						Thread.Sleep(5);
					}
					while (value.Length < num3 + 6 && !((double)Environment.TickCount > num8) && Connected && !flag);
					if (value.Length > 0)
					{
						// A reply shorter than 9 bytes is reported as "Unknown modbus error 0".
						if (value.Length < 9)
						{
							ShowModbusError(0);
						}
						else if (flag)
						{
							ShowModbusError(Strings.Asc(Strings.Mid(value, 9, 1)));
						}
						else
						{
							result = (Operators.CompareString(Strings.Mid(value, 1, length), str, false) == 0 && Operators.CompareString(Strings.Mid(value, length + 3, length2), str2, false) == 0);
							if (!result)
							{
								int length3 = value.Length;
								for (int j = 1; j <= length3; j++)
								{
									result = (Operators.CompareString(Strings.Mid(value, 1, length), str, false) == 0 && Operators.CompareString(Strings.Mid(value, length + 3, length2), str2, false) == 0);
									if (result)
									{
										break;
									}
								}
							}
							// The MBAP length (bytes 5-6) plus the 6 bytes before it must fit
							// within what was received. Otherwise the values are not decoded and
							// the call fails.
							int num9 = Strings.Asc(Strings.Mid(value, length + 1, 1)) * 256 + Strings.Asc(Strings.Mid(value, length + 2, 1));
							result &= num9 + 6 <= value.Length;
							if (result)
							{
								int number = Number;
								for (int k = 1; k <= number; k++)
								{
									// Data starts at byte 10, after the 6-byte MBAP header, the
									// unit id, the function code and the byte count.
									values[k] = FromBytes(Strings.Mid(value, 10 + (k - 1) * mvarNrOfBytes), mvarNrOfBytes);
								}
							}
						}
						if (mvarMessageBytesEvent)
						{
							string text3 = "";
							int num10 = Strings.Len(value);
							for (int l = 1; l <= num10; l++)
							{
								text3 += Conversion.Str(Strings.Asc(Strings.Mid(value, l, 1)));
							}
							text3 = text3 + "                     " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
							ModbusMsgEventHandler modbusMsgEvent2 = this.ModbusMsgEvent;
							modbusMsgEvent2?.Invoke("<- " + text3);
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
		/// Writes holding registers with function 16, taking values from values[1..Number]. The
		/// call succeeds only if the reply echoes the unit, function, address and quantity.
		/// </summary>
		private bool DoWriteValues(int UnitID, long Address, int Number, long[] values)
		{
			bool result = false;
			string value = "";
			if (!Connected)
			{
				return result;
			}
			_lastError = "";
			// A non-array sends one value, and Number is capped at the array's highest index.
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
			int num = iTransID;
			int num2 = 0;
			checked
			{
				// The MBAP length is 7 (unit, function, address, quantity, byte count) plus the
				// data bytes, e.g. 4 word values give 15.
				int num3 = 7 + Number * mvarNrOfBytes;
				if (UnitID < 0 || UnitID > 255)
				{
					UnitID = (int)Math.Round(Conversion.Val(mvarUnitID));
				}
				byte b = 16;
				long num4 = Address;
				long num5 = (long)Math.Round((double)(Number * mvarNrOfBytes) / 2.0);
				string str = Conversions.ToString(Strings.Chr((int)((double)num / 256.0))) + Conversions.ToString(Strings.Chr(num % 256));
				str = str + Conversions.ToString(Strings.Chr((int)((double)num2 / 256.0))) + Conversions.ToString(Strings.Chr(num2 % 256));
				string path = str + Conversions.ToString(Strings.Chr((int)((double)num3 / 256.0))) + Conversions.ToString(Strings.Chr(num3 % 256));
				string str2 = Conversions.ToString(Strings.Chr(UnitID));
				str2 += Conversions.ToString(Strings.Chr((int)b));
				str2 = str2 + Conversions.ToString(Strings.Chr((int)((double)num4 / 256.0))) + Conversions.ToString(Strings.Chr((int)(num4 % 256)));
				str2 = str2 + Conversions.ToString(Strings.Chr((int)((double)num5 / 256.0))) + Conversions.ToString(Strings.Chr((int)(num5 % 256)));
				path += str2;
				// The byte count is one byte, so Number * bytes must stay at most 255 or Chr
				// throws.
				path += Conversions.ToString(Strings.Chr(Number * mvarNrOfBytes));
				string str3 = Conversions.ToString(Strings.Chr(UnitID));
				str3 += Conversions.ToString(Strings.Chr(b + 128));
				int num6 = Number;
				for (int i = 1; i <= num6; i++)
				{
					path += ToBytes(values[i], mvarNrOfBytes);
				}
				if (Connected)
				{
					if (mvarMessageBytesEvent)
					{
						string text = "";
						int num7 = Strings.Len(path);
						for (int j = 1; j <= num7; j++)
						{
							text += Conversion.Str(Strings.Asc(Strings.Mid(path, j, 1)));
						}
						text = text + "                    " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
						ModbusMsgEventHandler modbusMsgEvent = this.ModbusMsgEvent;
						modbusMsgEvent?.Invoke("-> " + text);
					}
					ReceiveData(ref value);
					SendData(path);
					LastSendTime = Environment.TickCount;
					value = "";
					int length = str.Length;
					int length2 = str3.Length;
					bool flag = false;
					double num8 = Environment.TickCount + mvarTimeOut;
					do
					{
						string data = "";
						if (ReceiveData(ref data))
						{
							value += data;
						}
						if (value.Length >= 9 && Operators.CompareString(Strings.Mid(value, 1, length), str, false) == 0 && Operators.CompareString(Strings.Mid(value, length + 3, length2), str3, false) == 0)
						{
							flag = true;
						}
						Thread.Sleep(5);
					}
					while (value.Length < 12 && !((double)Environment.TickCount > num8) && Connected && !flag);
					if (value.Length > 0)
					{
						if (flag)
						{
							ShowModbusError(Strings.Asc(Strings.Mid(value, 9, 1)));
						}
						else
						{
							// The expected reply is the sent transaction and protocol id, length
							// 6, and the first 6 bytes of the request body.
							string str4 = str + "\0\u0006" + str2;
							result = (Operators.CompareString(value, str4, false) == 0);
						}
						if (mvarMessageBytesEvent)
						{
							string text2 = "";
							int num9 = Strings.Len(value);
							for (int k = 1; k <= num9; k++)
							{
								text2 += Conversion.Str(Strings.Asc(Strings.Mid(value, k, 1)));
							}
							text2 = text2 + "                     " + Conversion.Str(Conversion.Fix((double)Environment.TickCount - LastSendTime)) + " ms";
							ModbusMsgEventHandler modbusMsgEvent2 = this.ModbusMsgEvent;
							modbusMsgEvent2?.Invoke("<- " + text2);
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
		/// Maps a Modbus exception code to text, stores it in LastError and raises ModbusError.
		/// Codes with no case are reported as unknown, together with their number.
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
			case 10:
			case 11:
				argument = "Gateway Problem";
				break;
			}
			_lastError = argument;
			ModbusErrorEventHandler modbusErrorEvent = this.ModbusErrorEvent;
			modbusErrorEvent?.Invoke(argument);
		}

		/// <summary>
		/// Splits a value into NrOfBytes bytes. Order 0 puts the most significant byte first and
		/// order 1 the least significant first, so 0x1234 becomes 0x12 0x34 or 0x34 0x12. With 4
		/// bytes, order 1 reverses all four bytes, not just the two words.
		/// </summary>
		private string ToBytes(long value, int NrOfBytes = 2)
		{
			string result = "";
			checked
			{
				if (mvarWordOrder == 1)
				{
					int num = NrOfBytes;
					for (int i = 1; i <= num; i++)
					{
						result += Conversions.ToString(Strings.Chr((int)(value % 256L)));
						value = (long)((double)value / 256.0);
					}
				}
				else
				{
					int num2 = NrOfBytes;
					for (int j = 1; j <= num2; j++)
					{
						result = Conversions.ToString(Strings.Chr((int)(value % 256L))) + result;
						value = (long)((double)value / 256.0);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// This is the inverse of ToBytes for the same WordOrder. If the string is shorter than
		/// NrOfBytes, only the bytes present are combined.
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
					int num = NrOfBytes;
					for (int i = num; i >= 1; i += -1)
					{
						result = result * 256 + Strings.Asc(Strings.Mid(value, i, 1));
					}
				}
				else
				{
					int num2 = NrOfBytes;
					for (int j = 1; j <= num2; j++)
					{
						result = result * 256 + Strings.Asc(Strings.Mid(value, j, 1));
					}
				}
				return result;
			}
		}
	}
}
