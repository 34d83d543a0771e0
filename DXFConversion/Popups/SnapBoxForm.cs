/*
 * Fixed-size dialog titled "Snap to" that hosts one DrawWindowSnapBox and connects it to the
 * DrawWindow given to the constructor.
 */
using DXFConversion.UserControls;
using System.Drawing;
using System.Windows.Forms;

namespace DXFConversion.Popups
{
    public class SnapBoxForm : Form
    {
        private DrawWindowSnapBox drawWindowSnapBox;
        private System.ComponentModel.IContainer components = null;

        public SnapBoxForm(DrawWindow drawWindow)
        {
            InitializeComponent();
            // InitializeComponent sets the control's DrawWindow to null, so this assignment has to
            // come after it.
            drawWindowSnapBox.DrawWindow = drawWindow;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.drawWindowSnapBox = new DXFConversion.UserControls.DrawWindowSnapBox();
            this.SuspendLayout();
            // 
            // drawWindowSnapBox
            // 
            this.drawWindowSnapBox.DrawWindow = null;
            this.drawWindowSnapBox.Location = new System.Drawing.Point(0, 0);
            this.drawWindowSnapBox.Name = "drawWindowSnapBox";
            this.drawWindowSnapBox.Size = new System.Drawing.Size(135, 100);
            this.drawWindowSnapBox.TabIndex = 0;
            // 
            // SnapBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(133, 100);
            this.Controls.Add(this.drawWindowSnapBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SnapBoxForm";
            this.Text = "Snap to";
            this.ResumeLayout(false);

        }
    }
}
