namespace PD3Control.UserControls.WinForms
{
    partial class UC_IO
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
            this.Cmd1 = new System.Windows.Forms.Button();
            this.Lbl_Title = new System.Windows.Forms.Label();
            this.Cmd2 = new System.Windows.Forms.Button();
            this.Cmd3 = new System.Windows.Forms.Button();
            this.Cmd4 = new System.Windows.Forms.Button();
            this.Cmd5 = new System.Windows.Forms.Button();
            this.Cmd6 = new System.Windows.Forms.Button();
            this.Cmd7 = new System.Windows.Forms.Button();
            this.Cmd8 = new System.Windows.Forms.Button();
            this.Lbl_IOText1 = new System.Windows.Forms.Label();
            this.Lbl_IOText2 = new System.Windows.Forms.Label();
            this.Lbl_IOText3 = new System.Windows.Forms.Label();
            this.Lbl_IOText4 = new System.Windows.Forms.Label();
            this.Lbl_IOText5 = new System.Windows.Forms.Label();
            this.Lbl_IOText6 = new System.Windows.Forms.Label();
            this.Lbl_IOText7 = new System.Windows.Forms.Label();
            this.Lbl_IOText8 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Cmd1
            // 
            this.Cmd1.BackColor = System.Drawing.Color.Red;
            this.Cmd1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd1.FlatAppearance.BorderSize = 3;
            this.Cmd1.Location = new System.Drawing.Point(3, 17);
            this.Cmd1.Name = "Cmd1";
            this.Cmd1.Size = new System.Drawing.Size(20, 19);
            this.Cmd1.TabIndex = 0;
            this.Cmd1.UseVisualStyleBackColor = false;
            this.Cmd1.Click += new System.EventHandler(this.Cmd1Click);
            // 
            // Lbl_Title
            // 
            this.Lbl_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Lbl_Title.Location = new System.Drawing.Point(0, 0);
            this.Lbl_Title.Name = "Lbl_Title";
            this.Lbl_Title.Size = new System.Drawing.Size(65, 13);
            this.Lbl_Title.TabIndex = 1;
            this.Lbl_Title.Text = "IO";
            this.Lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Cmd2
            // 
            this.Cmd2.BackColor = System.Drawing.Color.Red;
            this.Cmd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd2.FlatAppearance.BorderSize = 3;
            this.Cmd2.Location = new System.Drawing.Point(3, 42);
            this.Cmd2.Name = "Cmd2";
            this.Cmd2.Size = new System.Drawing.Size(20, 19);
            this.Cmd2.TabIndex = 2;
            this.Cmd2.UseVisualStyleBackColor = false;
            this.Cmd2.Click += new System.EventHandler(this.Cmd2Click);
            // 
            // Cmd3
            // 
            this.Cmd3.BackColor = System.Drawing.Color.Red;
            this.Cmd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd3.FlatAppearance.BorderSize = 3;
            this.Cmd3.Location = new System.Drawing.Point(3, 67);
            this.Cmd3.Name = "Cmd3";
            this.Cmd3.Size = new System.Drawing.Size(20, 19);
            this.Cmd3.TabIndex = 3;
            this.Cmd3.UseVisualStyleBackColor = false;
            this.Cmd3.Click += new System.EventHandler(this.Cmd3Click);
            // 
            // Cmd4
            // 
            this.Cmd4.BackColor = System.Drawing.Color.Red;
            this.Cmd4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd4.FlatAppearance.BorderSize = 3;
            this.Cmd4.Location = new System.Drawing.Point(3, 92);
            this.Cmd4.Name = "Cmd4";
            this.Cmd4.Size = new System.Drawing.Size(20, 19);
            this.Cmd4.TabIndex = 4;
            this.Cmd4.UseVisualStyleBackColor = false;
            this.Cmd4.Click += new System.EventHandler(this.Cmd4Click);
            // 
            // Cmd5
            // 
            this.Cmd5.BackColor = System.Drawing.Color.Red;
            this.Cmd5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd5.FlatAppearance.BorderSize = 3;
            this.Cmd5.Location = new System.Drawing.Point(3, 117);
            this.Cmd5.Name = "Cmd5";
            this.Cmd5.Size = new System.Drawing.Size(20, 19);
            this.Cmd5.TabIndex = 5;
            this.Cmd5.UseVisualStyleBackColor = false;
            this.Cmd5.Click += new System.EventHandler(this.Cmd5Click);
            // 
            // Cmd6
            // 
            this.Cmd6.BackColor = System.Drawing.Color.Red;
            this.Cmd6.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd6.FlatAppearance.BorderSize = 3;
            this.Cmd6.Location = new System.Drawing.Point(3, 142);
            this.Cmd6.Name = "Cmd6";
            this.Cmd6.Size = new System.Drawing.Size(20, 19);
            this.Cmd6.TabIndex = 6;
            this.Cmd6.UseVisualStyleBackColor = false;
            this.Cmd6.Click += new System.EventHandler(this.Cmd6Click);
            // 
            // Cmd7
            // 
            this.Cmd7.BackColor = System.Drawing.Color.Red;
            this.Cmd7.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd7.FlatAppearance.BorderSize = 3;
            this.Cmd7.Location = new System.Drawing.Point(3, 167);
            this.Cmd7.Name = "Cmd7";
            this.Cmd7.Size = new System.Drawing.Size(20, 19);
            this.Cmd7.TabIndex = 7;
            this.Cmd7.UseVisualStyleBackColor = false;
            this.Cmd7.Click += new System.EventHandler(this.Cmd7Click);
            // 
            // Cmd8
            // 
            this.Cmd8.BackColor = System.Drawing.Color.Red;
            this.Cmd8.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmd8.FlatAppearance.BorderSize = 3;
            this.Cmd8.Location = new System.Drawing.Point(3, 192);
            this.Cmd8.Name = "Cmd8";
            this.Cmd8.Size = new System.Drawing.Size(20, 19);
            this.Cmd8.TabIndex = 8;
            this.Cmd8.UseVisualStyleBackColor = false;
            this.Cmd8.Click += new System.EventHandler(this.Cmd8Click);
            // 
            // Lbl_IOText1
            // 
            this.Lbl_IOText1.AutoSize = true;
            this.Lbl_IOText1.Location = new System.Drawing.Point(30, 20);
            this.Lbl_IOText1.Name = "Lbl_IOText1";
            this.Lbl_IOText1.Size = new System.Drawing.Size(37, 13);
            this.Lbl_IOText1.TabIndex = 9;
            this.Lbl_IOText1.Text = "Input1";
            // 
            // Lbl_IOText2
            // 
            this.Lbl_IOText2.AutoSize = true;
            this.Lbl_IOText2.Location = new System.Drawing.Point(30, 45);
            this.Lbl_IOText2.Name = "Lbl_IOText2";
            this.Lbl_IOText2.Size = new System.Drawing.Size(37, 13);
            this.Lbl_IOText2.TabIndex = 10;
            this.Lbl_IOText2.Text = "Input2";
            // 
            // Lbl_IOText3
            // 
            this.Lbl_IOText3.AutoSize = true;
            this.Lbl_IOText3.Location = new System.Drawing.Point(30, 70);
            this.Lbl_IOText3.Name = "Lbl_IOText3";
            this.Lbl_IOText3.Size = new System.Drawing.Size(37, 13);
            this.Lbl_IOText3.TabIndex = 11;
            this.Lbl_IOText3.Text = "Input3";
            // 
            // Lbl_IOText4
            // 
            this.Lbl_IOText4.AutoSize = true;
            this.Lbl_IOText4.Location = new System.Drawing.Point(30, 95);
            this.Lbl_IOText4.Name = "Lbl_IOText4";
            this.Lbl_IOText4.Size = new System.Drawing.Size(37, 13);
            this.Lbl_IOText4.TabIndex = 12;
            this.Lbl_IOText4.Text = "Input4";
            // 
            // Lbl_IOText5
            // 
            this.Lbl_IOText5.AutoSize = true;
            this.Lbl_IOText5.Location = new System.Drawing.Point(30, 120);
            this.Lbl_IOText5.Name = "Lbl_IOText5";
            this.Lbl_IOText5.Size = new System.Drawing.Size(37, 13);
            this.Lbl_IOText5.TabIndex = 13;
            this.Lbl_IOText5.Text = "Input5";
            // 
            // Lbl_IOText6
            // 
            this.Lbl_IOText6.AutoSize = true;
            this.Lbl_IOText6.Location = new System.Drawing.Point(30, 145);
            this.Lbl_IOText6.Name = "Lbl_IOText6";
            this.Lbl_IOText6.Size = new System.Drawing.Size(37, 13);
            this.Lbl_IOText6.TabIndex = 14;
            this.Lbl_IOText6.Text = "Input6";
            // 
            // Lbl_IOText7
            // 
            this.Lbl_IOText7.AutoSize = true;
            this.Lbl_IOText7.Location = new System.Drawing.Point(30, 170);
            this.Lbl_IOText7.Name = "Lbl_IOText7";
            this.Lbl_IOText7.Size = new System.Drawing.Size(37, 13);
            this.Lbl_IOText7.TabIndex = 15;
            this.Lbl_IOText7.Text = "Input7";
            // 
            // Lbl_IOText8
            // 
            this.Lbl_IOText8.AutoSize = true;
            this.Lbl_IOText8.Location = new System.Drawing.Point(30, 195);
            this.Lbl_IOText8.Name = "Lbl_IOText8";
            this.Lbl_IOText8.Size = new System.Drawing.Size(37, 13);
            this.Lbl_IOText8.TabIndex = 16;
            this.Lbl_IOText8.Text = "Input8";
            // 
            // UC_IO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Lbl_IOText8);
            this.Controls.Add(this.Lbl_IOText7);
            this.Controls.Add(this.Lbl_IOText6);
            this.Controls.Add(this.Lbl_IOText5);
            this.Controls.Add(this.Lbl_IOText4);
            this.Controls.Add(this.Lbl_IOText3);
            this.Controls.Add(this.Lbl_IOText2);
            this.Controls.Add(this.Lbl_IOText1);
            this.Controls.Add(this.Cmd8);
            this.Controls.Add(this.Cmd7);
            this.Controls.Add(this.Cmd6);
            this.Controls.Add(this.Cmd5);
            this.Controls.Add(this.Cmd4);
            this.Controls.Add(this.Cmd3);
            this.Controls.Add(this.Cmd2);
            this.Controls.Add(this.Lbl_Title);
            this.Controls.Add(this.Cmd1);
            this.Name = "UC_IO";
            this.Size = new System.Drawing.Size(135, 215);
            this.Load += new System.EventHandler(this.UC_IO_Load);
            this.Resize += new System.EventHandler(this.UC_IO_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button Cmd1;
        private System.Windows.Forms.Label Lbl_Title;
        private System.Windows.Forms.Button Cmd2;
        private System.Windows.Forms.Button Cmd3;
        private System.Windows.Forms.Button Cmd4;
        private System.Windows.Forms.Button Cmd5;
        private System.Windows.Forms.Button Cmd6;
        private System.Windows.Forms.Button Cmd7;
        private System.Windows.Forms.Button Cmd8;
        private System.Windows.Forms.Label Lbl_IOText1;
        private System.Windows.Forms.Label Lbl_IOText2;
        private System.Windows.Forms.Label Lbl_IOText3;
        private System.Windows.Forms.Label Lbl_IOText4;
        private System.Windows.Forms.Label Lbl_IOText5;
        private System.Windows.Forms.Label Lbl_IOText6;
        private System.Windows.Forms.Label Lbl_IOText7;
        private System.Windows.Forms.Label Lbl_IOText8;
    }
}
