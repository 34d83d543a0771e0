using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ControllerComm;
using PlcStandIn;
using Xunit;

namespace Robotics.Tests
{
    /// <summary>Starts the PLC stand-in in-process on a free port and connects links to it.</summary>
    internal static class Plc
    {
        public static PlcServer Start(bool image)
        {
            var server = new PlcServer();
            if (image)
                server.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plc_image.txt"));
            // Port 0 lets the server choose a free port. Connect reads the port actually chosen
            // back from server.Port.
            server.Start(0);
            return server;
        }

        public static void Connect(class_ControllerCommunication link, PlcServer server)
        {
            link.IPAddress = "127.0.0.1";
            link.Port = server.Port.ToString();
            link.Connect();
            // Polls Connected every 10 ms for at most 5 s, so a connection that comes up after
            // Connect returns is still waited for. The assertion fails the test if the connection
            // never comes up.
            var sw = Stopwatch.StartNew();
            while (!link.Connected() && sw.ElapsedMilliseconds < 5000)
                Thread.Sleep(10);
            Assert.True(link.Connected());
        }
    }

    public class ControllerCommTests
    {
        /// <summary>
        /// The unit ID shared by the server's bank and every range the tests add.
        /// </summary>
        private const int Unit = 1;

        private static class_ControllerCommunication NewLink(PlcServer server)
        {
            var link = new class_ControllerCommunication();
            // Range 1 covers registers 0..39 and is read on every Update. The first boolean set to
            // false makes a range read only once, as the diagnostics and merge tests show. Ranges
            // are later looked up by these IDs in get_Diagnostics.
            link.AddVariableRange(1, Unit, 0L, 40L, true, true);
            Plc.Connect(link, server);
            return link;
        }

        private static PlcServer UnitBank()
        {
            PlcServer server = Plc.Start(false);
            // Writing register 99 gives the bank an end at 99, and the refusal test reads past
            // that end on purpose.
            server.Set(Unit, 99, 0);
            return server;
        }

        [Fact]
        public void TypedValuesRoundTripThroughThePlc_ClassicAndOptimisedWrites()
        {
            using (PlcServer server = UnitBank())
            {
                server.Set(Unit, 30, 0x8D81);   // bytes 0x8D and 0x81 have no character in code page 1252
                var link = NewLink(server);
                Assert.True(link.Update());
                Assert.Equal(unchecked((short)0x8D81), link.GetValue_Int16(Unit, 30, 0));

                // The UInt32 takes registers 4 and 5, and the Single takes 6 and 7. The
                // 12-character string starts at 10, two characters per register.
                link.SetValue_Int16(Unit, 2, 0, -1234);
                link.SetValue_UInt32(Unit, 4, 0, 0x89ABCDEF);
                link.SetValue_Single(Unit, 6, 0, -3.25f);
                link.SetValue_String(Unit, 10, 0, "Läuft", 12);
                Assert.True(link.Update());
                // The checks below show the low word 0xCDEF landing in register 4 and the high
                // word 0x89AB in register 5.
                Assert.Equal(unchecked((ushort)-1234), server.Get(Unit, 2));
                Assert.Equal(0xCDEF, server.Get(Unit, 4));
                Assert.Equal(0x89AB, server.Get(Unit, 5));

                // From here on, writes take the optimised path, and register 20 is checked to show
                // they still arrive.
                link.EnableOptimisedCommunication = true;
                link.SetValue_Int16(Unit, 20, 0, 4321);
                link.SetValue_UInt32(Unit, 22, 0, 70000);
                Assert.True(link.Update());
                Assert.Equal(4321, server.Get(Unit, 20));
                // four blocks in one frame: the 15-byte reply ends the wait, not the 5 s time-out
                foreach (int address in new[] { 26, 28, 32, 34 })
                    link.SetValue_Int16(Unit, address, 0, 7);
                // The 2000 ms bound is well below the 5 s time-out, so a pass shows that the reply
                // ended Update.
                var sw = Stopwatch.StartNew();
                Assert.True(link.Update());
                Assert.InRange(sw.ElapsedMilliseconds, 0, 2000);
                // a 60-register string is more than one frame's share, and goes in a frame of its own
                link.AddVariableRange(2, Unit, 40L, 60L, true, true);
                link.SetValue_String(Unit, 40, 0, new string('x', 120), 120);
                // Update runs on a task so that a hang fails the test after 5 s instead of
                // blocking the run.
                var update = System.Threading.Tasks.Task.Run(() => link.Update());
                Assert.True(update.Wait(5000) && update.Result);
                // The character 'x' is 0x78, so 0x7878 in register 98, near the end of the string,
                // shows that the whole string arrived.
                Assert.Equal(0x7878, server.Get(Unit, 98));
                link.Disconnect();

                // A second link reads everything back from the server, so the checks test what the
                // PLC holds rather than the first link's own values.
                var reader = NewLink(server);
                Assert.True(reader.Update());
                Assert.Equal(-1234, reader.GetValue_Int16(Unit, 2, 0));
                Assert.Equal(0x89ABCDEFu, reader.GetValue_UInt32(Unit, 4, 0));
                Assert.Equal(-3.25f, reader.GetValue_Single(Unit, 6, 0));
                Assert.Equal("Läuft", reader.GetValue_String(Unit, 10, 0, 12));
                // 70000 needs more than 16 bits, so this also checks the high word sent by the
                // optimised write.
                Assert.Equal(70000u, reader.GetValue_UInt32(Unit, 22, 0));
                reader.Disconnect();
                link.Disconnect();
            }
        }

