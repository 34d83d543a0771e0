/*
 * A TextBox that opens the PopupKeyboard on double-click, or also on a single click when
 * KeyboardActivation says so, and writes the returned text back through Text. Text converts
 * between the box content and the caller's value with UnitConversions according to ValueType.
 * DataChanged is raised from the Text setter, on losing focus, on the Return key and when the
 * keyboard closes. For Numeric boxes with a usable range, TextChanged paints out-of-range values
 * red while ForeColor keeps the chosen colour. A Path box gets a "..." button that opens a folder
 * browser, and a static flag shared by all instances allows only one popup keyboard at a time.
 */
using Keyboard.Public.Classes;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Keyboard
{
    public class TouchEditBox : TextBox
    {
        #region Events
        public event delegateOnOpenKeyboard OnOpenKeyboard;
        public event delegateOnCloseKeyboard OnCloseKeyboard;
        public event delegateOnValueChanged DataChanged;

        public delegate void delegateOnValueChanged(object sender, String oldValue, string newValue);


        public delegate void delegateOnOpenKeyboard(object sender, OpenKeyboardEventArgs openKeyboardEventArgs);
        public delegate void delegateOnCloseKeyboard(object sender, CloseKeyboardEventArgs closeKeyboardEventArgs);

        /// <summary>
        /// Setting Cancel in an OnOpenKeyboard handler stops the keyboard from opening and releases
        /// the shared open flag.
        /// </summary>
        public class OpenKeyboardEventArgs
        {
            public bool Cancel { get; set; }

        }
        /// <summary>
        /// Cancel starts as whether the keyboard was canceled. If it is still true after
        /// OnCloseKeyboard, the popup is told not to close its form.
        /// </summary>
        public class CloseKeyboardEventArgs
        {
            public bool Cancel { get; set; }

        }
        #endregion

        #region Enums
        public enum ET_KeyboardActivation
        {
            DoubleClick,
            SingleClick
        }
        #endregion

        #region LinkFormControlls
        private Frm_Alpha Keyboard_Alpha;
        private Frm_Numeric KeyBoard_Numeric;
        private Frm_Special KeyBoard_Special;
        #endregion

        /// <summary>
        /// Set while TextChanged writes the display colour, so the ForeColor setter ignores writes
        /// during that time.
        /// </summary>
        private bool changeForeColorInternal = false;
        /// <summary>
        /// The chosen colour, shown whenever the value is in range or cannot be parsed.
        /// </summary>
        private Color _foreColor = Color.Black;

        #region Declare and Init
        /// <summary>
        /// Double-click always opens the keyboard. The explicit KeyboardTypeChanged call runs the
        /// button setup even when the KeyboardType setter saw no change.
        /// </summary>
        public TouchEditBox()
        {
            this.DoubleClick += TouchEditBox_Click;
            this.Resize += TouchEditBox_Resize;
            this.KeyDown += TouchEditBox_KeyDown;
            this.LostFocus += TouchEditBox_LostFocus;
            this.GotFocus += TouchEditBox_GotFocus;
            this.TextChanged += TouchEditBox_TextChanged;
            StartPosition = FormStartPosition.CenterScreen;
            KeyboardType = enumKeyboardType.AlphaNumeric;
            _foreColor = ForeColor;

            KeyboardTypeChanged();
        }
        #endregion

        #region Properties
        public enumKeyboardType KeyboardType
        {
            get { return _keyboardType; }
            set
            {
                // Only a real change rebuilds or removes the browse button.
                if (_keyboardType != value)
                {
                    _keyboardType = value;
                    KeyboardTypeChanged();
                }
            }
        }

        public bool IsAzerty { get; set; }

        public bool PasswordCharDisableOnKeyboard { get; set; }
        public FormStartPosition StartPosition { get; set; }

        /// <summary>
        /// Hides the base ForeColor so the chosen colour is kept apart from the red warning colour.
        /// Setting it reruns the range check to repaint.
        /// </summary>
        public new Color ForeColor
        {
            get
            {
                return _foreColor;
            }
            set
            {
                if (changeForeColorInternal) return;
                _foreColor = value;
                TouchEditBox_TextChanged(this, null);
            }
        }
        private string _text = "";
        /// <summary>
        /// Reading converts the box text with UnitConversions.GetValue. Writing converts the value
        /// with SetValue before storing it and raises DataChanged with the old and new values in
        /// caller units, even when they are equal.
        /// </summary>
        public new string Text
        {
            get
            {
                return UnitConversions.GetValue(ValueType, base.Text);
            }
            set
            {
                _text = value;
                string OldValue = UnitConversions.GetValue(ValueType, base.Text);
                base.Text = UnitConversions.SetValue(ValueType, value);

                DataChanged?.Invoke(this, OldValue, value);
            }
        }

        public UnitConversions.enum_ValueType ValueType { get; set; }

        /// <summary>
        /// Get Unit of textbox
        /// </summary>
        public String GetUnit
        {
            get
            {
                // Only Distance and Angle boxes report a unit; every other ValueType gives an
                // empty string.
                if (ValueType == UnitConversions.enum_ValueType.Distance)
                    return UnitConversions.GetUnit(ValueType);
                else if (ValueType == UnitConversions.enum_ValueType.Angle)
                    return UnitConversions.GetUnit(ValueType);
                else
                    return "";
            }
        }

        /// <summary>
        /// title on open keyboard
        /// </summary>
        public string Title { get; set; }

        public bool Calculator { get; set; }
        private double _minimumValue = 0;
        public string MinimumValue
        {
            get
            {
                return _minimumValue.ToString();
            }
            set
            {
                // Text that fails to parse sets the limit to 0. Reading returns the stored double
                // formatted back, so "5.0" reads as "5".
                double v;
                if (internalTools.StringToDouble(value, out v))
                    _minimumValue = v;
                else
                    _minimumValue = 0;
            }
        }
        private double _maximumValue = 0;
        public string MaximumValue
        {
            get
            {
                return _maximumValue.ToString();
            }
            set
            {
                double v;
                if (internalTools.StringToDouble(value, out v))
                    _maximumValue = v;
                else
                    _maximumValue = 0;
            }
        }

        private ET_KeyboardActivation keyboardActivation = ET_KeyboardActivation.DoubleClick;
        public ET_KeyboardActivation KeyboardActivation
        {
            get
            {
                return keyboardActivation;
            }
            set
            {
                // Double-click handling stays attached in every mode. SingleClick adds a Click
                // subscription, and leaving SingleClick removes it, so that handler is never
                // attached twice.
                if (value != keyboardActivation)
                {

                    if (value != ET_KeyboardActivation.SingleClick)
                    {
                        if (keyboardActivation == ET_KeyboardActivation.SingleClick)
                            this.Click -= new EventHandler(TouchEditBox_Click);
                    }

                    if (value == ET_KeyboardActivation.SingleClick)
                        this.Click += new EventHandler(TouchEditBox_Click);


                    keyboardActivation = value;
                }
            }
        }
        #endregion // end Properties

        #region Private Variables
        enumKeyboardType _keyboardType;
        private Button cmdButton = null;
        private string textOnFocus;
        #endregion

        #region Functions & Subroutines

        /// <summary>
        /// Writes the box text directly, without unit conversion and without DataChanged. It
        /// records the text as the focus baseline so the next lost focus does not report it as a
        /// change.
        /// </summary>
        public void SetText(string value)
        {
            textOnFocus = value;
            base.Text = value;
        }

        /// <summary>
        /// Tick count until which reopening is refused; it is set right after the modal keyboard
        /// returns.
        /// </summary>
        private int blockReopen = 0;

        /// <summary>
        /// Static, so it is shared by every TouchEditBox: while any keyboard is open, OpenKeyboard
        /// on any box returns at once.
        /// </summary>
        private static bool keyboardPopupIsOpen = false;
        public void OpenKeyboard()
        {
            if (keyboardPopupIsOpen) return;

            // Refuses to reopen within 50 ms after the keyboard closed, so a click in that window
            // does not open it again. Example: closing at tick 1000 sets blockReopen to 1050. A
            // request at 1020 gives 30 < 100 and 1050 > 1020, so it returns. At 1060 the second
            // test fails and the keyboard opens.
            if (blockReopen - Environment.TickCount < 100)
            {
                if (blockReopen > Environment.TickCount) return;
            }

            keyboardPopupIsOpen = true;

            PopupKeyboard keyboard = new PopupKeyboard();
            keyboard.Title = Title;
            keyboard.StartPosition = StartPosition;

            if (PasswordCharDisableOnKeyboard == false)
                keyboard.PasswordChar = PasswordChar;
            else
                keyboard.PasswordChar =  '\0';
            keyboard.KeyBoardClosed += new PopupKeyboard.delegateKeyboardClosed(KeyBoard_Closed);
            // The current Text, in caller units, is converted with SetValue, the same direction
            // the Text setter uses for the box content.
            keyboard.Text = UnitConversions.SetValue(ValueType, this.Text);
            keyboard.MinimumValue = MinimumValue;
            keyboard.MaximumValue = MaximumValue;
            keyboard.Calculator = Calculator;
            keyboard.IsAzerty = IsAzerty;


            OpenKeyboardEventArgs args = new OpenKeyboardEventArgs();

            OnOpenKeyboard?.Invoke(this, args);

            if (args.Cancel)
            {
                keyboardPopupIsOpen = false;
            }
            else
            {
                    // ShowDialog blocks until the keyboard is done. KeyBoard_Closed clears the
                    // shared flag, and the block time is taken only after this call returns.
                    keyboard.ShowDialog(KeyboardType);
                    blockReopen = Environment.TickCount + 50;
            }
        }

        /// <summary>
        /// Both helpers return 0 for text that does not parse. IntValue uses int.TryParse, so "3.5"
        /// gives 0 rather than 3.
        /// </summary>
        public double DoubleValue()
        {
            double v = 0;
            if (internalTools.StringToDouble(Text, out v))
                return v;
            else
                return 0;
        }
        public Int32 IntValue()
        {
            Int32 v = 0;
            if (int.TryParse(Text, out v))
                return v;
            else
                return 0;
        }

        /// <summary>
        /// Checks the range only for Numeric boxes whose maximum exceeds the minimum by more than
        /// 0.00001, so the default limits of 0 and 0 turn it off. With limits 0 and 10, "12" turns
        /// the text red and "7" restores the chosen colour.
        /// </summary>
        private void TouchEditBox_TextChanged(object sender, EventArgs e)
        {
            bool OK = true;
            if (KeyboardType == enumKeyboardType.Numeric)
            {
                if ((_maximumValue - _minimumValue) > 0.00001)
                {
                    double value;
                    if (internalTools.StringToDouble(Text, out value))
                    {
                        OK = value >= _minimumValue && value <= _maximumValue;
                    }
                }
            }

            changeForeColorInternal = true;
            base.ForeColor = OK ? _foreColor : Color.Red;
            changeForeColorInternal = false;
        }
        #endregion


        #region Extensions

        /// <summary>
        /// For Path, creates the browse button once, makes it a full-height child of the box and
        /// aligns it to the right edge. For any other type, unhooks and disposes an existing
        /// button.
        /// </summary>
        private void KeyboardTypeChanged()
        {
            if (KeyboardType == enumKeyboardType.Path)
            {
                if (cmdButton == null) cmdButton = new Button();

                cmdButton.Top = -2;
                cmdButton.Width = 30;
                cmdButton.Height = this.Height;
                cmdButton.BackColor = Color.LightGray;
                cmdButton.Text = "...";
                cmdButton.Parent = this;
                cmdButton.Visible = true;

                TouchEditBox_Resize(null, null);


                cmdButton.Click += new EventHandler(cmdButton_Click);

            }
            else
            {
                if (cmdButton != null)
                {
                    cmdButton.Click -= cmdButton_Click;
                    cmdButton.Dispose();
                    cmdButton = null;
                }
            }


        }
        #endregion

        #region Events
        #region Design
        private void TouchEditBox_Resize(object sender, EventArgs e)
        {
            if (cmdButton == null) return;
            // Keeps the button flush with the right edge as the box is resized.
            cmdButton.Left = (Width - cmdButton.Width);
        }
        #endregion // end Design

        #region OwnKeyboard
        private void TouchEditBox_Click(object sender, EventArgs e)
        {
            OpenKeyboard();
        }
        #endregion

        #region TextWillChangeEvents

        private void TouchEditBox_GotFocus(object sender, EventArgs e)
        {
            textOnFocus = Text;
        }

        /// <summary>
        /// Raises DataChanged only when Text differs from the value saved on focus, then makes the
        /// current Text the new baseline, so a repeated call reports nothing.
        /// </summary>
        private void TouchEditBox_LostFocus(object sender, EventArgs e)
        {
            if (textOnFocus != this.Text)
                DataChanged?.Invoke(this, textOnFocus, Text);

            textOnFocus = Text;
        }
        private void TouchEditBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the edit the same way as leaving the box.
            if (e.KeyCode == Keys.Return)
                TouchEditBox_LostFocus(sender, null);
        }

        #endregion


        #endregion // end Events


        /// <summary>
        /// Writes accepted text through the Text setter, which raises DataChanged. Because
        /// args.Cancel starts as e.Canceled, a canceled keyboard also sets e.Cancel unless an
        /// OnCloseKeyboard handler clears it, and PopupKeyboard then leaves its form open.
        /// </summary>
        private void KeyBoard_Closed(Object sender, PopupKeyboard.KeyboardClosedEventArgs e)
        {
            if (!e.Canceled)
                Text = UnitConversions.GetValue(ValueType, e.Text);

            CloseKeyboardEventArgs args = new CloseKeyboardEventArgs();
            args.Cancel = e.Canceled;

            OnCloseKeyboard?.Invoke(this, args);

            if (args.Cancel)
            {
                e.Cancel = true;
            }

            // Frees the shared flag, then commits through the lost-focus handler. DataChanged
            // fires if the text differs from the focus baseline, and the baseline moves to the new
            // text.
            keyboardPopupIsOpen = false;

            TouchEditBox_LostFocus(this, null);

        }

        /// <summary>
        /// Starts the folder browser at the current Text; only an OK result replaces it, raising
        /// DataChanged through the setter.
        /// </summary>
        private void cmdButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.Description = "Browse";
            f.SelectedPath = Text;
            if (f.ShowDialog() == DialogResult.OK)
                Text = f.SelectedPath;
        }

    }
}
