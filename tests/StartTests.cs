using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PD3Control.UserControls.WinForms;
using PlcStandIn;
using Robotics.Start;
using Xunit;

namespace Robotics.Tests
{
    /// <summary>
    /// The main window, made as Main makes it, against the PLC stand-in.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Depth-first: each match is yielded before its own descendants, in Controls order, and
        /// the parent itself is never included, so the arrays below follow tree order.
        /// </summary>
        private static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t) yield return t;
                foreach (T inner in All<T>(c)) yield return inner;
            }
        }

        private static Color Button(Control io, string name)
        {
            // Searches all descendants; indexing [0] throws when no control has that name, which
            // fails the test.
            return io.Controls.Find(name, true)[0].BackColor;
        }

        private static bool WaitFor(Func<bool> done)
        {
            // TickCount counts milliseconds, so the deadline is ten seconds ahead.
            int deadline = Environment.TickCount + 10000;
            while (!done() && Environment.TickCount < deadline)
            {
                // The form lives on this thread, so its timer ticks and callbacks only run while
                // messages are pumped here.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Evaluated once more so a condition that turned true at the deadline still counts.
            return done();
        }

        [Fact]
        public void MainWindowLaysOutTheStandInMachineAndShowsItsValues()
        {
            using (PlcServer server = Plc.Start(true))
            {
                // Arguments are the address, then the port as text.
                MainForm form = Start.Program.CreateMainForm(new[] { "127.0.0.1", server.Port.ToString() });
                try
                {
                    form.Show();
                    // the layout comes with the PLC's answer, the values with the UI timer
                    Assert.True(WaitFor(() => All<UC_AI>(form).Any(ai => ai.Controls.Find("lbl_AnalogValue", true)[0].Text == "5.000 V")));

                    // 2 + 2 digital bytes: image DI[1] = 0x05, DI[2] = 0x80, DO[1] = 0x01
                    UC_IO[] ios = All<UC_IO>(form).ToArray();
                    // Tree order puts both input panels before both output panels.
                    Assert.Equal(new[] { false, false, true, true }, ios.Select(io => io.Outputs));
                    Assert.Equal(new[] { "Inputs 1-8", "Inputs 9-16", "Outputs 1-8", "Outputs 9-16" }, ios.Select(io => io.Title));
                    Assert.Equal("Emergency stop ok", ios[0].iotexts.Text1);
                    Assert.Equal("Door lock", ios[2].iotexts.Text8);
                    // DI[1] = 0x05 sets bits 0 and 2, so Cmd1 and Cmd3 are green and Cmd2 red;
                    // DI[2] = 0x80 sets bit 7 (Cmd8 of the second panel); DO[1] = 0x01 shows Cmd1
                    // orange.
                    Assert.Equal(new[] { Color.LawnGreen, Color.Red, Color.LawnGreen }, new[] { "Cmd1", "Cmd2", "Cmd3" }.Select(b => Button(ios[0], b)));
                    Assert.Equal(Color.LawnGreen, Button(ios[1], "Cmd8"));
                    Assert.Equal(Color.DarkOrange, Button(ios[2], "Cmd1"));

                    // 2 + 2 analog channels, 2 axes named by the configuration
                    Assert.Equal(new[] { "Air pressure (bar)", "Spindle load (%)" }, All<UC_AI>(form).Select(ai => ai.Title));
                    Assert.Equal(new[] { "Spindle speed (rpm)", "Vacuum valve (%)" }, All<UC_AO>(form).Select(ao => ao.Title));
                    Assert.Equal(new[] { "X axis", "Y axis" }, All<UC_Manual>(form).Select(m => m.AxisName));
                    Assert.Equal("50.00", All<UC_Manual>(form).First().Controls.Find("Txt_Vel", true)[0].Text);
                    Assert.Single(All<Viewer_GCode>(form));

                    // an axis error shows on the status line; an axis button clears it, and the
                    // line shows again what it showed before
                    string connected = "Connected to 127.0.0.1:" + server.Port;
                    // Single throws if the text is on no label or on several.
                    Label status = All<Label>(form).Single(l => l.Text == connected);
                    var enable = (Button)All<UC_Manual>(form).First().Controls.Find("Cmd_Enable", true)[0];
                    enable.PerformClick();
                    Assert.Equal(connected, status.Text);
                    // 64 is 1 << 6, the bit named in the comment.
                    server.Set(255, 359, 64);   // Motor[1].Stat.stMotorState.xError: word 359, bit 6
                    Assert.True(WaitFor(() => status.Text.StartsWith("X axis: ")));
                    enable.PerformClick();
                    Assert.Equal(connected, status.Text);
                }
                finally
                {
                    // Runs even when an assertion throws, so the window does not outlive the test.
                    form.Close();
                }
            }
        }
    }
}
