using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DXFConversion.Entities;
using PD3Control.UserControls.WinForms;
using PlcStandIn;
using RENLAVIA.Communication;
using Xunit;

namespace Robotics.Tests
{
    /// <summary>
    /// PD3Control and its controls against the PLC stand-in. A second PD3Control ("probe") on the
    /// same stand-in plays the PLC side: it reads what the controls wrote and writes what the PLC
    /// would report.
    /// </summary>
    public class PD3ControlTests : IDisposable
    {
        private readonly PlcServer server = new PlcServer();
        private readonly PD3Control.PD3Control pd3 = new PD3Control.PD3Control();
        private readonly PD3Control.PD3Control probeControl = new PD3Control.PD3Control();
        private readonly List<string> errors = new List<string>();
        private readonly Form form = new Form();
        /// <summary>
        /// Null until probeControl connects; only the reinitialisation handler below assigns it,
        /// and ConnectBoth asserts that it was set.
        /// </summary>
        private ITF_PD3 probe;

        public PD3ControlTests()
        {
            server.Load(ImageFile());
            // Port 0 is passed, and the port the controls use is read back from server.Port on the
            // next lines.
            server.Start(0);
            pd3.IPAddress = probeControl.IPAddress = "127.0.0.1";
            pd3.Port = probeControl.Port = server.Port;
            // Every pd3 error lands in this list: ConnectBoth requires it empty, and the failure
            // test counts its entries.
            pd3.OnError += errors.Add;
            probeControl.OnCommunicationReinitialisation += c => probe = (ITF_PD3)c;
        }

        public void Dispose()
        {
            // Both clients disconnect before the server stops.
            pd3.Disconnect();
            probeControl.Disconnect();
            form.Dispose();
            server.Stop();
        }

