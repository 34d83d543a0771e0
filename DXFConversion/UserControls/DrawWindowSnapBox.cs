/*
 * Shows four clickable snap-mode images (end, middle, intersection, center) in a flow panel that
 * is stretched to fill the control. Each click records the chosen mode, copies it to the attached
 * DrawWindow's SnapTo when one is set, and then raises OnSnapRequest with the same mode.
 */
using System;
using System.Windows.Forms;
using static DXFConversion.UserControls.DrawWindow;

namespace DXFConversion.UserControls
{
    public partial class DrawWindowSnapBox : UserControl
    {
        public delegate void delegateOnSnapRequest(ET_SnapTo snapTo);

        public event delegateOnSnapRequest OnSnapRequest;

        /// <summary>
        /// May stay null, in which case clicks only raise OnSnapRequest.
        /// </summary>
        public DrawWindow DrawWindow { get; set; } = null;

        private ET_SnapTo lastSnapRequest = ET_SnapTo.Nothing;

        public DrawWindowSnapBox()
        {
            InitializeComponent();
            // Called once with null arguments so the panel fills the control before any Resize
            // event fires; the handler does not use its arguments.
            DrawWindowSnapBox_Resize(null, null);
        }

        private void DrawWindowSnapBox_Resize(object sender, EventArgs e)
        {
            LayoutPanel.Left = 0;
            LayoutPanel.Top = 0;
            LayoutPanel.Width = this.Width;
            LayoutPanel.Height = this.Height;
        }

        private void pict_EndOf_Click(object sender, EventArgs e)
        {
            lastSnapRequest = ET_SnapTo.EndOf;
            if (this.DrawWindow != null)
                this.DrawWindow.SnapTo = lastSnapRequest;
            // Raised after DrawWindow is updated, so subscribers see the new SnapTo already
            // applied; skipped when there are no subscribers.
            OnSnapRequest?.Invoke(lastSnapRequest);
        }


        private void pict_Middle_Click(object sender, EventArgs e)
        {
            lastSnapRequest = ET_SnapTo.MiddleOf;
            if (this.DrawWindow != null)
                this.DrawWindow.SnapTo = lastSnapRequest;
            OnSnapRequest?.Invoke(lastSnapRequest);
        }

        private void pict_Intersection_Click(object sender, EventArgs e)
        {
            lastSnapRequest = ET_SnapTo.Intersection;
            if (this.DrawWindow != null)
                this.DrawWindow.SnapTo = lastSnapRequest;
            OnSnapRequest?.Invoke(lastSnapRequest);
        }



        private void pict_Center_Click(object sender, EventArgs e)
        {
            lastSnapRequest = ET_SnapTo.Center;
            if (this.DrawWindow != null)
                this.DrawWindow.SnapTo = lastSnapRequest;
            OnSnapRequest?.Invoke(lastSnapRequest);
        }
    }
}
