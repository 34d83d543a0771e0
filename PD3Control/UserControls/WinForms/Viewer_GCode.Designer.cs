namespace PD3Control.UserControls.WinForms
{
    partial class Viewer_GCode
    {
        private System.ComponentModel.IContainer components = null;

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
            this.GCodeList = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // GCodeList
            // 
            this.GCodeList.FormattingEnabled = true;
            this.GCodeList.Location = new System.Drawing.Point(14, 3);
            this.GCodeList.Name = "GCodeList";
            this.GCodeList.Size = new System.Drawing.Size(200, 225);
            this.GCodeList.TabIndex = 0;
            this.GCodeList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GCodeList_MouseClick);
            // 
            // Viewer_GCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GCodeList);
            this.Name = "Viewer_GCode";
            this.Size = new System.Drawing.Size(443, 492);
            this.Resize += new System.EventHandler(this.Viewer_GCode_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox GCodeList;
    }
}
