namespace PD3Control.UserControls.WinForms
{
    partial class UC_AI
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
            this.lbl_AnalogValue = new System.Windows.Forms.Label();
            this.lbl_AnalogName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_AnalogValue
            // 
            this.lbl_AnalogValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AnalogValue.Location = new System.Drawing.Point(90, 0);
            this.lbl_AnalogValue.Name = "lbl_AnalogValue";
            this.lbl_AnalogValue.Size = new System.Drawing.Size(83, 13);
            this.lbl_AnalogValue.TabIndex = 25;
            this.lbl_AnalogValue.Text = "?";
            this.lbl_AnalogValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_AnalogName
            // 
            this.lbl_AnalogName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AnalogName.Location = new System.Drawing.Point(3, 0);
            this.lbl_AnalogName.Name = "lbl_AnalogName";
            this.lbl_AnalogName.Size = new System.Drawing.Size(81, 13);
            this.lbl_AnalogName.TabIndex = 24;
            this.lbl_AnalogName.Text = "Analog input 1 :";
            this.lbl_AnalogName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UC_AI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_AnalogValue);
            this.Controls.Add(this.lbl_AnalogName);
            this.Name = "UC_AI";
            this.Size = new System.Drawing.Size(234, 35);
            this.Resize += new System.EventHandler(this.UC_AI_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbl_AnalogValue;
        private System.Windows.Forms.Label lbl_AnalogName;
    }
}
