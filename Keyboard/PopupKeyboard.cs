/*
 * Wraps the three on-screen keyboard forms behind one object. The caller sets Text, Title and the
 * limits, then calls Show or ShowDialog with a keyboard type, and ShowKeyboard builds the matching
 * form, copies those settings into it and subscribes to its close notification. When the form
 * reports closing, KeyBoard_Closed writes the result into Text and Canceled, raises
 * KeyBoardClosed, and then closes and forgets the form unless a handler set Cancel. _keyboardType
 * is stored before the form is built and read again on closing, so one instance handles one
 * keyboard at a time.
 */
using System;
using System.Windows.Forms;

namespace Keyboard
{
    public class PopupKeyboard
    {
        #region Events

        /// <summary>
        /// Handler signature for KeyBoardClosed; that member is a public delegate field rather than
        /// an event, so subscribers attach with +=.
        /// </summary>
        public delegate void delegateKeyboardClosed(object sender, KeyboardClosedEventArgs e);
        public delegateKeyboardClosed KeyBoardClosed;

       

        /// <summary>
        /// Carries the outcome to KeyBoardClosed handlers. Cancel is its only settable member, and
        /// setting it true makes KeyBoard_Closed return before closing the form.
        /// </summary>
        public class KeyboardClosedEventArgs
        {
            public enumKeyboardType KeyboardType { get; private set; }
            public string Text { get; private set; }
            public bool Canceled { get; private set; }

            public bool Cancel { get; set; }

            public KeyboardClosedEventArgs(enumKeyboardType keyboardType, string text, bool canceled)
            {
                KeyboardType = keyboardType;
                Text = text;
                Canceled = canceled;
            }
        }
        #endregion

        #region Declare and Init
        /// <summary>
        /// PasswordChar starts as '\0', so password mode is off, and Text, Title and both limits
        /// start null.
        /// </summary>
        public PopupKeyboard()
        {
            IsAzerty = true;
            StartPosition = FormStartPosition.CenterScreen;
            Uppercase = false;
            Canceled = false;

        }

        #endregion

        #region Private Variables
        enumKeyboardType _keyboardType;
        private Frm_Alpha _keyboardAlpha = null;
        private Frm_Numeric _keyBoardNumeric = null;
        private Frm_Special _keyBoardSpecial = null;
        #endregion


        #region Properties
        public bool IsAzerty { get; set; }
        public FormStartPosition StartPosition { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public char PasswordChar { get; set; }
        public bool Uppercase { get; set; }
        public object Tag { get; set; }
        public bool Calculator { get; set; }
        public string MinimumValue { get; set; }
        public string MaximumValue { get; set; }

        public bool Canceled { get; set; }
        #endregion


        #region Functions & Subroutines
        // show dialog
        public void Show(enumKeyboardType keyboardType)
        {
            _keyboardType = keyboardType;

            ShowKeyboard(false);

        }
        public void ShowDialog(enumKeyboardType keyboardType)
        {
            _keyboardType = keyboardType;

            ShowKeyboard(true);

        }


        private void ShowKeyboardThread()
        {
            ShowKeyboard(false);
        }

        /// <summary>
        /// Builds a new form on every call and keeps it in the field for its type, which is where
        /// KeyBoard_Closed finds it to close it. Any nonzero PasswordChar turns on password mode,
        /// but the character itself is not passed on. A keyboard type not listed in the switch
        /// shows nothing.
        /// </summary>
        private void ShowKeyboard(bool modal)
        {
            switch (_keyboardType)
            {
                case enumKeyboardType.Numeric:
                    _keyBoardNumeric = new Frm_Numeric();
                    _keyBoardNumeric.KeyboardClosed += new KeyboardClosedEvent(KeyBoard_Closed);
                    _keyBoardNumeric.StartPosition = StartPosition;
                    _keyBoardNumeric.Title = Title;
                    _keyBoardNumeric.Value = Text;
                    _keyBoardNumeric.IsPassword = PasswordChar != 0;
                    _keyBoardNumeric.Calculator = Calculator;
                    _keyBoardNumeric.MinimumValue = MinimumValue;
                    _keyBoardNumeric.MaximumValue = MaximumValue;
                    if (modal)
                        _keyBoardNumeric.ShowDialog();
                    else
                        _keyBoardNumeric.Show();
                    break;

                case enumKeyboardType.AlphaNumeric:
                case enumKeyboardType.Path:
                    _keyboardAlpha = new Frm_Alpha();
                    _keyboardAlpha.KeyboardClosed += new KeyboardClosedEvent(KeyBoard_Closed);
                    _keyboardAlpha.StartPosition = StartPosition;
                    _keyboardAlpha.Title = Title;
                    _keyboardAlpha.Value = Text;
                    _keyboardAlpha.IsPassword = PasswordChar != 0;
                    // The layout is passed as a number: 0 when IsAzerty is true, otherwise 1.
                    _keyboardAlpha.mvarKeyboardType = IsAzerty ? 0 : 1;
                    if (modal)
                        _keyboardAlpha.ShowDialog();
                    else
                        _keyboardAlpha.Show();
                    break;

                case enumKeyboardType.Time:
                case enumKeyboardType.Date:
                case enumKeyboardType.IpAddress:
                    _keyBoardSpecial = new Frm_Special();
                    _keyBoardSpecial.KeyboardClosed += new KeyboardClosedEvent(KeyBoard_Closed);
                    _keyBoardSpecial.StartPosition = StartPosition;
                    _keyBoardSpecial.Title = Title;
                    _keyBoardSpecial.Value = Text;
                    if (modal)
                        _keyBoardSpecial.ShowDialog(_keyboardType);
                    else
                        _keyBoardSpecial.Show(_keyboardType);
                    break;


            }
        }
     
        #endregion

        /// <summary>
        /// A canceled keyboard clears Text. Otherwise the text is copied, except for Numeric, where
        /// it is parsed to a double and formatted back: "007.50" becomes "7.5" under a culture with
        /// a dot decimal separator. Text that fails to parse leaves Text at the value it had before
        /// the keyboard opened.
        /// </summary>
        private void KeyBoard_Closed(string newtext, bool canceled)
        {
            Canceled = canceled;
            if (canceled == false)
            {
                switch (_keyboardType)
                {
                    case enumKeyboardType.Numeric:
                        try
                        {
                            if (_keyBoardNumeric != null)
                            {
                                Text = Convert.ToString(Convert.ToDouble(newtext));
                            }

                        }
                        catch (Exception)
                        {

                        }
                        break;
                    default:
                        Text = newtext;
                        break;
                }
            }
            else
                Text = "";

            // Handlers see the final Text. If one sets Cancel, the method returns here and the
            // open form and its field are left untouched.
            if (KeyBoardClosed != null)
            {

                KeyboardClosedEventArgs args = new KeyboardClosedEventArgs(_keyboardType, Text, canceled);
                KeyBoardClosed(this, args);

                if (args.Cancel == true)
                    return;
            }

            // Closes every form the instance holds and drops the references, so a later Show
            // starts with fresh fields.
            if (_keyBoardNumeric != null)
                _keyBoardNumeric.Close();
            _keyBoardNumeric = null;

            if (_keyboardAlpha != null)
                _keyboardAlpha.Close();
            _keyboardAlpha = null;

            if (_keyBoardSpecial != null)
                _keyBoardSpecial.Close();
            _keyBoardSpecial = null;
        }

    }
}
