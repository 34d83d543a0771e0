using Microsoft.VisualBasic;
using System;
using System.Net.Sockets;
using System.Text;

namespace ControllerComm
{
	/// <summary>
	/// TCP client socket under class_ModbusTCPIP. Frames are strings of one character per byte,
	/// built with Strings.Chr and read with Strings.Asc, so every byte is mapped through those same
	/// two functions (the ANSI code page of the current culture, e.g. 1252): a byte above 127
	/// survives the trip, which UTF-8 or ASCII would break.
	/// </summary>
	public class SocketConnection
	{
		private const int CONNECTTIMEOUT = 3000;

		private Socket _socket;

		private readonly object _lock = new object();

		protected int iCounterNoDataReceived;

		public string ServerAddress { get; set; }

		public int ServerPort { get; set; }

		public bool Connected
		{
			get
			{
				Socket socket = _socket;
				return socket != null && socket.Connected;
			}
		}

		/// <summary>
		/// Connects to ServerAddress:ServerPort and waits at most CONNECTTIMEOUT ms. It runs on the
		/// connect thread, so it never throws: a failed attempt leaves Connected false.
		/// </summary>
		public void ConnectToDevice()
		{
			Disconnect();
			Socket socket = null;
			try
			{
				socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				socket.NoDelay = true;
				IAsyncResult ar = socket.BeginConnect(ServerAddress, ServerPort, null, null);
				if (ar.AsyncWaitHandle.WaitOne(CONNECTTIMEOUT) && socket.Connected)
				{
					socket.EndConnect(ar);
					iCounterNoDataReceived = 0;
					lock (_lock)
					{
						_socket = socket;
					}
					return;
				}
			}
			catch (Exception)
			{
			}
			try
			{
				socket?.Close();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Closes the socket. A second call, or a call without a connection, does nothing.
		/// </summary>
		public void Disconnect()
		{
			Socket socket;
			lock (_lock)
			{
				socket = _socket;
				_socket = null;
			}
			if (socket == null)
			{
				return;
			}
			try
			{
				socket.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
			}
			try
			{
				socket.Close();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Sends the frame, one byte per character. A failed send closes the connection.
		/// </summary>
		public void SendData(string data)
		{
			Socket socket = _socket;
			if (socket == null || string.IsNullOrEmpty(data))
			{
				return;
			}
			byte[] bytes = new byte[data.Length];
			for (int i = 0; i < data.Length; i++)
			{
				bytes[i] = (byte)(Strings.Asc(data[i]) & 0xFF);
			}
			try
			{
				socket.Send(bytes);
			}
			catch (Exception)
			{
				Disconnect();
			}
		}

		/// <summary>
		/// Returns at once: false when no byte waits, else true with the waiting bytes in data, one
		/// character per byte. A connection closed by the other side is disconnected here.
		/// </summary>
		public bool ReceiveData(ref string data)
		{
			Socket socket = _socket;
			if (socket == null)
			{
				return false;
			}
			try
			{
				int available = socket.Available;
				if (available == 0)
				{
					// Readable with nothing to read means the other side closed the connection.
					if (socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0)
					{
						Disconnect();
					}
					return false;
				}
				byte[] bytes = new byte[available];
				int n = socket.Receive(bytes, 0, available, SocketFlags.None);
				if (n <= 0)
				{
					return false;
				}
				StringBuilder sb = new StringBuilder(n);
				for (int i = 0; i < n; i++)
				{
					sb.Append(Strings.Chr(bytes[i]));
				}
				data = sb.ToString();
				return true;
			}
			catch (Exception)
			{
				Disconnect();
				return false;
			}
		}
	}
}
