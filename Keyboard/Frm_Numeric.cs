/*
 * Runs a touch keypad that edits one text box: the digit, point, sign, backspace and key-press
 * handlers build the text, and every change goes through SetTextValue, which redraws the memory
 * label, resizes the box and enables Accept only while the value lies in the min/max range. In
 * calculator mode the operator keys feed GetResult, which folds the shown number into the running
 * total actValue using the pending etOperation; the memory keys add or subtract that total. Accept
 * folds any pending operation first and then raises KeyboardClosed with the text; Cancel raises it
 * with an empty string and true. Callers set Value, Title, Calculator and the limits before
 * calling Show or ShowDialog, because ShowForm sizes the form and checks the range only once, when
 * it opens.
 */
using System;
using System.Windows.Forms;
using CommonToolsLibrary;
using System.Drawing;

namespace Keyboard
{
    public partial class Frm_Numeric : Form
    {
        /// <summary>
        /// Value placed in the field by the pi key; the "∏" button shows it as 3.1415926, not as
        /// Math.PI.
        /// </summary>
        private double pi = 3.1415926;
        public event KeyboardClosedEvent KeyboardClosed;


        #region Calculator Variables 

        private double _minimumValue = 0;
        private double _maximumValue = 0;

        /// <summary>
        /// True once an operand has been entered, which lets an operator or equals key act; an
        /// operator sets it to false until the next digit, pi, root or equals.
        /// </summary>
        private bool decimalClicked = true;
        /// <summary>
        /// Stays true until the first digit key, so the first digit replaces whatever text the form
        /// was opened with instead of appending to it.
        /// </summary>
        private bool xJustStarted = true;

        private double actValue = 0;
        private enum ET_operation { none, addition, substraction, multiplication, division };
        /// <summary>
        /// Operator waiting for its right-hand operand; none means the next GetResult starts a new
        /// total from the shown number.
        /// </summary>
        ET_operation etOperation = ET_operation.none;

        /// <summary>
        /// Set after GetResult writes a total into the field, so the next digit starts a new number
        /// rather than extending the result.
        /// </summary>
        private bool xTextIsResult = false;
        private double memory = 0;

        #endregion

        #region Constructor

        public Frm_Numeric()
        {
            InitializeComponent();

            // Replaces the designer's plain "pi" and "root" captions with symbols.
            Cmd_Pi.Text = "∏";
            Cmd_SquareRoot.Text = "√";
        }

        private void Frm_Numeric_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Makes the right margin equal to the left one: calculator mode ends at the memory column
        /// (436 + 60 + 8 = 504), plain mode at the Cancel column (220 + 60 + 8 = 288).
        /// </summary>
        private void FormResize()
        {
            System.Drawing.Size size = ClientSize;
            if (_calculator)
                size.Width = Cmd_Mem_Clear.Left + Cmd_Mem_Clear.Width + Cmd_Button_1.Left;
            else
                size.Width = Cmd_Button_Cancel.Left + Cmd_Button_Cancel.Width + Cmd_Button_1.Left;
            ClientSize = size;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            // Text is returned with every internalTools.replaceChar swapped for
            // internalTools.decimalChar; the setter applies the same swap and turns null into an
            // empty string.
            get { return Txt_Value.Text.Replace(internalTools.replaceChar, internalTools.decimalChar); }
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";
                SetTextValue(value.Replace(internalTools.replaceChar, internalTools.decimalChar)); 
            }
        }

