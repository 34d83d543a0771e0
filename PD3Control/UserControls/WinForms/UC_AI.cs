/*
 * Shows one analog input of a connected PD3Control as a name label on the left and a formatted
 * value label on the right. ConnectTo must be called and AiNr set before Update can fill in the
 * value; until then the value label keeps its designer text.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PD3Control.UserControls.WinForms
{
    public partial class UC_AI : UserControl
    {
        private PD3Control baseControl = null;
       

        public UC_AI()
        {
            InitializeComponent();
            // Runs the layout once so the labels fit the designer size before any Resize event
            // fires.
            UC_AI_Resize(null, null);
        }

        private void UC_AI_Resize(object sender, EventArgs e)
        {
            // The value label keeps its own width and is pinned to the right edge, and the name
            // label gets the rest; e.g. width 234 with a value width of 83 gives a name width of
            // 151.
            lbl_AnalogValue.Left = this.Width - lbl_AnalogValue.Width;
            lbl_AnalogValue.Top = 0;
            lbl_AnalogValue.Height = this.Height;

            lbl_AnalogName.Left = 0;
            lbl_AnalogName.Top = 0;
            lbl_AnalogName.Height = this.Height;
            lbl_AnalogName.Width = this.Width - lbl_AnalogValue.Width;
        }

        public int AiNr { get; set; }

        public string Title
        {
            get { return lbl_AnalogName.Text; }
            set { lbl_AnalogName.Text = value; }
        }


        public void ConnectTo(PD3Control pd3Control)
        {
            baseControl = pd3Control;
        }

        public new void Update()
        {
            if (baseControl == null) return;

            // AiNr is accepted only from 1 through AnalogInput.Count and is passed to the indexer
            // as is; any other number leaves the old text.
            if (AiNr < 1 || AiNr > baseControl.AnalogInput.Count) return;
            switch (baseControl.AnalogInput[AiNr].SignalType)
            {
                // Voltage types show three decimals with " V" and current types one decimal with "
                // mA"; any other type uses the default formatting of Value.
                case ET_AnalogType.Voltage:
                case ET_AnalogType.Voltage_p:
                    lbl_AnalogValue.Text = baseControl.AnalogInput[AiNr].Value.ToString("0.000") + " V";
                    break;
                case ET_AnalogType.Current:
                case ET_AnalogType.Current_0:
                    lbl_AnalogValue.Text = baseControl.AnalogInput[AiNr].Value.ToString("0.0") + " mA";
                    break;
                default:
                    lbl_AnalogValue.Text = string.Format("{0}", baseControl.AnalogInput[AiNr].Value);
                    break;
            }
        }

    }
}