        private static string ImageFile()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up one parent directory per pass from the build output, for example from
            // bin/Debug to bin to the project root, until the stub image is found.
            while (!File.Exists(Path.Combine(dir, "stubs", "PlcStandIn", "plc_image.txt")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(dir, "stubs", "PlcStandIn", "plc_image.txt");
        }

        private void ConnectBoth()
        {
            pd3.Connect();
            probeControl.Connect();
            // An empty error list plus a captured probe shows that both connections came up.
            Assert.Empty(errors);
            Assert.NotNull(probe);
        }

        private T Show<T>(T control) where T : Control
        {
            form.Controls.Add(control);
            form.Show();
            // Pumps messages once so the newly shown control is created and laid out before the
            // test reads it.
            Application.DoEvents();
            return control;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Five-second limit; with the 20 ms sleep this allows about 250 checks.
            int deadline = Environment.TickCount + 5000;
            while (Environment.TickCount < deadline)
            {
                // Pumping messages on each pass lets the controls' updates and the handlers queued
                // by clicks run between checks.
                Application.DoEvents();
                if (condition()) return true;
                Thread.Sleep(20);
            }
            return false;
        }

        private static Control Find(Control parent, string name)
        {
            // Searches all nested children and takes the first match; a missing name throws
            // instead of returning null.
            return parent.Controls.Find(name, true)[0];
        }

        private static void Mouse(Control c, string method)
        {
            // Calls Control's protected mouse handlers by reflection, sending a left-button single
            // click at (1,1).
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
        }

        [Fact]
        public void UC_IO_ShowsInputByte_AndOutputClickWritesSetAndMask()
        {
            ConnectBoth();
            UC_IO inputs = Show(new UC_IO { IoNr = 1 });
            UC_IO outputs = Show(new UC_IO { IoNr = 1, Outputs = true });
            inputs.ConnectTo(pd3);
            outputs.ConnectTo(pd3);

            // the stand-in's image holds 0x05 in input byte 1
            Assert.True(WaitFor(() => { inputs.Update(); return Find(inputs, "Cmd3").BackColor == Color.LawnGreen; }));
            // 0x05 is binary 101, so bits 0 and 2 give Cmd1 and Cmd3 green, and bit 1 gives Cmd2
            // red.
            Assert.Equal(Color.LawnGreen, Find(inputs, "Cmd1").BackColor);
            Assert.Equal(Color.Red, Find(inputs, "Cmd2").BackColor);

            // output 3 is off: a click switches it on through Set and Mask
            ((Button)Find(outputs, "Cmd3")).PerformClick();
            // 0x04 is bit 2, output 3; both Mask and Set must carry that bit alone.
            Assert.True(WaitFor(() => probe.PCComm.IO.DigitalOutputs_Mask[1] == 0x04 && probe.PCComm.IO.DigitalOutputs_Set[1] == 0x04));
        }

        [Fact]
        public void UC_AI_ShowsValueWithUnit_AndUC_AO_SetWritesOutput()
        {
            ConnectBoth();
            UC_AI ai = Show(new UC_AI { AiNr = 1 });
            UC_AO ao = Show(new UC_AO { AoNr = 1 });
            ai.ConnectTo(pd3);
            ao.ConnectTo(pd3);

            // image: input 1 = 16384, 0..10 V, factor 1/3276.8
            Assert.True(WaitFor(() => { ai.Update(); return Find(ai, "lbl_AnalogValue").Text == "5.000 V"; }), Find(ai, "lbl_AnalogValue").Text);

            // image: output 1 has the factor 0.732421875 rpm a count
            Find(ao, "Txt_SetAnalogValue").Text = "3000";
            ((Button)Find(ao, "Cmd_SetAnalog")).PerformClick();
            // 3000 rpm / 0.732421875 rpm per count = 4096 counts exactly.
            Assert.True(WaitFor(() => probe.PCComm.IO.AnalogOutputs_SetValue[1] == 4096));
            Find(ao, "Txt_SetAnalogValue").Text = "1.4";   // 1.91 counts
            ((Button)Find(ao, "Cmd_SetAnalog")).PerformClick();
            // 1.4 / 0.732421875 = 1.91 arrives as 2, so the count is rounded rather than cut off.
            Assert.True(WaitFor(() => probe.PCComm.IO.AnalogOutputs_SetValue[1] == 2));
            Find(ao, "Txt_SetAnalogValue").Text = "-1";    // below what the output word holds
            ((Button)Find(ao, "Cmd_SetAnalog")).PerformClick();
            // Checked without waiting: the earlier value 2 remains, so the negative entry does not
            // write.
            Assert.Equal(2, probe.PCComm.IO.AnalogOutputs_SetValue[1]);
        }

        [Fact]
        public void UC_Manual_ButtonsSetMotorCommands_AndErrorReachesOnError()
        {
            ConnectBoth();
            var manualErrors = new List<string>();
            UC_Manual manual = Show(new UC_Manual());
            manual.ConnectTo(pd3);
            manual.AxisNr = 1;
            // Empty texts are skipped, so only real error reports are counted.
            manual.OnError = (name, text) => { if (text != "") lock (manualErrors) manualErrors.Add(name + ": " + text); };
            manual.Update();
            ITF_RENLAVIA_ST_COMM_Motor_Cmd cmd = probe.PCComm.Motor[1].Cmd;
            float manualVelocity = probe.PCConfig.Init[1].rManuVel;
            // The control's velocity must match the configured manual velocity to two decimal
            // places.
            Assert.Equal(manualVelocity, manual.Velocity, 2);

            ((Button)Find(manual, "Cmd_Enable")).PerformClick();
            Find(manual, "Txt_Pos").Text = "12.5";
            ((Button)Find(manual, "Cmd_MoveAbs")).PerformClick();
            // Enable and the absolute move must both arrive, with the parsed position 12.5.
            Assert.True(WaitFor(() => cmd.xEnable && cmd.xStartAbs && cmd.rPosition == 12.5f));

            Find(manual, "Txt_Pos").Text = "-3";
            ((Button)Find(manual, "Cmd_MoveRel")).PerformClick();
            Assert.True(WaitFor(() => cmd.xStartRel && cmd.rPosition == -3f));
            // a position that does not parse sends no move (the jog below is written after it)
            Find(manual, "Txt_Pos").Text = "abc";
            ((Button)Find(manual, "Cmd_MoveAbs")).PerformClick();

            // jog: not homed, so the minus button moves by velocity in the negative direction
            Mouse(Find(manual, "Cmd_Neg"), "OnMouseDown");
            Mouse(Find(manual, "Cmd_Neg"), "OnMouseUp");
            // A jog of the minus button sets only the negative velocity start, sets stop, and uses
            // the manual velocity.
            Assert.True(WaitFor(() => cmd.xStartVelNeg && !cmd.xStartVelPos && cmd.xStop && cmd.rVelocity == manualVelocity));
            // Still -3, so the unparseable "abc" wrote no position before the jog arrived.
            Assert.Equal(-3f, cmd.rPosition);

            // Raising the axis error on the PLC side must reach UC_Manual's OnError exactly once,
            // prefixed with the axis name.
            probe.PCComm.Motor[1].Stat.stMotorState.xError = true;
            Assert.True(WaitFor(() => manualErrors.Count == 1));
            Assert.StartsWith(probe.PCConfig.Init[1].Name + ": ", manualErrors[0]);
        }

        [Fact]
        public void Viewer_GCode_ShowsStartedFile_FollowsLine_AndClickGivesEntity()
        {
            string file = Path.GetTempFileName();
            // Four program lines, so line numbers 1 to 4 map to list indexes 0 to 3.
            File.WriteAllLines(file, new[] { "N1 G0 X0 Y0", "N2 G1 X10 Y0", "N3 G1 X10 Y10", "N10 M30" });
            try
            {
                ConnectBoth();
                Viewer_GCode viewer = Show(new Viewer_GCode());
                viewer.ConnectTo(pd3);
                EntityBase clicked = null;
                viewer.OnSelectedObjectChanged += e => clicked = e;
                ListBox list = (ListBox)Find(viewer, "GCodeList");

                pd3.StartCycle("export.txt", file);
                Assert.True(WaitFor(() => probe.PCComm.Cmd.xStartCycle));
                probe.PCComm.Stat.diActualLineNr = 1;
                Assert.True(WaitFor(() => { viewer.Update(); return list.SelectedIndex == 0; }));
                Assert.Equal(4, list.Items.Count);

                probe.PCComm.Stat.diActualLineNr = 3;
                Assert.True(WaitFor(() => { viewer.Update(); return list.SelectedIndex == 2; }));

                // Clicking with index 2 selected yields the move "N3 G1 X10 Y10", a Line from
                // (10,0), where N2 ended, to (10,10).
                Mouse(list, "OnMouseClick");
                Line line = Assert.IsType<Line>(clicked);
                Assert.Equal(10, line.Start.X);
                Assert.Equal(0, line.Start.Y);
                Assert.Equal(10, line.End.Y);
            }
            finally
            {
                // The temporary G-code file is removed even when an assertion fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void Connect_NothingListening_OrUnusableRecord_RaisesOnError_ControlsStayEmpty()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            // Binds port 0 to obtain a free port, then stops the listener so that nothing is
            // listening there.
            int freePort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            pd3.Port = freePort;
            UC_IO io = Show(new UC_IO { IoNr = 1 });
            io.ConnectTo(pd3);
            Color before = Find(io, "Cmd1").BackColor;

            pd3.Connect();
            Assert.Single(errors);
            // After the failed connect, no inputs, outputs or motors exist.
            Assert.Equal(0, pd3.DigitalInputs.Count + pd3.DigitalOutputs.Count + pd3.AnalogInput.Count + pd3.AnalogOutput.Count + pd3.Motor.Count);
            io.Update();
            // The IO control keeps its original colour because there is no data to show.
            Assert.Equal(before, Find(io, "Cmd1").BackColor);

            using (var empty = new PlcServer())
            {
                // A second server without the image file; after this Set call, it serves a record
                // that pd3 reports as unusable.
                empty.Set(255, 2000, 0);
                empty.Start(0);
                pd3.Port = empty.Port;
                pd3.Connect();
                Assert.Equal(2, errors.Count);
                // The second error names the record as one that cannot be used, and no motors are
                // created.
                Assert.Contains("cannot be used", errors[1]);
                Assert.Equal(0, pd3.Motor.Count);
            }
        }
    }
}