        /// <summary>
        /// Gets or sets the keyboard window title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            { return Text; }
            set
            {
                // An empty title becomes a single space, the same as the designer's initial text.
                if (string.IsNullOrEmpty(value)) Text = " ";
                else Text = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is password.
        /// </summary>
        /// <value><c>true</c> if this instance is password; otherwise, <c>false</c>.</value>
        public bool IsPassword
        {
            // A PasswordChar of '\0' means no masking, so any other character counts as password
            // mode.
            get { return this.Txt_Value.PasswordChar != '\0'; }
            set
            {
                if (value)
                    Txt_Value.PasswordChar = '*';
                else
                    Txt_Value.PasswordChar = '\0';
            }
        }

        private bool _calculator = false;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Frm_Numeric"/> is calculator.
        /// </summary>
        /// <value><c>true</c> if calculator; otherwise, <c>false</c>.</value>
        public bool Calculator
        {
            get { return _calculator; }
            set
            {
                _calculator = value;
                // Resizes at once only while visible; otherwise ShowForm resizes when the form
                // opens.
                if (Visible) FormResize();
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>The minimum value.</value>
        public String MinimumValue
        {
            get { return _minimumValue.ToString(); }
            set
            {
                double minVal = 0;
                // Parsed with double.TryParse and the current culture; unreadable text resets the
                // limit to 0, and with both limits at 0 no range is enforced.
                if (double.TryParse(value, out minVal))
                    _minimumValue = minVal;
                else
                    _minimumValue = 0;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public String MaximumValue
        {
            get { return _maximumValue.ToString(); }
            set
            {
                double maxVal = 0;
                if (double.TryParse(value, out maxVal))
                    _maximumValue = maxVal;
                else
                    _maximumValue = 0;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows this instance.
        /// </summary>
        public new void Show()
        {
            // Declared with new, so it replaces Form.Show only when called through a Frm_Numeric
            // reference.
            ShowForm(false);
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        public new void ShowDialog()
        {
            ShowForm(true);
        }

        private void ShowForm(bool modal)
        {
            FormResize();

            // Runs the text through SetTextValue once more, so the box width, memory label and
            // Accept state match the mode and limits set before showing.
            SetTextValue(Txt_Value.Text);

            // A range counts only when the maximum exceeds the minimum by more than 0.00001; the
            // Min/Max caption then overwrites any Title.
            if (_maximumValue - _minimumValue > 0.00001)
            {
                this.Text = "Min:" + _minimumValue.ToString() + "    Max:" + _maximumValue.ToString();
            }

            if (modal)
            {
                base.ShowDialog();
            }
            else
            {
                base.Show();
                // Only the modeless form starts the timer that keeps pulling it in front of other
                // windows.
                timer_Update.Enabled = true;
            }
        }

        #endregion

        #region Button_Handlers

        private void Cmd_Button_0_Click(object sender, EventArgs e)
        {
            Button_Click(0);
        }

        private void Cmd_Button_1_Click(object sender, EventArgs e)
        {
            Button_Click(1);
        }

        private void Cmd_Button_2_Click(object sender, EventArgs e)
        {
            Button_Click(2);
        }

        private void Cmd_Button_3_Click(object sender, EventArgs e)
        {
            Button_Click(3);
        }

        private void Cmd_Button_4_Click(object sender, EventArgs e)
        {
            Button_Click(4);
        }

        private void Cmd_Button_5_Click(object sender, EventArgs e)
        {
            Button_Click(5);
        }

        private void Cmd_Button_6_Click(object sender, EventArgs e)
        {
            Button_Click(6);
        }

        private void Cmd_Button_7_Click(object sender, EventArgs e)
        {
            Button_Click(7);
        }

        private void Cmd_Button_8_Click(object sender, EventArgs e)
        {
            Button_Click(8);
        }

        private void Cmd_Button_9_Click(object sender, EventArgs e)
        {
            Button_Click(9);
        }

        private void Cmd_Button_Token_Click(object sender, EventArgs e)
        {
            // An empty field has no sign to toggle.
            if (Txt_Value.TextLength == 0)
            {
                return;
            }

            char[] chars = Txt_Value.Text.ToCharArray();
            // Shifts the characters to drop a leading '-', or makes room and prepends one: "12"
            // becomes "-12" and back.
            if (chars[0] == '-')
            {
                for (int i = 1; i < chars.Length; i++)
                {
                    chars[i - 1] = chars[i];
                }
                Array.Resize(ref chars, chars.Length - 1);
            }
            else
            {
                Array.Resize(ref chars, chars.Length + 1);
                for (int i = chars.Length - 1; i > 0; i--)
                {
                    chars[i] = chars[i - 1];
                }
                chars[0] = '-';
            }
            SetTextValue(new string(chars));
        }

        private void Cmd_Button_Point_Click(object sender, EventArgs e)
        {
            // A field that already holds a separator, at any position, gains no second one.
            if (Txt_Value.Text.IndexOf(internalTools.decimalChar) >= 0) return;
            // An empty field is first set to "0"; Button_Click then clears that "0" and writes "0"
            // plus the separator.
            if (Txt_Value.TextLength == 0)
            {
                SetTextValue(0.0);
            }
            Button_Click(10);
        }

        private void Cmd_Button_Backspace_Click(object sender, EventArgs e)
        {
            // Removes only the last character; an empty field is left alone.
            if (Txt_Value.TextLength == 0) return;
            char[] chars = Txt_Value.Text.ToCharArray();
            Array.Resize(ref chars, chars.Length - 1);
            SetTextValue(new string(chars));
        }

        private void Cmd_Button_Clear_Click(object sender, EventArgs e)
        {
            // Discards the running total and any pending operator; memory and the first-digit flag
            // are kept.
            Txt_Value.Clear();
            actValue = 0;
            etOperation = ET_operation.none;
            xTextIsResult = false;
        }

        private void Button_Click(int Index)
        {
            // Clears the field first when it holds exactly "0", holds a result, or no digit has
            // been typed yet, so typing 5 over "0" gives "5", not "05".
            if (!(!Txt_Value.Text.Equals("0") && !xTextIsResult) || xJustStarted)
                SetTextValue("");
            xJustStarted = false;
            xTextIsResult = false;

            char[] chars = Txt_Value.Text.ToCharArray();
            Array.Resize(ref chars, chars.Length + 1);
            switch (Index)
            {
                case 0:
                    chars[chars.Length - 1] = '0';
                    decimalClicked = true;
                    break;
                case 1:
                    chars[chars.Length - 1] = '1';
                    decimalClicked = true;
                    break;
                case 2:
                    chars[chars.Length - 1] = '2';
                    decimalClicked = true;
                    break;
                case 3:
                    chars[chars.Length - 1] = '3';
                    decimalClicked = true;
                    break;
                case 4:
                    chars[chars.Length - 1] = '4';
                    decimalClicked = true;
                    break;
                case 5:
                    chars[chars.Length - 1] = '5';
                    decimalClicked = true;
                    break;
                case 6:
                    chars[chars.Length - 1] = '6';
                    decimalClicked = true;
                    break;
                case 7:
                    chars[chars.Length - 1] = '7';
                    decimalClicked = true;
                    break;
                case 8:
                    chars[chars.Length - 1] = '8';
                    decimalClicked = true;
                    break;
                case 9:
                    chars[chars.Length - 1] = '9';
                    decimalClicked = true;
                    break;
                // Index 10 appends the separator and, unlike the digit cases, leaves
                // decimalClicked unchanged; a lone separator becomes "0" plus the separator.
                case 10:
                    chars[chars.Length - 1] = internalTools.decimalChar;
                    if (chars.Length == 1) chars = new char[] { '0', internalTools.decimalChar };
                    break;
            }
            SetTextValue(new string(chars));
        }

        private void Cmd_Button_Accept_Click(object sender, EventArgs e)
        {
            // A pending operation is completed first, so pressing Accept after "3 + 4" returns
            // "7".
            if (etOperation != ET_operation.none)
            {
                GetResult();
                SetTextValue(Txt_Value.Text);
            }

            // Checked after the result is computed, so an out-of-range total stops KeyboardClosed;
            // this also covers the Enter key, which calls this handler directly.
            if (Cmd_Button_Accept.Enabled == false) return;
            if (KeyboardClosed != null) KeyboardClosed(Txt_Value.Text, false);
        }

        private void Cmd_Button_Cancel_Click(object sender, EventArgs e)
        {
            // The empty string and true tell the subscriber the entry was cancelled; the designer
            // also gives this button DialogResult.Cancel, so a modal form closes.
            if (KeyboardClosed != null) KeyboardClosed("", true);
        }

        private void Txt_Value_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Codes are ASCII: 8 backspace, 13 Enter, 27 Escape, 44 comma, 45 minus, 46 period.
            switch ((int)e.KeyChar)
            {
                case 8:
                    Cmd_Button_Backspace_Click(sender, null); break;
                case 13:
                    Cmd_Button_Accept_Click(sender, null); break;
                case 27:
                    Cmd_Button_Cancel_Click(sender, null); break;
                case 44:
                    // Comma and period are rewritten to internalTools.decimalChar and left
                    // unhandled, so the TextBox inserts the separator itself instead of going
                    // through the point button.
                    e.KeyChar = internalTools.decimalChar; break;
                case 45:
                    Cmd_Button_Token_Click(sender, null);
                    e.Handled = true;
                    break;
                case 46:
                    e.KeyChar = internalTools.decimalChar; break;
                default:
                    // Digits go through Button_Click and every other key is suppressed, so the box
                    // never receives them directly.
                    if (char.IsDigit(e.KeyChar))
                        Button_Click((int)(e.KeyChar - '0'));
                    e.Handled = true;
                    break;
            }
        }

        private void timer_Update_Tick(object sender, EventArgs e)
        {
            BringToFront();
        }

        #endregion

        #region Private Methods

        private void SetTextValue(double value)
        {
            // Converts with the current culture and then swaps replaceChar for decimalChar, like
            // the Value property.
            SetTextValue(value.ToString().Replace(internalTools.replaceChar, internalTools.decimalChar));
        }

        private void SetTextValue(String value)
        {
            Txt_Value.Text = value;
            // A non-zero memory (beyond 0.00001) in calculator mode narrows the box to end at the
            // Backspace column (220 + 60 - 8 = 272 wide) and shows the M label right-aligned to
            // the memory column.
            if (System.Math.Abs(memory) > 0.00001 && _calculator)
            {
                Txt_Value.Width = Cmd_Button_Backspace.Left + Cmd_Button_Backspace.Width - Txt_Value.Left;
                lbl_Memory.Text = "M = " + memory.ToString();
                lbl_Memory.Visible = true;
                lbl_Memory.Left = Cmd_Mem_Clear.Left + Cmd_Mem_Clear.Width - lbl_Memory.Width;
            }
            else
            {
                // Otherwise the box spans to the last column: 436 + 60 - 8 = 488 wide in
                // calculator mode, 272 in plain mode.
                if (_calculator)
                    Txt_Value.Width = Cmd_Mem_Clear.Left + Cmd_Mem_Clear.Width - Txt_Value.Left;
                else
                    Txt_Value.Width = Cmd_Button_Cancel.Left + Cmd_Button_Cancel.Width - Txt_Value.Left;

                lbl_Memory.Visible = false;
            }

            bool valueCorrect = true;
            if (_maximumValue - _minimumValue > 0.00001)
            {
                double val = 0;
                // Text that does not parse leaves valueCorrect true, so the range check applies
                // only to readable numbers.
                if (double.TryParse(Txt_Value.Text, out val))
                    valueCorrect = (val >= _minimumValue && val <= _maximumValue);

                // With an operator pending the running total is judged instead of the half-entered
                // operand.
                if (etOperation != ET_operation.none)
                    valueCorrect = (actValue >= _minimumValue && actValue <= _maximumValue);
            }
            Cmd_Button_Accept.Enabled = valueCorrect;

            Txt_Value.ForeColor = valueCorrect ? System.Drawing.Color.Black : System.Drawing.Color.Red;
            Txt_Value.SelectionLength = 0;
        }
        #endregion

        #region Calculator_operations

        private void GetResult()
        {
            double lValue = 0;
            // Unreadable text counts as 0.
            if (!double.TryParse(Txt_Value.Text, out lValue))
                lValue = 0;

            switch (etOperation)
            {
                case ET_operation.addition:
                    actValue += lValue;
                    break;
                case ET_operation.substraction:
                    actValue -= lValue;
                    break;
                case ET_operation.multiplication:
                    actValue *= lValue;
                    break;
                case ET_operation.division:
                    // A divisor within 0.00001 of zero leaves the total unchanged.
                    if (System.Math.Abs(lValue) > 0.00001)
                        actValue /= lValue;
                    break;
                default:
                    // With no pending operator the shown number becomes the new total: pressing 3
                    // then + stores 3, then 4 and = gives 3 + 4 = 7.
                    actValue = lValue;
                    break;
            }
            SetTextValue(actValue.ToString());
            xTextIsResult = true;
        }

        private void Cmd_Plus_Click(object sender, EventArgs e)
        {
            // decimalClicked is set again by a digit, equals, pi or square root key, so a second operator pressed
            // straight after another is ignored instead of folding the same operand in twice.
            if (!decimalClicked) return;
            GetResult();
            etOperation = ET_operation.addition;
            decimalClicked = false;
        }

        private void Cmd_Min_Click(object sender, EventArgs e)
        {
            if (!decimalClicked) return;
            GetResult();
            etOperation = ET_operation.substraction;
            decimalClicked = false;
        }

        private void Cmd_Multiply_Click(object sender, EventArgs e)
        {
            if (!decimalClicked) return;
            GetResult();
            etOperation = ET_operation.multiplication;
            decimalClicked = false;
        }

        private void Cmd_Divide_Click(object sender, EventArgs e)
        {
            if (!decimalClicked) return;
            GetResult();
            etOperation = ET_operation.division;
            decimalClicked = false;
        }

        private void Cmd_Equals_Click(object sender, EventArgs e)
        {
            // Equals folds the pending operation and clears it, but keeps decimalClicked true so
            // another operator can chain on the result.
            if (!decimalClicked) return;
            GetResult();
            etOperation = ET_operation.none;
            decimalClicked = true;
        }

        private void Cmd_Mem_Clear_Click(object sender, EventArgs e)
        {
            memory = 0;
            // Refreshes the field so the M label hides once memory is zero.
            SetTextValue(Txt_Value.Text);
        }

        private void Cmd_Mem_Plus_Click(object sender, EventArgs e)
        {
            // Folds any pending operation first, so memory gains the completed total rather than
            // the raw operand.
            GetResult();
            etOperation = ET_operation.none;
            memory += actValue;
            SetTextValue(Txt_Value.Text);
        }

        private void Cmd_Mem_Min_Click(object sender, EventArgs e)
        {
            GetResult();
            etOperation = ET_operation.none;
            memory -= actValue;
            SetTextValue(Txt_Value.Text);
        }

        private void Cmd_Mem_Get_Click(object sender, EventArgs e)
        {
            SetTextValue(memory);
        }

        private void Cmd_Pi_Click(object sender, EventArgs e)
        {
            SetTextValue(pi);
            decimalClicked = true;
        }

        private void Cmd_SquareRoot_Click(object sender, EventArgs e)
        {
            double lValue = 0;
            // Unreadable text yields 0; a negative value gives NaN, as Math.Sqrt returns for
            // negatives.
            if (double.TryParse(Txt_Value.Text, out lValue))
            {
                lValue = System.Math.Sqrt(lValue);
            }
            SetTextValue(lValue);
            decimalClicked = true;
        }

        #endregion

        private void Txt_Value_Enter(object sender, EventArgs e)
        {
            // Focus moves to Cancel whenever the text box would receive it, so input normally
            // arrives through the buttons.
            Cmd_Button_Cancel.Focus();
        }
    }
}
