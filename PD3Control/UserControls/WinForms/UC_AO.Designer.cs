namespace PD3Control.UserControls.WinForms
{
    partial class UC_AO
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
            this.Cmd_SetAnalog = new System.Windows.Forms.Button();
            this.Txt_SetAnalogValue = new Keyboard.TouchEditBox();
            this.lbl_AnalogValue = new System.Windows.Forms.Label();
            this.lbl_AnalogName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Cmd_SetAnalog
            // 
            this.Cmd_SetAnalog.ForeColor = System.Drawing.Color.Black;
            this.Cmd_SetAnalog.Location = new System.Drawing.Point(342, 2);
            this.Cmd_SetAnalog.Name = "Cmd_SetAnalog";
            this.Cmd_SetAnalog.Size = new System.Drawing.Size(64, 21);
            this.Cmd_SetAnalog.TabIndex = 65;
            this.Cmd_SetAnalog.Text = "set";
            this.Cmd_SetAnalog.UseVisualStyleBackColor = true;
            this.Cmd_SetAnalog.Click += new System.EventHandler(this.Cmd_SetAnalog_Click);
            // 
            // Txt_SetAnalogValue
            // 
            this.Txt_SetAnalogValue.Calculator = false;
            this.Txt_SetAnalogValue.IsAzerty = false;
            this.Txt_SetAnalogValue.KeyboardActivation = default(Keyboard.TouchEditBox.ET_KeyboardActivation);
            this.Txt_SetAnalogValue.KeyboardType = default(Keyboard.enumKeyboardType);
            this.Txt_SetAnalogValue.Location = new System.Drawing.Point(234, 3);
            this.Txt_SetAnalogValue.MaximumValue = "0";
            this.Txt_SetAnalogValue.MinimumValue = "0";
            this.Txt_SetAnalogValue.Name = "Txt_SetAnalogValue";
            this.Txt_SetAnalogValue.Size = new System.Drawing.Size(97, 20);
            this.Txt_SetAnalogValue.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Txt_SetAnalogValue.TabIndex = 64;
            // 
            // lbl_AnalogValue
            // 
            this.lbl_AnalogValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AnalogValue.Location = new System.Drawing.Point(101, 6);
            this.lbl_AnalogValue.Name = "lbl_AnalogValue";
            this.lbl_AnalogValue.Size = new System.Drawing.Size(76, 13);
            this.lbl_AnalogValue.TabIndex = 63;
            this.lbl_AnalogValue.Text = "0.000 V";
            this.lbl_AnalogValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_AnalogName
            // 
            this.lbl_AnalogName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AnalogName.Location = new System.Drawing.Point(7, 6);
            this.lbl_AnalogName.Name = "lbl_AnalogName";
            this.lbl_AnalogName.Size = new System.Drawing.Size(88, 13);
            this.lbl_AnalogName.TabIndex = 62;
            this.lbl_AnalogName.Text = "Analog output 3 :";
            this.lbl_AnalogName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UC_AO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Cmd_SetAnalog);
            this.Controls.Add(this.Txt_SetAnalogValue);
            this.Controls.Add(this.lbl_AnalogValue);
            this.Controls.Add(this.lbl_AnalogName);
            this.Name = "UC_AO";
            this.Size = new System.Drawing.Size(451, 29);
            this.Resize += new System.EventHandler(this.UC_AO_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button Cmd_SetAnalog;
        private Keyboard.TouchEditBox Txt_SetAnalogValue;
        private System.Windows.Forms.Label lbl_AnalogValue;
        private System.Windows.Forms.Label lbl_AnalogName;
    }
}
