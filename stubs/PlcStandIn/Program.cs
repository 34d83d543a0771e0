// Stands in for the machine's PLC: a plain Modbus TCP server on 127.0.0.1 with one register bank
// per unit id, answering function 3 (read holding registers), 16 (write multiple registers) and
// 116 (the project's own multi-block write, see class_ModbusTCPIP.WriteValuesOptimised) the way
// class_ModbusTCPIP checks the replies. A read or write outside the banks gets exception reply 2
// (illegal data address), an unknown function exception 1, a bad register count exception 3.
// No other logic: what a client writes is what it reads back.
// Start: PlcStandIn.exe <port> [image file]; the image file defaults to plc_image.txt beside the
// program (lines "unit address value", '#' starts a comment; a unit's bank runs from address 0 to
// the highest address listed for it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PlcStandIn
{
    public class PlcServer : IDisposable
    {
        private readonly Dictionary<int, ushort[]> banks = new Dictionary<int, ushort[]>();
        private readonly object sync = new object();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private Thread acceptThread;

        public int Port { get; private set; }

        /// <summary>Loads "unit address value" lines; '#' starts a comment.</summary>
        public void Load(string path)
        {
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                string[] f = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0) continue;
                if (f.Length != 3) throw new FormatException("Expected 'unit address value': " + raw);
                Set(int.Parse(f[0], CultureInfo.InvariantCulture), int.Parse(f[1], CultureInfo.InvariantCulture),
                    (ushort)(int.Parse(f[2], CultureInfo.InvariantCulture) & 0xFFFF));
            }
        }

        /// <summary>Sets a register; the unit's bank grows to hold the address.</summary>
        public void Set(int unit, int address, ushort value)
        {
            if (unit < 0 || unit > 255 || address < 0 || address > 65535) throw new ArgumentOutOfRangeException();
            lock (sync)
            {
                banks.TryGetValue(unit, out ushort[] bank);
                if (bank == null || bank.Length <= address)
                {
                    Array.Resize(ref bank, address + 1);
                    banks[unit] = bank;
                }
                bank[address] = value;
            }
        }

        public ushort Get(int unit, int address)
        {
            lock (sync)
            {
                return banks[unit][address];
            }
        }

        /// <summary>Listens on 127.0.0.1:port; port 0 takes a free port (see Port).</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "PlcStandIn accept" };
            acceptThread.Start();
        }

        public void Stop()
        {
            try { listener?.Stop(); } catch (SocketException) { }
            lock (clients)
            {
                foreach (TcpClient c in clients) c.Close();
                clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    lock (clients) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "PlcStandIn client" }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[6];
                while (ReadFull(stream, header, 6))
                {
                    int length = header[4] * 256 + header[5];
                    byte[] body = new byte[length];
                    if (!ReadFull(stream, body, length)) break;
                    byte[] reply = Answer(body);
                    byte[] frame = new byte[6 + reply.Length];
                    Array.Copy(header, frame, 4);
                    frame[4] = (byte)(reply.Length >> 8);
                    frame[5] = (byte)reply.Length;
                    Array.Copy(reply, 0, frame, 6, reply.Length);
                    stream.Write(frame, 0, frame.Length);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
            finally
            {
                client.Close();
                lock (clients) clients.Remove(client);
            }
        }

        private static bool ReadFull(Stream s, byte[] buf, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = s.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        /// <summary>Answers one request body (unit, function, data); returns the reply body.</summary>
        private byte[] Answer(byte[] body)
        {
            if (body.Length < 2) return new byte[] { 0, 0x80, 3 };
            byte unit = body[0];
            byte function = body[1];
            lock (sync)
            {
                switch (function)
                {
                    case 3:
                        {
                            if (body.Length < 6) return Exception(unit, function, 3);
                            int address = body[2] * 256 + body[3];
                            int count = body[4] * 256 + body[5];
                            if (count < 1 || count > 125) return Exception(unit, function, 3);
                            if (!InBank(unit, address, count)) return Exception(unit, function, 2);
                            byte[] reply = new byte[3 + count * 2];
                            reply[0] = unit;
                            reply[1] = function;
                            reply[2] = (byte)(count * 2);
                            ushort[] bank = banks[unit];
                            for (int i = 0; i < count; i++)
                            {
                                reply[3 + i * 2] = (byte)(bank[address + i] >> 8);
                                reply[4 + i * 2] = (byte)bank[address + i];
                            }
                            return reply;
                        }
                    case 16:
                        {
                            if (body.Length < 7) return Exception(unit, function, 3);
                            int address = body[2] * 256 + body[3];
                            int count = body[4] * 256 + body[5];
                            // This stub never reads the byte-count byte at body[6] and does not
                            // cap the register count at 123, so a write whose byte count disagrees
                            // with its register count is still stored. The Modbus specification,
                            // in contrast, answers such a write-multiple-registers request with
                            // exception 3.
                            if (count < 1 || body.Length < 7 + count * 2) return Exception(unit, function, 3);
                            if (!InBank(unit, address, count)) return Exception(unit, function, 2);
                            Store(unit, address, count, body, 7);
                            byte[] reply = new byte[6];
                            Array.Copy(body, reply, 6);
                            return reply;
                        }
                    case 116:
                        {
                            // body: 0, 116, block count (2 bytes), then per block: unit, address
                            // (2), register count (2), byte count (1, capped at 255), data. The
                            // data length is taken from the register count. All blocks are checked
                            // before any is written.
                            if (body.Length < 4) return Exception(unit, function, 3);
                            int blocks = body[2] * 256 + body[3];
                            var parsed = new List<int[]>();
                            int p = 4;
                            for (int b = 0; b < blocks; b++)
                            {
                                if (p + 6 > body.Length) return Exception(unit, function, 3);
                                int bUnit = body[p];
                                int address = body[p + 1] * 256 + body[p + 2];
                                int count = body[p + 3] * 256 + body[p + 4];
                                if (p + 6 + count * 2 > body.Length) return Exception(unit, function, 3);
                                if (!InBank(bUnit, address, count)) return Exception(unit, function, 2);
                                parsed.Add(new[] { bUnit, address, count, p + 6 });
                                p += 6 + count * 2;
                            }
                            foreach (int[] blk in parsed) Store(blk[0], blk[1], blk[2], body, blk[3]);
                            // Reply: 0, 116, block count, then the first block's header.
                            byte[] reply = new byte[blocks > 0 ? 9 : 4];
                            Array.Copy(body, reply, reply.Length);
                            return reply;
                        }
                    default:
                        return Exception(unit, function, 1);
                }
            }
        }

        private bool InBank(int unit, int address, int count)
        {
            return banks.TryGetValue(unit, out ushort[] bank) && address + count <= bank.Length;
        }

        private void Store(int unit, int address, int count, byte[] data, int start)
        {
            ushort[] bank = banks[unit];
            for (int i = 0; i < count; i++)
                bank[address + i] = (ushort)(data[start + i * 2] * 256 + data[start + i * 2 + 1]);
        }

        private static byte[] Exception(byte unit, byte function, byte code)
        {
            return new byte[] { unit, (byte)(function | 0x80), code };
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("Usage: PlcStandIn <port> [image file]");
                return 2;
            }
            string image = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plc_image.txt");
            var server = new PlcServer();
            server.Load(image);
            server.Start(port);
            Console.WriteLine("PLC stand-in listening on 127.0.0.1:" + server.Port + " (image " + image + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