        [Fact]
        public void SaveActualDataThenLoadDataGivesTheSavedValuesBack()
        {
            string file = Path.GetTempFileName();
            using (PlcServer server = UnitBank())
            {
                server.Set(Unit, 5, 4242);
                server.Set(Unit, 6, 17);
                var link = NewLink(server);
                Assert.True(link.Update());
                // The save follows the first Update, so the file holds 4242 and 17.
                Assert.True(link.SaveActualData(file, Unit, 0, 0, 10));

                server.Set(Unit, 5, 1);
                server.Set(Unit, 6, 2);
                // The server now holds 1 and 2, and the link has read them. Only LoadData can
                // bring 4242 and 17 back.
                Assert.True(link.Update());
                Assert.Equal(1, link.GetValue_Int16(Unit, 5, 0));

                Assert.True(link.LoadData(file));
                Assert.Equal(4242, link.GetValue_Int16(Unit, 5, 0));
                Assert.Equal(17, link.GetValue_Int16(Unit, 6, 0));
                link.Disconnect();
            }
            File.Delete(file);
        }

        [Fact]
        public void NamedVariablesAreWrittenToTheLog()
        {
            string names = Path.GetTempFileName(), log = Path.GetTempFileName();
            // Builds a 30-field record separated by semicolons, with the name in field 1, the type
            // in field 2 and the register address in field 26. All other fields are empty.
            string Line(string name, string type, string address)
            {
                var fields = new string[30];
                for (int i = 0; i < fields.Length; i++) fields[i] = "";
                fields[1] = name;
                fields[2] = type;
                fields[26] = address;
                return string.Join(";", fields);
            }
            File.WriteAllLines(names, new[] { "Name;Type;header line without a register", Line("SpindleSpeed", "INT", "%MW12"),
                                              Line("Offset", "INT", "%MW20"), Line("Pos", "DINT", "%MW22"), Line("Total", "UDINT", "%MW24") });
            using (PlcServer server = UnitBank())
            {
                var link = NewLink(server);
                link.SetVariableNames(names);
                Assert.True(link.StartLogging(log, true, true, true));
                link.SetValue_Int16(Unit, 12, 0, 1500);
                link.SetValue_Int16(Unit, 20, 0, -300);
                link.SetValue_Int32(Unit, 22, 0, -7);
                // SpindleSpeed, Offset and Pos go through classic writes and Total through the
                // optimised path, so "Send" lines are expected from both.
                Assert.True(link.Update());
                link.EnableOptimisedCommunication = true;
                link.SetValue_UInt32(Unit, 24, 0, 3000000000);
                Assert.True(link.Update());
                // 3000000000 / 65536 = 45776 in integer division, which is the high word of Total
                // in register 25.
                Assert.Equal(3000000000 / 65536, server.Get(Unit, 25));
                link.StopLogging();
                link.Disconnect();
            }
            string text = File.ReadAllText(log);
            Assert.Contains("Write SpindleSpeed = 1500", text);
            Assert.Contains("Send SpindleSpeed = 1500", text);
            Assert.Contains("Send Offset = -300", text);
            Assert.Contains("Send Pos = -7", text);
            Assert.Contains("Send Total = 3000000000", text);
            // The read of range 1 is logged with its unit, start address and size of 40.
            Assert.Contains("Read UnitID=1, Address=0, Size=40", text);
            File.Delete(names);
            File.Delete(log);
        }

