/*
 * Shows and sets one analog output of a connected PD3Control, chosen by the 1-based AoNr. Update
 * copies AnalogOutput[AoNr] into the value label, formatted by the output's signal type, and the
 * set button writes the edit box value to the same output. ConnectTo must come first; until then
 * both return without doing anything.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PD3Control.UserControls.WinForms
{
    public partial class UC_AO : UserControl
    {
        PD3Control baseControl=null;

        public int AoNr { get; set; }
        /// <summary>
        /// Reads and writes the name label's text directly, so no separate field holds the title.
        /// </summary>
        public string Title { get { return lbl_AnalogName.Text;  } set { lbl_AnalogName.Text=value; } }

        public UC_AO()
        {
            InitializeComponent();
            // Applies the layout once before any Resize event, so the children are placed for the
            // designer size. The handler ignores its arguments, so passing nulls is fine.
            UC_AO_Resize(null, null);
        }

        public void ConnectTo(PD3Control pd3Control)
        {
            baseControl = pd3Control;
        }

        public void Update()
        {
            if (baseControl == null) return;
            // Valid numbers run from 1 to AnalogOutput.Count; 0, negatives and larger numbers
            // leave the label unchanged.
            if (AoNr < 1 || AoNr > baseControl.AnalogOutput.Count) return;
            // Voltage kinds show three decimals with V, e.g. 2.5 as "2.500 V". Current kinds show
            // one decimal with mA, e.g. 12.34 as "12.3 mA". Any other kind shows the plain value.
            // The decimal separator follows the current culture.
            switch (baseControl.AnalogOutput[AoNr].SignalType)
            {
                case ET_AnalogType.Voltage:
                case ET_AnalogType.Voltage_p:
                    lbl_AnalogValue.Text = baseControl.AnalogOutput[AoNr].Value.ToString("0.000") + " V";
                    break;
                case ET_AnalogType.Current:
                case ET_AnalogType.Current_0:
                    lbl_AnalogValue.Text = baseControl.AnalogOutput[AoNr].Value.ToString("0.0") + " mA";
                    break;
                default:
                    lbl_AnalogValue.Text = string.Format("{0}", baseControl.AnalogOutput[AoNr].Value);
                    break;
            }
        }

        private void Cmd_SetAnalog_Click(object sender, EventArgs e)
        {
            if (baseControl == null) return;
            // The label below is refreshed from the output's value before the new value is
            // assigned, so this click does not display what was entered; that shows on a later
            // Update.
            double dVal = Txt_SetAnalogValue.DoubleValue();

            switch (baseControl.AnalogOutput[AoNr].SignalType)
            {
                case ET_AnalogType.Voltage:
                case ET_AnalogType.Voltage_p:
                    lbl_AnalogValue.Text = baseControl.AnalogOutput[AoNr].Value.ToString("0.000") + " V";
                    break;
                case ET_AnalogType.Current:
                case ET_AnalogType.Current_0:
                    lbl_AnalogValue.Text = baseControl.AnalogOutput[AoNr].Value.ToString("0.0") + " mA";
                    break;
                default:
                    lbl_AnalogValue.Text = string.Format("{0}", baseControl.AnalogOutput[AoNr].Value);
                    break;
            }

            // The value goes to the output as entered; the output rounds it to whole counts of its
            // word. A value the word cannot hold (below 0 or above 65535 counts) is not written.
            try { baseControl.AnalogOutput[AoNr].Value = dVal; }
            catch (OverflowException) { }
        }

        private void UC_AO_Resize(object sender, EventArgs e)
        {
            // Every child takes the control's full height, so each Top below works out to 0.
            Txt_SetAnalogValue.Height = this.Height;
            Cmd_SetAnalog.Height=Txt_SetAnalogValue.Height;
            lbl_AnalogValue.Height=Txt_SetAnalogValue.Height;
            lbl_AnalogName.Height=Txt_SetAnalogValue.Height;

            // Layout runs right to left from the button. At the designer width of 451: button at
            // 451-64=387, edit box at 387-97-10=280, value label at 280-76-20=184.
            Cmd_SetAnalog.Left=this.Width - Cmd_SetAnalog.Width;
            Cmd_SetAnalog.Top=(this.Height - Cmd_SetAnalog.Height)/2;

            Txt_SetAnalogValue.Left=Cmd_SetAnalog.Left-  Txt_SetAnalogValue.Width-10   ;
            Txt_SetAnalogValue.Top=(this.Height - Txt_SetAnalogValue.Height)/2;

            lbl_AnalogValue.Left=Txt_SetAnalogValue.Left- lbl_AnalogValue.Width - 20   ;
            lbl_AnalogValue.Top=(this.Height - lbl_AnalogValue.Height)/2;

            lbl_AnalogName.Left = 0;
            lbl_AnalogName.Top = (this.Height - lbl_AnalogName.Height) / 2;
            lbl_AnalogName.Width = this.Width - lbl_AnalogValue.Width;
        }
    }
}
