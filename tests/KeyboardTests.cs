/*
 * Drives the keyboard library's forms from xUnit facts the way a user would. Ui.Modal opens a
 * modal keypad or dialog, runs a test action on it from a timer inside the modal message loop,
 * then closes it so the blocking ShowDialog call returns. Ui.Find and Ui.Click locate controls by
 * name anywhere in a form and press buttons in the order given. The facts cover numeric range
 * checks and calculator chaining, shift and layout on the alpha keypad, field entry on the time
 * and IP keypads, unit conversion of entered values, and the file dialogs' listing and returned
 * paths. The shown-unit settings a fact changes are put back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Keyboard;
using Keyboard.Public.Classes;
using Xunit;

namespace Tests
{
    /// <summary>Drives modal keypads and dialogs the way a user does: clicking their buttons.</summary>
    internal static class Ui
    {
        /// <summary>
        /// Calls show (which blocks in ShowDialog); once a TForm is open, drive runs on it from a
        /// timer inside the modal loop. A form left open afterwards is closed so the test ends.
        /// </summary>
        public static void Modal<TForm>(Action show, Action<TForm> drive) where TForm : Form
        {
            // error keeps only the first failure, since each handler assigns with ??, and is
            // rethrown only after show returns, once the modal loop has ended.
            Exception error = null;
            int ticks = 0;
            // Snapshot of the forms already open, so only forms opened by show are driven or
            // closed.
            var before = Application.OpenForms.Cast<Form>().ToList();
            // Windows Forms timers tick on the UI thread's message loop, which ShowDialog keeps
            // pumping, so drive runs on the form's own thread while show is blocked.
            var timer = new Timer { Interval = 50 };
            // closes whatever the test opened if a window (e.g. a message box) blocks it
            var watchdog = new Timer { Interval = 15000 };
            watchdog.Tick += (s, e) =>
            {
                watchdog.Stop();
                error = error ?? new TimeoutException("a window stayed open");
                // Closes in reverse OpenForms order, so later-opened windows go before the ones
                // beneath them.
                foreach (var f in Application.OpenForms.Cast<Form>().Except(before).Reverse().ToList()) f.Close();
            };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                // Polls every 50 ms; after 100 ticks (about 5 seconds) with no new visible TForm
                // it stops and records a timeout.
                if (form == null && ++ticks < 100) return;
                timer.Stop();
                try
                {
                    if (form == null) throw new TimeoutException(typeof(TForm).Name + " did not open");
                    drive(form);
                }
                catch (Exception ex) { error = error ?? ex; }
                // Closing every TForm opened during the call ends ShowDialog even when drive
                // neither accepted nor cancelled, or threw.
                foreach (var f in Application.OpenForms.OfType<TForm>().Except(before).ToList()) f.Close();
            };
            timer.Start();
            watchdog.Start();
            // The timers are disposed in finally, so a throwing show leaves none ticking into the
            // next fact.
            try { show(); }
            finally { timer.Dispose(); watchdog.Dispose(); }
            if (error != null) throw new Exception("while " + typeof(TForm).Name + " was open: " + error.Message, error);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Controls.Find with true searches nested containers; Single throws when the name
            // matches no control or several.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Control parent, params string[] buttons)
        {
            foreach (string name in buttons)
                Find<Button>(parent, name).PerformClick();
        }
    }

    /// <summary>
    /// Facts in one xUnit collection do not run in parallel, which matters here because they share
    /// Application.OpenForms and the static unit settings.
    /// </summary>
    [Collection("WinForms")]
    public class KeyboardTests
    {
        [Fact]
        public void NumericKeypadRefusesValueOutOfRange()
        {
            // Typing 2, 0, 0 makes 200, above MaximumValue 100, so Accept is disabled and clicking
            // it does not close the keypad (closed stays 0); Backspace leaves 20, which Accept
            // takes, raising KeyBoardClosed once.
            var keyboard = new PopupKeyboard { MinimumValue = "0", MaximumValue = "100" };
            int closed = 0;
            keyboard.KeyBoardClosed += (s, e) => closed++;
            bool acceptEnabledAt200 = true;
            int closedAt200 = -1;
            string title = null;
            Ui.Modal<Frm_Numeric>(() => keyboard.ShowDialog(enumKeyboardType.Numeric), f =>
            {
                title = f.Text;
                Ui.Click(f, "Cmd_Button_2", "Cmd_Button_0", "Cmd_Button_0");
                acceptEnabledAt200 = Ui.Find<Button>(f, "Cmd_Button_Accept").Enabled;
                Ui.Click(f, "Cmd_Button_Accept");
                closedAt200 = closed;
                Ui.Click(f, "Cmd_Button_Backspace", "Cmd_Button_Accept");
            });
            Assert.Equal("Min:0    Max:100", title);
            Assert.False(acceptEnabledAt200);
            Assert.Equal(0, closedAt200);
            Assert.Equal(1, closed);
            Assert.False(keyboard.Canceled);
            Assert.Equal("20", keyboard.Text);

            // the calculator forgets the operation at C and chains on after =
            var calculator = new PopupKeyboard { Calculator = true };
            // Trace: 5 × starts a multiplication and C drops it, so 3 = gives 3 rather than 15; +
            // 2 = then adds to that result, giving 5.
            Ui.Modal<Frm_Numeric>(() => calculator.ShowDialog(enumKeyboardType.Numeric), f =>
                Ui.Click(f, "Cmd_Button_5", "Cmd_Multiply", "Cmd_Button_Clear", "Cmd_Button_3", "Cmd_Equals",
                    "Cmd_Plus", "Cmd_Button_2", "Cmd_Equals", "Cmd_Button_Accept"));
            Assert.Equal("5", calculator.Text);
        }

        [Fact]
        public void AlphaKeypadTypesWithShift()
        {
            var keyboard = new PopupKeyboard { Text = "" };
            // Shift toggles rather than acting once: B comes out upper case and Space follows,
            // then the second Shift turns it off so Q comes out lower case, giving "aB q".
            Ui.Modal<Frm_Alpha>(() => keyboard.ShowDialog(enumKeyboardType.AlphaNumeric), f =>
                Ui.Click(f, "Cmd_Button_A", "Cmd_Button_Shift", "Cmd_Button_B", "Cmd_Button_Space",
                    "Cmd_Button_Shift", "Cmd_Button_Q", "Cmd_Button_Accept"));
            Assert.Equal("aB q", keyboard.Text);

            // a box set to QWERTY hands that on to the keypad it opens
            string[] firstKeys = null;
            // The button names follow AZERTY positions (A, Z, Vraag); with IsAzerty false those
            // places are labelled with the QWERTY letters q, w and m.
            using (var box = new TouchEditBox { KeyboardType = enumKeyboardType.AlphaNumeric, IsAzerty = false })
                Ui.Modal<Frm_Alpha>(box.OpenKeyboard, f => firstKeys = new[] { "Cmd_Button_A", "Cmd_Button_Z", "Cmd_Button_Vraag" }.Select(k => Ui.Find<Button>(f, k).Text).ToArray());
            Assert.Equal(new[] { "q", "w", "m" }, firstKeys);
        }

        [Fact]
        public void SpecialKeypadTypesTimeAndCapsFields()
        {
            var keyboard = new PopupKeyboard();
            // Special moves on to the next field. Minutes typed as 7 then 5 come back as 59, so
            // the minutes field is capped at 59.
            Ui.Modal<Frm_Special>(() => keyboard.ShowDialog(enumKeyboardType.Time), f =>
                Ui.Click(f, "Cmd_Button_1", "Cmd_Button_2", "Cmd_Button_Special", "Cmd_Button_7",
                    "Cmd_Button_5", "Cmd_Button_Accept"));
            Assert.Equal("12:59", keyboard.Text);

            // after Backspace the next key goes at the end again
            string typed = null;
            // The same PopupKeyboard is shown again. Backspace removes the 3 in the seconds field
            // and the 0 is appended after it, read from Txt_Value before any Accept.
            Ui.Modal<Frm_Special>(() => keyboard.ShowDialog(enumKeyboardType.Time), f =>
            {
                Ui.Click(f, "Cmd_Button_0", "Cmd_Button_7", "Cmd_Button_Special", "Cmd_Button_4", "Cmd_Button_5",
                    "Cmd_Button_Special", "Cmd_Button_3", "Cmd_Button_Backspace", "Cmd_Button_0");
                typed = Ui.Find<TextBox>(f, "Txt_Value").Text;
            });
            Assert.Equal("07:45:0", typed);

            // an empty hour field stays empty
            Ui.Modal<Frm_Special>(() => keyboard.ShowDialog(enumKeyboardType.Time), f =>
            {
                // Two presses of Special before any digit leave the hour and minute fields empty,
                // so 5 lands in the seconds field.
                Ui.Click(f, "Cmd_Button_Special", "Cmd_Button_Special", "Cmd_Button_5");
                typed = Ui.Find<TextBox>(f, "Txt_Value").Text;
            });
            Assert.Equal("::5", typed);

            // Cancel reports an empty text
            Ui.Modal<Frm_Special>(() => keyboard.ShowDialog(enumKeyboardType.IpAddress), f =>
                Ui.Click(f, "Cmd_Button_1", "Cmd_Button_Cancel"));
            // Cancel sets Canceled and clears Text even though 1 was typed.
            Assert.True(keyboard.Canceled);
            Assert.Equal("", keyboard.Text);
        }

        [Fact]
        public void TouchEditBoxTakesKeypadValueInShownUnits()
        {
            // Stored values are in millimetres and shown ones in inches; only ShownDistanceType is
            // put back in finally, and DefaultDistanceType is left as set.
            UnitConversions.DefaultDistanceType = UnitConversions.enum_DistanceType.Millimeter;
            UnitConversions.ShownDistanceType = UnitConversions.enum_DistanceType.Inches;
            try
            {
                using (var box = new TouchEditBox { KeyboardType = enumKeyboardType.Numeric, ValueType = UnitConversions.enum_ValueType.Distance })
                {
                    string changedTo = null;
                    box.DataChanged += (s, oldValue, newValue) => changedTo = newValue;
                    Ui.Modal<Frm_Numeric>(box.OpenKeyboard, f => Ui.Click(f, "Cmd_Button_2", "Cmd_Button_Accept"));
                    // 2 inch typed on the keypad is stored as 50.8 mm and shown as 2
                    Assert.Equal(50.8.ToString(), box.Text);
                    // The box's own Text gives the stored millimetre value, while the base TextBox
                    // text holds what is displayed. DataChanged receives the stored value, and
                    // 50.8.ToString() uses the current culture's decimal separator.
                    Assert.Equal("2", ((TextBox)box).Text);
                    Assert.Equal(50.8.ToString(), changedTo);
                }
            }
            finally
            {
                UnitConversions.ShownDistanceType = UnitConversions.enum_DistanceType.Millimeter;
            }
        }

        [Fact]
        public void UnitConversionsConvertMmInchAndDegreeRadian()
        {
            Assert.Equal(1.0, UnitConversions.mmToInches(25.4), 9);
            Assert.Equal(25.4, UnitConversions.InchesTomm(1), 9);
            Assert.Equal(Math.PI, UnitConversions.DegreesToRad(180), 9);
            UnitConversions.DefaultAngleType = UnitConversions.enum_AngleType.Degrees;
            UnitConversions.ShownAngleType = UnitConversions.enum_AngleType.Radians;
            try
            {
                // SetValue turns 90 degrees into radians, expecting π/2 = 1.5708… as 1.57;
                // GetValue turns π/2 back into 90.
                Assert.Equal(1.57.ToString(), UnitConversions.SetValue(UnitConversions.enum_ValueType.Angle, "90"));
                Assert.Equal(90.0, UnitConversions.GetValue(UnitConversions.enum_ValueType.Angle, Math.PI / 2), 9);
                Assert.Equal("rad", UnitConversions.GetUnit(UnitConversions.enum_ValueType.Angle));
                // values of no unit pass unchanged
                Assert.Equal("abc", UnitConversions.SetValue(UnitConversions.enum_ValueType.Default, "abc"));
            }
            finally
            {
                UnitConversions.ShownAngleType = UnitConversions.enum_AngleType.Degrees;
            }
        }

        [Fact]
        public void FileDialogsListThroughFilterAndReturnTheFile()
        {
            // A new folder holds a subfolder sub, a.txt and b.dxf. b.dxf's last write and last
            // access times differ, and sub gets the same write time, so the date column can be
            // checked against the write time.
            string dir = Path.Combine(Path.GetTempPath(), "kbdlg_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "b.dxf"), "b");
            var modified = new DateTime(2020, 2, 2, 10, 0, 0);
            File.SetLastWriteTime(Path.Combine(dir, "b.dxf"), modified);
            File.SetLastAccessTime(Path.Combine(dir, "b.dxf"), new DateTime(2024, 12, 1, 10, 0, 0));
            Directory.SetLastWriteTime(Path.Combine(dir, "sub"), modified);
            try
            {
                string[] listed = null, roots = null, dates = null;
                // FilterIndex counts from 1: 2 picks *.dxf, so a.txt is hidden while the folder
                // sub is still listed, ahead of the files.
                using (var open = new OpenFileDlg { InitialDirectory = dir, Filter = "Text|*.txt|Drawing|*.dxf", FilterIndex = 2 })
                {
                    // The assert runs inside show after drive has selected b.dxf and pressed
                    // btn_Open, which makes ShowDialog return OK.
                    Ui.Modal<OpenFileDlg>(() => Assert.Equal(DialogResult.OK, open.ShowDialog()), f =>
                    {
                        var list = Ui.Find<ListView>(f, "listView1");
                        listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                        dates = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                        roots = Ui.Find<TreeView>(f, "treeView1").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                        list.Items.Cast<ListViewItem>().Single(i => i.Text == "b.dxf").Selected = true;
                        Ui.Click(f, "btn_Open");
                    });
                    Assert.Equal(new[] { "sub", "b.dxf" }, listed);
                    string shown = modified.ToShortDateString() + " " + modified.ToShortTimeString();
                    Assert.Equal(new[] { shown, shown }, dates);
                    // without the Windows shell the tree shows folder names, a root its path
                    Assert.Contains(Path.GetPathRoot(dir), roots);
                    // the dialog joins folder and name the Windows way
                    Assert.Equal(dir + "\\b.dxf", open.FileName);
                }

                // Typing part into the name box with a *.dxf filter yields part.dxf, so the dialog
                // appends the filter's extension.
                using (var save = new SaveFileDlg { InitialDirectory = dir, Filter = "Drawing|*.dxf" })
                {
                    Ui.Modal<SaveFileDlg>(() => Assert.Equal(DialogResult.OK, save.ShowDialog()), f =>
                    {
                        Ui.Find<TouchEditBox>(f, "touchEditBox_FileName").Text = "part";
                        Ui.Click(f, "btn_Open");
                    });
                    Assert.Equal(dir + "\\part.dxf", save.FileName);
                }
            }
            finally
            {
                // Removes the folder and its contents even when an assertion failed.
                Directory.Delete(dir, true);
            }
        }
    }
}
