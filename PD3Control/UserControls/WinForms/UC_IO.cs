/*
 * Shows up to eight bits of one digital input or output byte from a connected PD3Control as
 * colored buttons, each with a text label. Outputs switches between input mode, with flat and
 * disabled buttons, and output mode, with standard buttons whose clicks toggle single output bits.
 * The constructor records each child's designer position and size so that UC_IO_Resize can scale
 * them proportionally. RefreshControll reapplies the enabled state, the row visibility from
 * NumberOfIo and the title fallback. Update reads the byte and recolors the buttons, but only
 * after ConnectTo has been called and IoNr set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PD3Control.UserControls.WinForms
{
    public partial class UC_IO : UserControl
    {
        /// <summary>
        /// Wraps the eight row labels so callers can rename them through iotexts; each TextN reads
        /// and writes the label's Text directly, so a later change of Outputs overwrites custom
        /// names.
        /// </summary>
        public class ClsIoTexts
        {
            private Label _lbl1;
            private Label _lbl2;
            private Label _lbl3;
            private Label _lbl4;
            private Label _lbl5;
            private Label _lbl6;
            private Label _lbl7;
            private Label _lbl8;

            public ClsIoTexts(Label lbl1, Label lbl2, Label lbl3, Label lbl4, Label lbl5, Label lbl6, Label lbl7, Label lbl8)
            {
                _lbl1 = lbl1;
                _lbl2 = lbl2;
                _lbl3 = lbl3;
                _lbl4 = lbl4;
                _lbl5 = lbl5;
                _lbl6 = lbl6;
                _lbl7 = lbl7;
                _lbl8 = lbl8;
            }

            public String Text1
            {
                get { return _lbl1.Text; }
                set { _lbl1.Text = value; }
            }

            public String Text2
            {
                get { return _lbl2.Text; }
                set { _lbl2.Text = value; }
            }

            public String Text3
            {
                get { return _lbl3.Text; }
                set { _lbl3.Text = value; }
            }

            public String Text4
            {
                get { return _lbl4.Text; }
                set { _lbl4.Text = value; }
            }

            public String Text5
            {
                get { return _lbl5.Text; }
                set { _lbl5.Text = value; }
            }

            public String Text6
            {
                get { return _lbl6.Text; }
                set { _lbl6.Text = value; }
            }

            public String Text7
            {
                get { return _lbl7.Text; }
                set { _lbl7.Text = value; }
            }

            public String Text8
            {
                get { return _lbl8.Text; }
                set { _lbl8.Text = value; }
            }
        }

        /// <summary>
        /// Designer geometry of every child control, captured once in the constructor and used as
        /// the base for scaling in UC_IO_Resize.
        /// </summary>
        private List<myControl> myControls = new List<myControl>();
        private int defaultWidth;
        private int defaultHeight;

        /// <summary>
        /// False means input mode, true means output mode; read by Update, SetButton,
        /// RefreshControll and ToggleOutput.
        /// </summary>
        private bool _mvarOutputs = false;
        private string _title;
        /// <summary>
        /// Number of visible rows; RefreshControll turns any value below 0 or above 8 into 8.
        /// </summary>
        private int _mvarIoNumber = 8;


        private PD3Control baseControl = null;

        public UC_IO()
        {
            InitializeComponent();

            // This has to run after InitializeComponent because it snapshots the designer layout;
            // controls added later are never scaled.
            foreach (Control c in this.Controls)
            {
                myControl mc = new myControl();
                mc.control = c;
                mc.left = c.Left;
                mc.top = c.Top;
                mc.width = c.Width;
                mc.height = c.Height;
                myControls.Add(mc);
            }
            // Design size, 135 by 215, against which the resize ratios are computed.
            defaultWidth = this.Width;
            defaultHeight = this.Height;

            iotexts = new ClsIoTexts(Lbl_IOText1, Lbl_IOText2, Lbl_IOText3, Lbl_IOText4, Lbl_IOText5, Lbl_IOText6, Lbl_IOText7, Lbl_IOText8);
        }


        public ClsIoTexts iotexts { get; set; }


        public string Title
        {
            get { return Lbl_Title.Text; }
            // _title is kept so that RefreshControll can tell whether a title was ever set; if it
            // is null or empty, the control's Name is shown instead.
            set { _title = value; Lbl_Title.Text = _title; }
        }

        public bool Outputs
        {
            get { return _mvarOutputs; }
            set
            {
                _mvarOutputs = value;
                // Besides the button style, both branches reset the label texts to the default
                // names, which discards names set through iotexts.
                if (value)
                {
                    Cmd1.FlatStyle = FlatStyle.Standard;
                    Cmd2.FlatStyle = FlatStyle.Standard;
                    Cmd3.FlatStyle = FlatStyle.Standard;
                    Cmd4.FlatStyle = FlatStyle.Standard;
                    Cmd5.FlatStyle = FlatStyle.Standard;
                    Cmd6.FlatStyle = FlatStyle.Standard;
                    Cmd7.FlatStyle = FlatStyle.Standard;
                    Cmd8.FlatStyle = FlatStyle.Standard;

                    Lbl_IOText1.Text = "Output1";
                    Lbl_IOText2.Text = "Output2";
                    Lbl_IOText3.Text = "Output3";
                    Lbl_IOText4.Text = "Output4";
                    Lbl_IOText5.Text = "Output5";
                    Lbl_IOText6.Text = "Output6";
                    Lbl_IOText7.Text = "Output7";
                    Lbl_IOText8.Text = "Output8";

                }
                else
                {
                    Cmd1.FlatStyle = FlatStyle.Flat;
                    Cmd2.FlatStyle = FlatStyle.Flat;
                    Cmd3.FlatStyle = FlatStyle.Flat;
                    Cmd4.FlatStyle = FlatStyle.Flat;
                    Cmd5.FlatStyle = FlatStyle.Flat;
                    Cmd6.FlatStyle = FlatStyle.Flat;
                    Cmd7.FlatStyle = FlatStyle.Flat;
                    Cmd8.FlatStyle = FlatStyle.Flat;

                    Lbl_IOText1.Text = "Input1";
                    Lbl_IOText2.Text = "Input2";
                    Lbl_IOText3.Text = "Input3";
                    Lbl_IOText4.Text = "Input4";
                    Lbl_IOText5.Text = "Input5";
                    Lbl_IOText6.Text = "Input6";
                    Lbl_IOText7.Text = "Input7";
                    Lbl_IOText8.Text = "Input8";

                }

                // Needed so the buttons' Enabled state follows the new mode.
                RefreshControll();
            }
        }

        public int IoNr { get; set; }

        public int NumberOfIo
        {
            get { return _mvarIoNumber; }
            set { _mvarIoNumber = value; RefreshControll(); }
        }

        public void ConnectTo(PD3Control pd3Control)
        {
            baseControl = pd3Control;
        }


        public new void Update()
        {
            if (baseControl == null) return;

            // IoNr must lie from 1 through Count of the collection that matches the mode,
            // otherwise the buttons keep their colors.
            if (_mvarOutputs == false)
            {
                if (IoNr < 1 || IoNr > baseControl.DigitalInputs.Count) return;
            }
            else
            {
                if (IoNr < 1 || IoNr > baseControl.DigitalOutputs.Count) return;
            }
            byte b;

            if (_mvarOutputs == false)
                b = baseControl.DigitalInputs[IoNr].Value;
            else
                b = baseControl.DigitalOutputs[IoNr].Value;

            // Bit 0 maps to Cmd1 and bit 7 to Cmd8; e.g. b = 0x05 colors Cmd1 and Cmd3 as on and
            // the rest red.
            SetButton(Cmd1, ((b & 0x01) > 0));
            SetButton(Cmd2, ((b & 0x02) > 0));
            SetButton(Cmd3, ((b & 0x04) > 0));
            SetButton(Cmd4, ((b & 0x08) > 0));
            SetButton(Cmd5, ((b & 0x10) > 0));
            SetButton(Cmd6, ((b & 0x20) > 0));
            SetButton(Cmd7, ((b & 0x40) > 0));
            SetButton(Cmd8, ((b & 0x80) > 0));
        }

        /// <summary>
        /// One snapshot of a child control's designer bounds.
        /// </summary>
        internal class myControl
        {
            public Control control;
            public int left;
            public int top;
            public int width;
            public int height;
        }

        /// <summary>
        /// Moving children inside the handler can raise Resize again, and resizeBusy makes such
        /// nested calls return at once.
        /// </summary>
        private bool resizeBusy = false;
        private int lastWidth;
        private int lastHeight;


        private void UC_IO_Resize(object sender, EventArgs e)
        {
            if (resizeBusy) return;

            resizeBusy = true;

            RefreshControll();

            // lastWidth and lastHeight start at 0, so the first Resize always scales. The X and Y
            // axes scale separately: e.g. width 270 at height 215 gives ratios 2.0 and 1.0, so
            // Cmd1 at (3,17) of size 20x19 moves to (6,17) with size 40x19.
            if (Math.Abs(lastWidth - this.Width) > 1 || Math.Abs(lastHeight - this.Height) > 1)
            {
                double DesignRatioW = ((double)this.Width) / defaultWidth;
                double DesignRatioH = ((double)this.Height) / defaultHeight;
                double min = Math.Min(DesignRatioW, DesignRatioH);

                lastWidth = this.Width;
                lastHeight = this.Height;

                foreach (myControl mc in myControls)
                {
                    mc.control.Left = (int)(mc.left * DesignRatioW);
                    mc.control.Top = (int)(mc.top * DesignRatioH);
                    mc.control.Width = (int)(mc.width * DesignRatioW);
                    mc.control.Height = (int)(mc.height * DesignRatioH);
                }
                this.Invalidate();
            }
            resizeBusy = false;
        }

        private void RefreshControll()
        {
            if (_mvarIoNumber < 0) _mvarIoNumber = 8;
            if (_mvarIoNumber > 8) _mvarIoNumber = 8;

            // The buttons accept clicks only in output mode, so an input display never reaches
            // ToggleOutput.
            Cmd1.Enabled = _mvarOutputs;
            Cmd2.Enabled = _mvarOutputs;
            Cmd3.Enabled = _mvarOutputs;
            Cmd4.Enabled = _mvarOutputs;
            Cmd5.Enabled = _mvarOutputs;
            Cmd6.Enabled = _mvarOutputs;
            Cmd7.Enabled = _mvarOutputs;
            Cmd8.Enabled = _mvarOutputs;


            Cmd1.Visible = (_mvarIoNumber >= 1);
            Cmd2.Visible = (_mvarIoNumber >= 2);
            Cmd3.Visible = (_mvarIoNumber >= 3);
            Cmd4.Visible = (_mvarIoNumber >= 4);
            Cmd5.Visible = (_mvarIoNumber >= 5);
            Cmd6.Visible = (_mvarIoNumber >= 6);
            Cmd7.Visible = (_mvarIoNumber >= 7);
            Cmd8.Visible = (_mvarIoNumber >= 8);

            

            // The title spans the full control width; the Name fallback applies only while no
            // non-empty Title has been set.
            Lbl_Title.Width = this.Width;
            if (_title == null)
                Lbl_Title.Text = this.Name;
            else if (_title == "")
                Lbl_Title.Text = this.Name;


            Lbl_IOText1.Visible = (_mvarIoNumber >= 1);
            Lbl_IOText2.Visible = (_mvarIoNumber >= 2);
            Lbl_IOText3.Visible = (_mvarIoNumber >= 3);
            Lbl_IOText4.Visible = (_mvarIoNumber >= 4);
            Lbl_IOText5.Visible = (_mvarIoNumber >= 5);
            Lbl_IOText6.Visible = (_mvarIoNumber >= 6);
            Lbl_IOText7.Visible = (_mvarIoNumber >= 7);
            Lbl_IOText8.Visible = (_mvarIoNumber >= 8);

        }

        private void SetButton(Button b, bool value)
        {
            // Off is always red; on is LawnGreen for inputs and DarkOrange for outputs.
            if (_mvarOutputs == false)
                b.BackColor = value == false ? Color.Red : Color.LawnGreen;
            else
                b.BackColor = value == false ? Color.Red : Color.DarkOrange;
        }

        /// <summary>
        /// outputNr 1 to 8 becomes bit index 0 to 7, and the current bit is read and written back
        /// inverted. This does nothing when disconnected or in input mode, and it does not recolor
        /// the button itself.
        /// </summary>
        private void ToggleOutput(byte outputNr)
        {
            if (baseControl == null) return;

            if (_mvarOutputs == false) return;

            bool b = !baseControl.DigitalOutputs[IoNr].BitValue((byte)(outputNr - 1));

            baseControl.DigitalOutputs[IoNr].SetBitValue((byte)(outputNr - 1), b);
        }

        /// <summary>
        /// Each click handler passes its 1-based row number to ToggleOutput.
        /// </summary>
        private void Cmd1Click(object sender, EventArgs e)
        {
            ToggleOutput(1);
        }

        private void Cmd2Click(object sender, EventArgs e)
        {
            ToggleOutput(2);
        }

        private void Cmd3Click(object sender, EventArgs e)
        {
            ToggleOutput(3);
        }

        private void Cmd4Click(object sender, EventArgs e)
        {
            ToggleOutput(4);
        }

        private void Cmd5Click(object sender, EventArgs e)
        {
            ToggleOutput(5);
        }

        private void Cmd6Click(object sender, EventArgs e)
        {
            ToggleOutput(6);
        }

        private void Cmd7Click(object sender, EventArgs e)
        {
            ToggleOutput(7);
        }

        private void Cmd8Click(object sender, EventArgs e)
        {
            ToggleOutput(8);
        }

        /// <summary>
        /// Reapplied on Load so that the title fallback and the row visibility reflect properties
        /// set before the control was shown.
        /// </summary>
        private void UC_IO_Load(object sender, EventArgs e)
        {
            RefreshControll();
        }
    }
}
