/*
 * Exercises the CommonToolsLibrary helpers through xUnit facts: settings objects mapped to and
 * from WinForms controls by their Tag, XML and object persistence, dated log files, an FTP client
 * against a local pyftpdlib server and against a hand-written server that breaks transfers, math
 * and rounding helpers, an on-delay timer, drawing, user controls, list and file tools, and
 * release notes. SettingsForm builds the control set that both settings tests fill and read.
 * TempDir gives each file-touching test its own folder, which a finally block deletes. The class
 * belongs to the "WinForms" collection, so xUnit runs it serially with the other classes in that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CommonToolsLibrary;
using CommonToolsLibrary.Drawing;
using MyTools;
using CommonToolsLibrary.ObjectSettings;
using CommonToolsLibrary.Settings;
using CommonToolsLibrary.Winforms.UserControls;
using Keyboard;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Settings object whose property names match the Tag strings on SettingsForm's controls; the
    /// first test keeps the encrypted text in Password, taken from GetEncryptedValue.
    /// </summary>
    public class MachineSettings
    {
        public string Name { get; set; }
        public double Length { get; set; }
        public bool Enabled { get; set; }
        public string Mode { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Lets the entity list be typed by interface while holding two concrete classes, which loading
    /// must restore to their real types.
    /// </summary>
    public interface IShape { double Size { get; set; } }

    // shaped like the CAD toolbox entities: [Serializable] with a non-serialized event
    [Serializable]
    public class Square : IShape
    {
        /// <summary>
        /// The field: target puts the attribute on the delegate field behind the event, so
        /// subscribers are not written out with the shape.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Changed;
        public double Size { get; set; }
    }

    /// <summary>
    /// Has a property besides Size, so the round trip also shows that the concrete class's own
    /// members survive.
    /// </summary>
    [Serializable]
    public class Circle : IShape
    {
        public double Size { get; set; }
        public string Label { get; set; }
    }

    [Collection("WinForms")]
    public class CommonToolsTests
    {
        /// <summary>
        /// A GUID in "N" format (no hyphens) keeps runs from sharing a folder; callers remove it
        /// with a recursive Directory.Delete in finally.
        /// </summary>
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ctl_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Each control's Tag names the MachineSettings property it binds to, and the '@' prefix on
        /// the password Tag marks the value the tests expect to be stored encrypted. Controls go
        /// straight onto the form, so Get can find them by Name in form.Controls.
        /// </summary>
        private static Form SettingsForm()
        {
            var form = new Form();
            form.Controls.Add(new TextBox { Name = "txtName", Tag = "Name" });
            // Bound to Length, a double, so the tests check the text-to-number conversion in both
            // directions.
            form.Controls.Add(new TouchEditBox { Name = "tebLength", Tag = "Length", KeyboardType = enumKeyboardType.Numeric });
            form.Controls.Add(new CheckBox { Name = "chkEnabled", Tag = "Enabled" });
            var combo = new ComboBox { Name = "cmbMode", Tag = "Mode", DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Items.AddRange(new object[] { "Auto", "Manual" });
            form.Controls.Add(combo);
            form.Controls.Add(new TextBox { Name = "txtPassword", Tag = "@Password" });
            // a control whose caption holds "Label" is not a Label
            form.Controls.Add(new Button { Name = "btnLabel", Text = "Label printer", Tag = "Name" });
            return form;
        }

        /// <summary>
        /// Looks the control up through the ControlCollection string indexer and casts it; a
        /// missing name gives null, and a control of another type throws InvalidCastException.
        /// </summary>
        private static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        [Fact]
        public void ObjectSettings2PutsAndGetsSettingsByTag()
        {
            var os = new ObjectSettings2();
            // The password goes in already encrypted, so PutSettings must decrypt it for the '@'
            // control; the check on txtPassword expects 'secret' back.
            var settings = new MachineSettings { Name = "M1", Length = 12.5, Enabled = true, Mode = "Manual", Password = os.GetEncryptedValue("secret") };
            using (Form form = SettingsForm())
            {
                os.PutSettings(form.Controls, settings);
                Assert.Equal("M1", Get<TextBox>(form, "txtName").Text);
                // 12.5.ToString() follows the current culture, so the check holds whether the
                // decimal separator is a point or a comma.
                Assert.Equal(12.5.ToString(), Get<TouchEditBox>(form, "tebLength").Text);
                Assert.True(Get<CheckBox>(form, "chkEnabled").Checked);
                Assert.Equal("Manual", Get<ComboBox>(form, "cmbMode").Text);
                Assert.Equal("secret", Get<TextBox>(form, "txtPassword").Text);

                Get<TouchEditBox>(form, "tebLength").Text = "7";
                Get<TextBox>(form, "txtPassword").Text = "other";
                // Snapshot taken before GetSettings reads the edited controls, for Compare_Objects
                // below; afterwards only Length and Password differ from settings.
                var before = new MachineSettings { Name = settings.Name, Length = settings.Length, Enabled = true, Mode = "Manual", Password = settings.Password };
                // Reads the controls back into settings: '7' becomes 7.0, and the '@' box text is
                // encrypted again before it is stored.
                os.GetSettings(form.Controls, settings);
                Assert.Equal(7.0, settings.Length);
                Assert.NotEqual("other", settings.Password);
                Assert.Equal("other", os.GetDeEncryptedValue(settings.Password));
                // one input gives one output, and another key pair another output
                Assert.Equal(settings.Password, os.GetEncryptedValue("other"));
                Assert.NotEqual(settings.Password, new ObjectSettings2("k", "v").GetEncryptedValue("other"));

                // Each difference is prefixed with the given name: Length 12.5 before and 7 after
                // gives "M - Length changed from '12.5' to '7'", with 12.5 formatted by the
                // current culture. Name must not appear, which also shows that the button tagged
                // "Name" did not overwrite it.
                string diffs = os.Compare_Objects("M", before, settings);
                Assert.Contains($"M - Length changed from '{12.5}' to '7'", diffs);
                Assert.DoesNotContain("Name", diffs);

                // Puts a control's Tag into its Text, so the password box then shows the raw tag
                // '@Password' and not a value.
                os.TagsToControlsText(form);
                Assert.Equal("@Password", Get<TextBox>(form, "txtPassword").Text);
            }
        }

        [Fact]
        public void ClsObjectSettingsSavesLoadsAndSeesChanges()
        {
            string dir = TempDir();
            string file = Path.Combine(dir, "settings.xml");
            try
            {
                using (Form form = SettingsForm())
                {
                    // Unlike ObjectSettings2, this class takes no settings object and keeps the
                    // values it reads itself, so Save and Load work on its own state.
                    var os = new clsObjectSettings();
                    Get<TextBox>(form, "txtName").Text = "M2";
                    Get<CheckBox>(form, "chkEnabled").Checked = true;
                    Get<ComboBox>(form, "cmbMode").SelectedIndex = 0;
                    Get<TextBox>(form, "txtPassword").Text = "secret";
                    os.GetSettings(form.Controls);
                    os.Save(file);
                    // The saved file must not hold the plain password, so the '@' tagged value is
                    // written encrypted.
                    Assert.DoesNotContain("secret", File.ReadAllText(file));
                    // Right after GetSettings the stored values match the controls, so no change
                    // is reported; the four edits below together must make it report one.
                    Assert.False(os.CheckSettingsChanged(form.Controls));

                    Get<TextBox>(form, "txtName").Text = "changed";
                    Get<CheckBox>(form, "chkEnabled").Checked = false;
                    Get<ComboBox>(form, "cmbMode").SelectedIndex = 1;
                    Get<TextBox>(form, "txtPassword").Text = "changed";
                    Assert.True(os.CheckSettingsChanged(form.Controls));

                    // A fresh instance loaded from the file must restore all four controls,
                    // including the decrypted password and 'Auto', the combo item saved from
                    // SelectedIndex 0.
                    var loaded = new clsObjectSettings();
                    Assert.True(loaded.Load(file));
                    loaded.PutSettings(form.Controls);
                    Assert.Equal("M2", Get<TextBox>(form, "txtName").Text);
                    Assert.True(Get<CheckBox>(form, "chkEnabled").Checked);
                    Assert.Equal("Auto", Get<ComboBox>(form, "cmbMode").Text);
                    Assert.Equal("secret", Get<TextBox>(form, "txtPassword").Text);
                    Assert.False(loaded.CheckSettingsChanged(form.Controls));
                }
                // A missing file is reported by Load returning false, not by an exception.
                Assert.False(new clsObjectSettings().Load(Path.Combine(dir, "missing.xml")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LoadSaveDataAndLoadSaveObjectsRoundTrip()
        {
            string dir = TempDir();
            try
            {
                // Save/Load and Save2/Load2 are separate formats: b.xml, written by Save2, must
                // fail under Load and leave a message in LastError. Load fills the caller's object
                // through ref.
                var data = new LoadSaveData<MachineSettings>();
                var loaded = new MachineSettings();
                Assert.True(data.Save(Path.Combine(dir, "a.xml"), new MachineSettings { Name = "x", Length = 2 }));
                Assert.True(data.Load(Path.Combine(dir, "a.xml"), ref loaded));
                Assert.Equal("x", loaded.Name);
                Assert.True(data.Save2(Path.Combine(dir, "b.xml"), new MachineSettings { Name = "y" }));
                Assert.True(data.Load2(Path.Combine(dir, "b.xml"), ref loaded));
                Assert.Equal("y", loaded.Name);
                Assert.False(data.Load(Path.Combine(dir, "b.xml"), ref loaded));
                Assert.NotNull(data.LastError);

                // a list of interface-typed objects, as the CAD toolbox saves its entities
                string file = Path.Combine(dir, "entities.xml");
                var shapes = new List<IShape> { new Square { Size = 3 }, new Circle { Size = 4, Label = "c" } };
                // Load must bring each element back as its concrete class: Square first, then
                // Circle with its Label.
                Assert.True(LoadSaveObjects.Save(file, shapes));
                // back starts null, and Load fills it through ref.
                List<IShape> back = null;
                Assert.True(LoadSaveObjects.Load(file, ref back));
                Assert.IsType<Square>(back[0]);
                Assert.Equal(3, back[0].Size);
                Assert.Equal("c", Assert.IsType<Circle>(back[1]).Label);

                // With corrupt content Load returns false and leaves back as it was, still holding
                // the two shapes from the previous load.
                File.WriteAllText(file, "not xml");
                Assert.False(LoadSaveObjects.Load(file, ref back));
                Assert.Equal(2, back.Count);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LoggingWritesDatedFiles()
        {
            // A folder without ':' is taken as relative to the application folder (a Windows path
            // is "C:\..."), so the temporary folder's name carries one.
            string dir = Path.Combine(Path.GetTempPath(), "log:" + Guid.NewGuid().ToString("N"));
            try
            {
                // The Prefix goes before the date in each file name, so the checks below expect
                // names such as N_yyMMdd_... ending in the given extension.
                var log = new clsLogging(dir, "txt") { Prefix = "N_" };
                var seen = new List<string>();
                // The two Adds below must raise OnNewLogMessage once each, leaving two entries in
                // seen.
                log.OnNewLogMessage += seen.Add;
                log.Add("first");
                // With false as the second argument the message is written bare, without the HH:mm
                // stamp and two-space separator that 'first' gets.
                log.Add("second", false);
                // Backslashes are turned into slashes before GetFileName, so the name is found
                // whichever separator the library used to build the path.
                string name = Path.GetFileName(log.FileName.Replace('\\', '/'));
                Assert.StartsWith("N_" + DateTime.Now.ToString("yyMMdd") + "_", name);
                Assert.EndsWith(".txt", name);
                string[] lines = File.ReadAllLines(log.FileName);
                // Only the first five characters, the HH:mm part of the stamp, are compared.
                Assert.Equal(new[] { DateTime.Now.ToString("HH:mm") }, new[] { lines[0].Substring(0, 5) });
                Assert.EndsWith("  first", lines[0]);
                Assert.Equal("second", lines[1]);
                Assert.Equal(2, seen.Count);
                DateTime past = DateTime.Now.AddDays(-2);
                // Add with an explicit time writes to the file for that day, so a time two days
                // back creates a second file whose name carries that date.
                log.Add(past, "late");
                Assert.EndsWith("  late", File.ReadAllLines(Assert.Single(Directory.GetFiles(dir, "N_" + past.ToString("yyMMdd") + "_*")))[0]);
                // Returns the start and end of the file period that holds the given time; past
                // must lie inside it.
                log.GetFileTimes(past, out DateTime sliceStart, out DateTime sliceEnd);
                Assert.InRange(past, sliceStart, sliceEnd);

                // files created before the days kept go (Mono reads creation as last write time)
                string old = Path.Combine(dir, "N_old.txt");
                File.WriteAllText(old, "old");
                File.SetCreationTime(old, DateTime.Now.AddDays(-3));
                File.SetLastWriteTime(old, DateTime.Now.AddDays(-3));
                // Files older than the days kept are removed: with 5 days the three-day-old file
                // stays, with 2 it goes, and the current log file survives both calls.
                log.CleanFiles(5);
                Assert.True(File.Exists(old));
                log.CleanFiles(2);
                Assert.False(File.Exists(old));
                Assert.True(File.Exists(log.FileName));
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FtpClientTransfersFiles()
        {
            string root = TempDir();
            string local = TempDir();
            // Binding to port 0 lets the OS pick a free port; the listener stops at once so the
            // FTP server can take that number.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // pyftpdlib serves root with write access (-w) to user robot with password pw, on
            // loopback only.
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i 127.0.0.1 -p {port} -w -d {root} -u robot -P pw") { UseShellExecute = false });
            try
            {
                // Polls every 100 ms, up to 100 times (about ten seconds), until the server
                // accepts connections.
                for (int i = 0; i < 100 && !CanConnect(port); i++) Thread.Sleep(100);
                var ftp = new FtpClient($"ftp://127.0.0.1:{port}", "robot", "pw");
                File.WriteAllText(Path.Combine(local, "up.txt"), "hello machine");

                // sLastError serves as the assertion message, so a failure shows the client's own
                // error text.
                Assert.True(ftp.upload("up.txt", Path.Combine(local, "up.txt")), ftp.sLastError);
                Assert.Equal("hello machine", File.ReadAllText(Path.Combine(root, "up.txt")));
                Assert.Contains("up.txt", ftp.directoryListSimple(""));
                // getFileCreatedDateTime returns text that DateTime.Parse must read; a day either
                // side allows for any clock or time zone offset of the server.
                Assert.InRange(DateTime.Parse(ftp.getFileCreatedDateTime("up.txt")), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
                Assert.True(ftp.download("up.txt", Path.Combine(local, "down.txt")), ftp.sLastError);
                Assert.Equal("hello machine", File.ReadAllText(Path.Combine(local, "down.txt")));

                ftp.createDirectory("sub");
                // The rename moves the file into the new sub folder, as the file on the server's
                // disk shows.
                ftp.rename("up.txt", "sub/moved.txt");
                Assert.True(File.Exists(Path.Combine(root, "sub", "moved.txt")));
                Assert.Contains(ftp.directoryListDetailed("sub/"), l => l.EndsWith("moved.txt"));
                ftp.delete("sub/moved.txt");
                ftp.removeDirectory("sub");
                // After delete and removeDirectory the served root must be empty again.
                Assert.Empty(Directory.GetFileSystemEntries(root));

                Assert.False(ftp.download("missing.txt", Path.Combine(local, "x.txt")));
                Assert.NotEqual("", ftp.sLastError);
                // A wrong password makes upload return false instead of throwing.
                Assert.False(new FtpClient($"ftp://127.0.0.1:{port}", "robot", "wrong").upload("u.txt", Path.Combine(local, "down.txt")));
                // the connection drops in the middle of a download and of an upload
                Assert.False(new FtpClient($"ftp://127.0.0.1:{FtpThatDropsTheData()}", "robot", "pw").download("big.txt", Path.Combine(local, "big.txt")));
                // Ten million bytes is far more than the 5000 the fake server reads, so the upload
                // is cut off in the middle.
                File.WriteAllBytes(Path.Combine(local, "big.txt"), new byte[10000000]);
                Assert.False(new FtpClient($"ftp://127.0.0.1:{FtpThatDropsTheData()}", "robot", "pw").upload("big.txt", Path.Combine(local, "big.txt")));
            }
            finally
            {
                // The server process is killed and awaited before root is deleted, so it no longer
                // holds the folder.
                server.Kill();
                server.WaitForExit();
                Directory.Delete(root, true);
                Directory.Delete(local, true);
            }
        }

        /// <summary>Speaks enough FTP to start one transfer, moves part of it, then resets the data connection.</summary>
        private static int FtpThatDropsTheData()
        {
            // Two loopback listeners on OS-chosen ports, one for commands and one for the passive
            // data connection; the background thread stops both once its single client
            // disconnects.
            var control = new TcpListener(System.Net.IPAddress.Loopback, 0);
            var data = new TcpListener(System.Net.IPAddress.Loopback, 0);
            control.Start();
            data.Start();
            // The 227 reply encodes this port as two bytes, high then low: port 50000 gives
            // 195,80, since 195*256+80 = 50000.
            int dataPort = ((System.Net.IPEndPoint)data.LocalEndpoint).Port;
            new Thread(() =>
            {
                using (TcpClient client = control.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 ready");
                    string line;
                    // Reads commands until the client closes; USER, PASS, PWD, PASV, RETR and STOR
                    // get specific replies, and anything else gets 200.
                    while ((line = reader.ReadLine()) != null)
                    {
                        // The command word is upper-cased, so lowercase verbs from the client
                        // still match.
                        string command = line.Split(' ')[0].ToUpperInvariant();
                        if (command == "USER") writer.WriteLine("331 password");
                        else if (command == "PASS") writer.WriteLine("230 logged in");
                        else if (command == "PWD") writer.WriteLine("257 \"/\"");
                        else if (command == "PASV") writer.WriteLine($"227 passive (127,0,0,1,{dataPort / 256},{dataPort % 256})");
                        else if (command == "RETR" || command == "STOR")
                        {
                            writer.WriteLine("150 sending");
                            // Blocks until the client opens the passive data connection announced
                            // by PASV.
                            using (TcpClient dataClient = data.AcceptTcpClient())
                            {
                                if (command == "RETR")
                                    dataClient.GetStream().Write(new byte[5000], 0, 5000);
                                else
                                    dataClient.GetStream().Read(new byte[5000], 0, 5000);
                                // The pause gives the partial data time to move before the
                                // connection is cut.
                                Thread.Sleep(500);
                                // Linger on with a zero timeout makes the close on Dispose send a
                                // TCP reset instead of a normal FIN, so the client sees an aborted
                                // transfer rather than a short but complete file.
                                dataClient.LingerState = new LingerOption(true, 0);
                            }
                            // The 426 reply then reports the failed transfer on the control
                            // connection.
                            writer.WriteLine("426 connection lost");
                        }
                        else writer.WriteLine("200 ok");
                    }
                }
                control.Stop();
                data.Stop();
            }) { IsBackground = true }.Start();
            // The control port is returned for the FtpClient URL.
            return ((System.Net.IPEndPoint)control.LocalEndpoint).Port;
        }

        /// <summary>
        /// Opens a connection and closes it at once; a refused connection throws SocketException,
        /// taken to mean the server is not ready yet.
        /// </summary>
        private static bool CanConnect(int port)
        {
            try { using (var c = new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        [Fact]
        public void MyMathSolvesAndRoundsToAccuracy()
        {
            // x + y = 3, x - y = 1; indexed [column, row], the last column the right-hand side
            double[,] m = { { 1, 1 }, { 1, -1 }, { 3, 1 } };
            // The solution is read from the last column: r[2,0] is x = 2 and r[2,1] is y = 1.
            double[,] r = MyMath.Matrices.Solve(m);
            Assert.Equal(2, r[2, 0], 9);
            Assert.Equal(1, r[2, 1], 9);
            // Read by rows, the system is 1,1,3 and 2,2,6, one row twice the other, so it is
            // singular and Solve returns null.
            Assert.Null(MyMath.Matrices.Solve(new double[,] { { 1, 2 }, { 1, 2 }, { 3, 6 } }));

            // The second argument is the step: 1.4 with step 0.5 rounds to the nearest multiple,
            // 1.5, and 1.5 with step 1 goes up to 2.
            Assert.Equal(1.0, MyMath.Round(1.0, 1));
            Assert.Equal(2.0, MyMath.Round(1.5, 1));
            Assert.Equal(1.5, MyMath.Round(1.4, 0.5));
            // Trunc moves toward zero (-1.6 gives -1), while Floor moves toward negative infinity
            // (-1.2 gives -2).
            Assert.Equal(1.0, MyMath.Trunc(1.6, 1));
            Assert.Equal(-1.0, MyMath.Trunc(-1.6, 1));
            Assert.Equal(1.0, MyMath.Floor(1.0, 1));
            Assert.Equal(-2.0, MyMath.Floor(-1.2, 1));
            // Steps of 0.1 are compared to nine decimals because 0.1 has no exact binary form.
            Assert.Equal(0.7, MyMath.Trunc(0.7, 0.1), 9);
            Assert.Equal(0.3, MyMath.Floor(0.3, 0.1), 9);
            // A step of 0 leaves the value unchanged.
            Assert.Equal(7.3, MyMath.Round(7.3, 0));
            // 90 sits on the upper bound of the 0 to 90 range and must count as inside it.
            Assert.True(MyMath.AngleWithing2AnglesDegr(90, 0, 90));

            // SetBit changes bits through ref, and GetBit, called as an extension on uint, reads
            // bit 3 back.
            uint bits = 0;
            MyMath.SetBit(ref bits, 3);
            Assert.True(bits.GetBit(3));
            Assert.Equal(90, MyMath.RadToDeg(MyMath.DegToRad(90)), 9);
            // The decimal character comes from the library, so the text is built as '1.5' or '1,5'
            // to match the parse culture.
            Assert.Equal(1.5, MyConvert.ToDouble("1" + MyConvert.GetDecimalChar() + "5"));
        }

        [Fact]
        public void TOnIsDoneAfterItsTime()
        {
            // Done must be false right after Input goes true, true after 250 ms, and false again
            // as soon as Input drops.
            var timer = new TOn(0.1);
            timer.Input = true;
            Assert.False(timer.Done);
            Thread.Sleep(250);
            Assert.True(timer.Done);
            timer.Input = false;
            Assert.False(timer.Done);
        }

        [Fact]
        public void DrawLib2DrawsWorldLineIntoBitmap()
        {
            using (var bmp = new Bitmap(200, 100))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // GetScale fits the world box 0,0 to 100,50 into the 200 by 100 bitmap behind the
                // Graphics.
                var draw = new DrawLib2 { Graph = g };
                Assert.True(draw.GetScale(0, 0, 100, 50));
                draw.Line(0, 25, 100, 25, Color.Red);
                // The line at world y 25 is sampled at its middle, x 50; TranslateY is rounded
                // because the line's pixel row may fall between integers, while world y 45 lies
                // well away from it and must stay white.
                int x = (int)draw.TranslateX(50), y = (int)Math.Round(draw.TranslateY(25));
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(x, y).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(x, (int)draw.TranslateY(45)).ToArgb());
                // world y grows upwards
                Assert.True(draw.TranslateY(45) < draw.TranslateY(25));
                // CodeX turns a pixel x back into world x, so it must invert TranslateX to three
                // decimals.
                Assert.Equal(50, draw.CodeX(draw.TranslateX(50)), 3);
            }
        }

        [Fact]
        public void UserControlsBuildAndShow()
        {
            using (var form = new Form { Width = 400, Height = 300 })
            {
                // An ObjectBox, an ellipse shape and a library overview built from MyMath's
                // assembly.
                var box = new UC_ObjectBox { Width = 100, Height = 100, BoxSize = new Size(100, 100) };
                var shape = new UC_Shape { ShapeType = UC_Shape.shapeType.ellipse };
                // The checks below expect this overview to list an entry starting "Stubs.dll " but
                // none starting with mscorlib.
                var libs = new UC_LibraryOverview(typeof(MyMath).Assembly);
                form.Controls.AddRange(new Control[] { box, shape, libs });
                // Showing the form and pumping messages with DoEvents makes the controls create
                // handles and paint during the test.
                form.Show();
                // The first box object added gets index 1, which BoxObject then uses to draw a
                // line on it.
                int index = box.AddBoxObject(new Size(10, 10));
                Assert.Equal(1, index);
                box.BoxObject(index).Line(0, 0, 100, 100, Color.Blue);
                box.Refresh();
                Application.DoEvents();
                Assert.Equal(UC_Shape.shapeType.ellipse, shape.ShapeType);
                var items = Ui.Find<ListBox>(libs, "lst_Libs").Items.Cast<string>().ToList();
                Assert.Contains(items, i => i.StartsWith("Stubs.dll "));
                Assert.DoesNotContain(items, i => i.StartsWith("mscorlib"));
                form.Close();
            }
        }

        /// <summary>
        /// Implements IF_Cloneable, and ByClone records that its own Clone made the copy and not a
        /// generic copy.
        /// </summary>
        private class Part : IF_Cloneable<Part>
        {
            public int Value;
            public bool ByClone;
            public Part Clone() { return new Part { Value = Value, ByClone = true }; }
        }

        /// <summary>
        /// Has no clone method, so cloning its list must fall back to a deep copy: changing the
        /// copy's Value leaves the source at 1.
        /// </summary>
        private class Plain { public int Value; }

        [Fact]
        public void ToolsCloneShiftAndFiles()
        {
            // A null element must stay null in the copy.
            var parts = new List<Part> { new Part { Value = 1 }, null };
            var copy = parts.Clone();
            Assert.True(copy[0].ByClone);
            Assert.Null(copy[1]);
            var plain = new List<Plain> { new Plain { Value = 1 } };
            var plainCopy = plain.Clone();
            plainCopy[0].Value = 2;
            Assert.Equal(1, plain[0].Value);

            // A left shift by 1 moves 'a' to the end (abcd gives bcda); a right shift by 6 on four
            // items acts as 6 mod 4 = 2 and gives cdab.
            Assert.Equal("bcda", string.Concat(Tools.Lists.ShiftLeft(new List<char>("abcd"), 1)));
            Assert.Equal("cdab", string.Concat(Tools.Lists.ShiftRight(new List<char>("abcd"), 6)));

            string dir = TempDir();
            try
            {
                Directory.CreateDirectory(Path.Combine(dir, "src", "deep"));
                File.WriteAllText(Path.Combine(dir, "src", "deep", "f.txt"), "x");
                // With true the nested deep folder is copied as well.
                Tools.IO.CopyDirectory(Path.Combine(dir, "src"), Path.Combine(dir, "dst"), true);
                Assert.True(File.Exists(Path.Combine(dir, "dst", "deep", "f.txt")));
                // FindFileName searches subfolders and returns the full path of the match.
                Assert.Equal(Path.Combine(dir, "dst", "deep", "f.txt"), Tools.IO.FindFileName(Path.Combine(dir, "dst"), "f.txt"));
                // EmptyDirectory deletes the contents but keeps the folder, and returns false for
                // a folder that does not exist.
                Assert.True(Tools.IO.EmptyDirectory(Path.Combine(dir, "dst")));
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(dir, "dst")));
                Assert.False(Tools.IO.EmptyDirectory(Path.Combine(dir, "none")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }

            Color c = Color.FromArgb(10, 20, 30);
            // The color goes through XmlColor's serialized form and back; comparing ToArgb values
            // ignores named-color identity, which Color equality would include.
            Assert.Equal(c.ToArgb(), XmlColor.ToColor(XmlColor.FromColor(c)).ToArgb());
            Assert.Equal(new Size(1920, 1080), DisplayResolutions.Display_1920x1080.Size);
        }

        [Fact]
        public void ReleaseNotesListAndShow()
        {
            // Item text comes from ToString: the library's list needs an entry starting with
            // "Robotics ", and the Keyboard library's list must not be empty.
            Assert.Contains(CommonToolsLibrary.ReleaseNotes.Items, i => i.ToString().StartsWith("Robotics "));
            Assert.NotEmpty(Keyboard.ReleaseNotes.Items);
            string[] shown = null;
            // The lambda collects the item text of the one ListBox on the shown form, which must
            // match Items in the same order.
            Ui.Modal<Form>(CommonToolsLibrary.ReleaseNotes.Show, f =>
                shown = f.Controls.OfType<ListBox>().Single().Items.Cast<object>().Select(i => i.ToString()).ToArray());
            Assert.Equal(CommonToolsLibrary.ReleaseNotes.Items.Select(i => i.ToString()), shown);
        }
    }
}