        [Fact]
        public void DiagnosticsCountTheReadsPerChannel()
        {
            using (PlcServer server = UnitBank())
            {
                var link = NewLink(server);
                // Range 2 at 60..64 has its first flag false, so only the first Update reads it.
                link.AddVariableRange(2, Unit, 60L, 5L, false, true);
                for (int i = 0; i < 3; i++)
                    Assert.True(link.Update());
                Assert.Equal(3, link.get_Diagnostics(1).ReadCounter);
                Assert.True(link.get_Diagnostics(1).Health);
                Assert.Equal(1, link.get_Diagnostics(2).ReadCounter);   // read once, then None
                // Three Updates give range 1 three reads and range 2 one read, 4 messages in all.
                // The first Update makes 2 reads and the later ones 1, hence Min 1 and Max 2.
                Assert.Equal(4L, link.Diagnostics.MessageCounter);
                Assert.Equal(1, link.Diagnostics.ReadsPerUpdate.Min);
                Assert.Equal(2, link.Diagnostics.ReadsPerUpdate.Max);
                link.Disconnect();
            }
        }

        [Fact]
        public void MergedRangesKeepReadingEveryRegister()
        {
            using (PlcServer server = UnitBank())
            {
                // Setting register 199 extends the bank, so every range below lies inside it.
                server.Set(Unit, 199, 0);
                var link = NewLink(server);
                link.AddVariableRange(2, Unit, 100L, 20L, true, true);
                link.AddVariableRange(3, Unit, 105L, 5L, true, true);     // inside 100..119
                link.AddVariableRange(4, Unit, 140L, 5L, false, true);    // read once, 5 below the next
                link.AddVariableRange(5, Unit, 150L, 5L, true, true);
                Assert.True(link.AddVariableRange(Unit, 170, 5));         // a short form, without an ID
                Assert.True(link.Update());
                // Register 118 is in range 2 past the end of range 3, 152 is in range 5 and 172 is
                // in the range added by the short form. Reading 11 back from all three shows that
                // merging still covers each one.
                foreach (int address in new[] { 118, 152, 172 })
                    server.Set(Unit, address, 11);
                Assert.True(link.Update());
                Assert.Equal(new short[] { 11, 11, 11 }, new[] { 118, 152, 172 }.Select(a => link.GetValue_Int16(Unit, a, 0)));
                link.Disconnect();
            }
        }

        [Fact]
        public void ReadRefusedByThePlcIsAnErrorNotAHang()
        {
            using (PlcServer server = UnitBank())
            {
                var link = NewLink(server);
                // Registers 90..109 pass the bank's last register 99, so the server refuses this
                // read.
                link.AddVariableRange(2, Unit, 90L, 20L, true, true);   // runs past the bank's end (99)
                string error = null;
                link.OnError += msg => error = msg;
                var sw = Stopwatch.StartNew();
                Assert.False(link.Update());
                // An elapsed time below TimeOut shows that the refusal itself ended Update, not
                // the time-out.
                Assert.True(sw.ElapsedMilliseconds < link.TimeOut, "the exception reply ends the wait");
                Assert.Contains("Address=90", error);
                Assert.Equal(1, link.get_Diagnostics(2).ErrorCounter);
                Assert.False(link.get_Diagnostics(2).Health);
                // Range 1 was still read in the same Update, and the link stays connected after
                // the refusal.
                Assert.Equal(1, link.get_Diagnostics(1).ReadCounter);
                Assert.True(link.Connected());
                link.Disconnect();
                // A second Disconnect is called on purpose, and the link must still end up
                // disconnected.
                link.Disconnect();
                Assert.False(link.Connected());
            }
        }

        [Fact]
        public void ConnectToAPortWithoutPlcEndsQuietlyDisconnected()
        {
            PlcServer server = Plc.Start(false);
            // Stopping the server right after Start leaves a known port that nobody listens on.
            server.Stop();
            var link = new class_ControllerCommunication();
            link.AddVariableRange(1, Unit, 0L, 4L, true, true);
            link.IPAddress = "127.0.0.1";
            link.Port = server.Port.ToString();
            link.Connect();
            var sw = Stopwatch.StartNew();
            // Waits up to 10 s until one connection attempt is counted. The link must then be
            // disconnected, and Update must fail.
            while (link.Diagnostics.ConnectionCounter == 0 && sw.ElapsedMilliseconds < 10000)
                Thread.Sleep(10);
            Assert.Equal(1, link.Diagnostics.ConnectionCounter);
            Assert.False(link.Connected());
            Assert.False(link.Update());
        }
    }
}
