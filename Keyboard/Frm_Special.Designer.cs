namespace Keyboard
{
  partial class Frm_Special
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Special));
      this.Cmd_Button_1 = new System.Windows.Forms.Button();
      this.Cmd_Button_2 = new System.Windows.Forms.Button();
      this.Cmd_Button_3 = new System.Windows.Forms.Button();
      this.Cmd_Button_4 = new System.Windows.Forms.Button();
      this.Cmd_Button_5 = new System.Windows.Forms.Button();
      this.Cmd_Button_6 = new System.Windows.Forms.Button();
      this.Cmd_Button_7 = new System.Windows.Forms.Button();
      this.Cmd_Button_8 = new System.Windows.Forms.Button();
      this.Cmd_Button_9 = new System.Windows.Forms.Button();
      this.Cmd_Button_0 = new System.Windows.Forms.Button();
      this.Cmd_Button_Special = new System.Windows.Forms.Button();
      this.Cmd_Button_Backspace = new System.Windows.Forms.Button();
      this.Cmd_Button_Clear = new System.Windows.Forms.Button();
      this.Cmd_Button_Accept = new System.Windows.Forms.Button();
      this.Cmd_Button_Cancel = new System.Windows.Forms.Button();
      this.Txt_Value = new Keyboard.TouchEditBox();
      this.SuspendLayout();
      // 
      // Cmd_Button_1
      // 
      this.Cmd_Button_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_1.Location = new System.Drawing.Point(8, 48);
      this.Cmd_Button_1.Name = "Cmd_Button_1";
      this.Cmd_Button_1.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_1.TabIndex = 1;
      this.Cmd_Button_1.Text = "1";
      this.Cmd_Button_1.UseVisualStyleBackColor = true;
      this.Cmd_Button_1.Click += new System.EventHandler(this.Cmd_Button_1_Click);
      // 
      // Cmd_Button_2
      // 
      this.Cmd_Button_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_2.Location = new System.Drawing.Point(76, 48);
      this.Cmd_Button_2.Name = "Cmd_Button_2";
      this.Cmd_Button_2.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_2.TabIndex = 2;
      this.Cmd_Button_2.Text = "2";
      this.Cmd_Button_2.UseVisualStyleBackColor = true;
      this.Cmd_Button_2.Click += new System.EventHandler(this.Cmd_Button_2_Click);
      // 
      // Cmd_Button_3
      // 
      this.Cmd_Button_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_3.Location = new System.Drawing.Point(144, 48);
      this.Cmd_Button_3.Name = "Cmd_Button_3";
      this.Cmd_Button_3.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_3.TabIndex = 3;
      this.Cmd_Button_3.Text = "3";
      this.Cmd_Button_3.UseVisualStyleBackColor = true;
      this.Cmd_Button_3.Click += new System.EventHandler(this.Cmd_Button_3_Click);
      // 
      // Cmd_Button_4
      // 
      this.Cmd_Button_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_4.Location = new System.Drawing.Point(8, 116);
      this.Cmd_Button_4.Name = "Cmd_Button_4";
      this.Cmd_Button_4.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_4.TabIndex = 4;
      this.Cmd_Button_4.Text = "4";
      this.Cmd_Button_4.UseVisualStyleBackColor = true;
      this.Cmd_Button_4.Click += new System.EventHandler(this.Cmd_Button_4_Click);
      // 
      // Cmd_Button_5
      // 
      this.Cmd_Button_5.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_5.Location = new System.Drawing.Point(76, 116);
      this.Cmd_Button_5.Name = "Cmd_Button_5";
      this.Cmd_Button_5.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_5.TabIndex = 5;
      this.Cmd_Button_5.Text = "5";
      this.Cmd_Button_5.UseVisualStyleBackColor = true;
      this.Cmd_Button_5.Click += new System.EventHandler(this.Cmd_Button_5_Click);
      // 
      // Cmd_Button_6
      // 
      this.Cmd_Button_6.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_6.Location = new System.Drawing.Point(144, 116);
      this.Cmd_Button_6.Name = "Cmd_Button_6";
      this.Cmd_Button_6.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_6.TabIndex = 6;
      this.Cmd_Button_6.Text = "6";
      this.Cmd_Button_6.UseVisualStyleBackColor = true;
      this.Cmd_Button_6.Click += new System.EventHandler(this.Cmd_Button_6_Click);
      // 
      // Cmd_Button_7
      // 
      this.Cmd_Button_7.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_7.Location = new System.Drawing.Point(8, 184);
      this.Cmd_Button_7.Name = "Cmd_Button_7";
      this.Cmd_Button_7.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_7.TabIndex = 7;
      this.Cmd_Button_7.Text = "7";
      this.Cmd_Button_7.UseVisualStyleBackColor = true;
      this.Cmd_Button_7.Click += new System.EventHandler(this.Cmd_Button_7_Click);
      // 
      // Cmd_Button_8
      // 
      this.Cmd_Button_8.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_8.Location = new System.Drawing.Point(76, 184);
      this.Cmd_Button_8.Name = "Cmd_Button_8";
      this.Cmd_Button_8.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_8.TabIndex = 8;
      this.Cmd_Button_8.Text = "8";
      this.Cmd_Button_8.UseVisualStyleBackColor = true;
      this.Cmd_Button_8.Click += new System.EventHandler(this.Cmd_Button_8_Click);
      // 
      // Cmd_Button_9
      // 
      this.Cmd_Button_9.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_9.Location = new System.Drawing.Point(144, 184);
      this.Cmd_Button_9.Name = "Cmd_Button_9";
      this.Cmd_Button_9.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_9.TabIndex = 9;
      this.Cmd_Button_9.Text = "9";
      this.Cmd_Button_9.UseVisualStyleBackColor = true;
      this.Cmd_Button_9.Click += new System.EventHandler(this.Cmd_Button_9_Click);
      // 
      // Cmd_Button_0
      // 
      this.Cmd_Button_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_0.Location = new System.Drawing.Point(76, 252);
      this.Cmd_Button_0.Name = "Cmd_Button_0";
      this.Cmd_Button_0.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_0.TabIndex = 10;
      this.Cmd_Button_0.Text = "0";
      this.Cmd_Button_0.UseVisualStyleBackColor = true;
      this.Cmd_Button_0.Click += new System.EventHandler(this.Cmd_Button_0_Click);
      // 
      // Cmd_Button_Special
      // 
      this.Cmd_Button_Special.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_Special.Location = new System.Drawing.Point(144, 252);
      this.Cmd_Button_Special.Name = "Cmd_Button_Special";
      this.Cmd_Button_Special.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_Special.TabIndex = 12;
      this.Cmd_Button_Special.Text = ":";
      this.Cmd_Button_Special.UseVisualStyleBackColor = true;
      this.Cmd_Button_Special.Click += new System.EventHandler(this.Cmd_Button_Special_Click);
      // 
      // Cmd_Button_Backspace
      // 
      this.Cmd_Button_Backspace.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_Backspace.Image = ((System.Drawing.Image)(resources.GetObject("Cmd_Button_Backspace.Image")));
      this.Cmd_Button_Backspace.Location = new System.Drawing.Point(220, 48);
      this.Cmd_Button_Backspace.Name = "Cmd_Button_Backspace";
      this.Cmd_Button_Backspace.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_Backspace.TabIndex = 13;
      this.Cmd_Button_Backspace.UseVisualStyleBackColor = true;
      this.Cmd_Button_Backspace.Click += new System.EventHandler(this.Cmd_Button_Backspace_Click);
      // 
      // Cmd_Button_Clear
      // 
      this.Cmd_Button_Clear.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_Clear.Location = new System.Drawing.Point(220, 116);
      this.Cmd_Button_Clear.Name = "Cmd_Button_Clear";
      this.Cmd_Button_Clear.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_Clear.TabIndex = 14;
      this.Cmd_Button_Clear.Text = "CE";
      this.Cmd_Button_Clear.UseVisualStyleBackColor = true;
      this.Cmd_Button_Clear.Click += new System.EventHandler(this.Cmd_Button_Clear_Click);
      // 
      // Cmd_Button_Accept
      // 
      this.Cmd_Button_Accept.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_Accept.Image = ((System.Drawing.Image)(resources.GetObject("Cmd_Button_Accept.Image")));
      this.Cmd_Button_Accept.Location = new System.Drawing.Point(220, 184);
      this.Cmd_Button_Accept.Name = "Cmd_Button_Accept";
      this.Cmd_Button_Accept.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_Accept.TabIndex = 15;
      this.Cmd_Button_Accept.UseVisualStyleBackColor = true;
      this.Cmd_Button_Accept.Click += new System.EventHandler(this.Cmd_Button_Accept_Click);
      // 
      // Cmd_Button_Cancel
      // 
      this.Cmd_Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Cmd_Button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Cmd_Button_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("Cmd_Button_Cancel.Image")));
      this.Cmd_Button_Cancel.Location = new System.Drawing.Point(220, 252);
      this.Cmd_Button_Cancel.Name = "Cmd_Button_Cancel";
      this.Cmd_Button_Cancel.Size = new System.Drawing.Size(60, 60);
      this.Cmd_Button_Cancel.TabIndex = 16;
      this.Cmd_Button_Cancel.UseVisualStyleBackColor = true;
      this.Cmd_Button_Cancel.Click += new System.EventHandler(this.Cmd_Button_Cancel_Click);
      // 
      // Txt_Value
      // 
      this.Txt_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Txt_Value.IsAzerty = false;
      this.Txt_Value.KeyboardActivation = Keyboard.TouchEditBox.ET_KeyboardActivation.DoubleClick;
      this.Txt_Value.KeyboardType = Keyboard.enumKeyboardType.AlphaNumeric;
      this.Txt_Value.Location = new System.Drawing.Point(8, 8);
      this.Txt_Value.Name = "Txt_Value";
      this.Txt_Value.Size = new System.Drawing.Size(272, 29);
      this.Txt_Value.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Txt_Value.TabIndex = 0;
      this.Txt_Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.Txt_Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Value_KeyPress);
      // 
      // Frm_Special
      // 
      this.AcceptButton = this.Cmd_Button_Accept;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.DimGray;
      this.CancelButton = this.Cmd_Button_Cancel;
      this.ClientSize = new System.Drawing.Size(291, 320);
      this.ControlBox = false;
      this.Controls.Add(this.Txt_Value);
      this.Controls.Add(this.Cmd_Button_Cancel);
      this.Controls.Add(this.Cmd_Button_Accept);
      this.Controls.Add(this.Cmd_Button_Clear);
      this.Controls.Add(this.Cmd_Button_Backspace);
      this.Controls.Add(this.Cmd_Button_Special);
      this.Controls.Add(this.Cmd_Button_0);
      this.Controls.Add(this.Cmd_Button_9);
      this.Controls.Add(this.Cmd_Button_8);
      this.Controls.Add(this.Cmd_Button_7);
      this.Controls.Add(this.Cmd_Button_6);
      this.Controls.Add(this.Cmd_Button_5);
      this.Controls.Add(this.Cmd_Button_4);
      this.Controls.Add(this.Cmd_Button_3);
      this.Controls.Add(this.Cmd_Button_2);
      this.Controls.Add(this.Cmd_Button_1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Frm_Special";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = " ";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.Frm_Numeric_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button Cmd_Button_1;
    private System.Windows.Forms.Button Cmd_Button_2;
    private System.Windows.Forms.Button Cmd_Button_3;
    private System.Windows.Forms.Button Cmd_Button_4;
    private System.Windows.Forms.Button Cmd_Button_5;
    private System.Windows.Forms.Button Cmd_Button_6;
    private System.Windows.Forms.Button Cmd_Button_7;
    private System.Windows.Forms.Button Cmd_Button_8;
    private System.Windows.Forms.Button Cmd_Button_9;
    private System.Windows.Forms.Button Cmd_Button_0;
    private System.Windows.Forms.Button Cmd_Button_Special;
    private System.Windows.Forms.Button Cmd_Button_Backspace;
    private System.Windows.Forms.Button Cmd_Button_Clear;
    private System.Windows.Forms.Button Cmd_Button_Accept;
    private System.Windows.Forms.Button Cmd_Button_Cancel;
    private TouchEditBox Txt_Value;
  }
}
