namespace Keyboard
{
    partial class Frm_Numeric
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Numeric));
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
            this.Cmd_Button_Token = new System.Windows.Forms.Button();
            this.Cmd_Button_Point = new System.Windows.Forms.Button();
            this.Cmd_Button_Backspace = new System.Windows.Forms.Button();
            this.Cmd_Button_Clear = new System.Windows.Forms.Button();
            this.Cmd_Button_Accept = new System.Windows.Forms.Button();
            this.Cmd_Button_Cancel = new System.Windows.Forms.Button();
            this.Txt_Value = new System.Windows.Forms.TextBox();
            this.timer_Update = new System.Windows.Forms.Timer(this.components);
            this.Cmd_Multiply = new System.Windows.Forms.Button();
            this.Cmd_Divide = new System.Windows.Forms.Button();
            this.Cmd_Plus = new System.Windows.Forms.Button();
            this.Cmd_Min = new System.Windows.Forms.Button();
            this.Cmd_Equals = new System.Windows.Forms.Button();
            this.Cmd_Mem_Get = new System.Windows.Forms.Button();
            this.Cmd_Mem_Min = new System.Windows.Forms.Button();
            this.Cmd_Mem_Plus = new System.Windows.Forms.Button();
            this.Cmd_Mem_Clear = new System.Windows.Forms.Button();
            this.lbl_Memory = new System.Windows.Forms.Label();
            this.Cmd_SquareRoot = new System.Windows.Forms.Button();
            this.Cmd_Pi = new System.Windows.Forms.Button();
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
            // Cmd_Button_Token
            // 
            this.Cmd_Button_Token.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Button_Token.Location = new System.Drawing.Point(8, 252);
            this.Cmd_Button_Token.Name = "Cmd_Button_Token";
            this.Cmd_Button_Token.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Button_Token.TabIndex = 11;
            this.Cmd_Button_Token.Text = "+/-";
            this.Cmd_Button_Token.UseVisualStyleBackColor = true;
            this.Cmd_Button_Token.Click += new System.EventHandler(this.Cmd_Button_Token_Click);
            // 
            // Cmd_Button_Point
            // 
            this.Cmd_Button_Point.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Button_Point.Location = new System.Drawing.Point(144, 252);
            this.Cmd_Button_Point.Name = "Cmd_Button_Point";
            this.Cmd_Button_Point.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Button_Point.TabIndex = 12;
            this.Cmd_Button_Point.Text = ".";
            this.Cmd_Button_Point.UseVisualStyleBackColor = true;
            this.Cmd_Button_Point.Click += new System.EventHandler(this.Cmd_Button_Point_Click);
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
            this.Cmd_Button_Cancel.TabIndex = 0;
            this.Cmd_Button_Cancel.UseVisualStyleBackColor = true;
            this.Cmd_Button_Cancel.Click += new System.EventHandler(this.Cmd_Button_Cancel_Click);
            // 
            // Txt_Value
            // 
            this.Txt_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Txt_Value.Location = new System.Drawing.Point(8, 8);
            this.Txt_Value.Name = "Txt_Value";
            this.Txt_Value.Size = new System.Drawing.Size(272, 29);
            this.Txt_Value.TabIndex = 0;
            this.Txt_Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Txt_Value.Enter += new System.EventHandler(this.Txt_Value_Enter);
            this.Txt_Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Value_KeyPress);
            // 
            // timer_Update
            // 
            this.timer_Update.Tick += new System.EventHandler(this.timer_Update_Tick);
            // 
            // Cmd_Multiply
            // 
            this.Cmd_Multiply.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Multiply.Location = new System.Drawing.Point(296, 184);
            this.Cmd_Multiply.Name = "Cmd_Multiply";
            this.Cmd_Multiply.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Multiply.TabIndex = 17;
            this.Cmd_Multiply.Text = "x";
            this.Cmd_Multiply.UseVisualStyleBackColor = true;
            this.Cmd_Multiply.Click += new System.EventHandler(this.Cmd_Multiply_Click);
            // 
            // Cmd_Divide
            // 
            this.Cmd_Divide.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Divide.Location = new System.Drawing.Point(364, 184);
            this.Cmd_Divide.Name = "Cmd_Divide";
            this.Cmd_Divide.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Divide.TabIndex = 18;
            this.Cmd_Divide.Text = ":";
            this.Cmd_Divide.UseVisualStyleBackColor = true;
            this.Cmd_Divide.Click += new System.EventHandler(this.Cmd_Divide_Click);
            // 
            // Cmd_Plus
            // 
            this.Cmd_Plus.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Plus.Location = new System.Drawing.Point(296, 116);
            this.Cmd_Plus.Name = "Cmd_Plus";
            this.Cmd_Plus.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Plus.TabIndex = 19;
            this.Cmd_Plus.Text = "+";
            this.Cmd_Plus.UseVisualStyleBackColor = true;
            this.Cmd_Plus.Click += new System.EventHandler(this.Cmd_Plus_Click);
            // 
            // Cmd_Min
            // 
            this.Cmd_Min.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Min.Location = new System.Drawing.Point(364, 116);
            this.Cmd_Min.Name = "Cmd_Min";
            this.Cmd_Min.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Min.TabIndex = 20;
            this.Cmd_Min.Text = "-";
            this.Cmd_Min.UseVisualStyleBackColor = true;
            this.Cmd_Min.Click += new System.EventHandler(this.Cmd_Min_Click);
            // 
            // Cmd_Equals
            // 
            this.Cmd_Equals.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Equals.Location = new System.Drawing.Point(364, 252);
            this.Cmd_Equals.Name = "Cmd_Equals";
            this.Cmd_Equals.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Equals.TabIndex = 21;
            this.Cmd_Equals.Text = "=";
            this.Cmd_Equals.UseVisualStyleBackColor = true;
            this.Cmd_Equals.Click += new System.EventHandler(this.Cmd_Equals_Click);
            // 
            // Cmd_Mem_Get
            // 
            this.Cmd_Mem_Get.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.Cmd_Mem_Get.Location = new System.Drawing.Point(436, 252);
            this.Cmd_Mem_Get.Name = "Cmd_Mem_Get";
            this.Cmd_Mem_Get.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Mem_Get.TabIndex = 25;
            this.Cmd_Mem_Get.Text = "M";
            this.Cmd_Mem_Get.UseVisualStyleBackColor = true;
            this.Cmd_Mem_Get.Click += new System.EventHandler(this.Cmd_Mem_Get_Click);
            // 
            // Cmd_Mem_Min
            // 
            this.Cmd_Mem_Min.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.Cmd_Mem_Min.Location = new System.Drawing.Point(436, 184);
            this.Cmd_Mem_Min.Name = "Cmd_Mem_Min";
            this.Cmd_Mem_Min.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Mem_Min.TabIndex = 24;
            this.Cmd_Mem_Min.Text = "M-";
            this.Cmd_Mem_Min.UseVisualStyleBackColor = true;
            this.Cmd_Mem_Min.Click += new System.EventHandler(this.Cmd_Mem_Min_Click);
            // 
            // Cmd_Mem_Plus
            // 
            this.Cmd_Mem_Plus.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.Cmd_Mem_Plus.Location = new System.Drawing.Point(436, 116);
            this.Cmd_Mem_Plus.Name = "Cmd_Mem_Plus";
            this.Cmd_Mem_Plus.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Mem_Plus.TabIndex = 23;
            this.Cmd_Mem_Plus.Text = "M+";
            this.Cmd_Mem_Plus.UseVisualStyleBackColor = true;
            this.Cmd_Mem_Plus.Click += new System.EventHandler(this.Cmd_Mem_Plus_Click);
            // 
            // Cmd_Mem_Clear
            // 
            this.Cmd_Mem_Clear.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Mem_Clear.Location = new System.Drawing.Point(436, 48);
            this.Cmd_Mem_Clear.Name = "Cmd_Mem_Clear";
            this.Cmd_Mem_Clear.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Mem_Clear.TabIndex = 22;
            this.Cmd_Mem_Clear.Text = "MC";
            this.Cmd_Mem_Clear.UseVisualStyleBackColor = true;
            this.Cmd_Mem_Clear.Click += new System.EventHandler(this.Cmd_Mem_Clear_Click);
            // 
            // lbl_Memory
            // 
            this.lbl_Memory.AutoSize = true;
            this.lbl_Memory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Memory.ForeColor = System.Drawing.Color.White;
            this.lbl_Memory.Location = new System.Drawing.Point(452, 17);
            this.lbl_Memory.Name = "lbl_Memory";
            this.lbl_Memory.Size = new System.Drawing.Size(44, 16);
            this.lbl_Memory.TabIndex = 26;
            this.lbl_Memory.Text = "M = 0";
            this.lbl_Memory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Cmd_SquareRoot
            // 
            this.Cmd_SquareRoot.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_SquareRoot.Location = new System.Drawing.Point(364, 48);
            this.Cmd_SquareRoot.Name = "Cmd_SquareRoot";
            this.Cmd_SquareRoot.Size = new System.Drawing.Size(60, 60);
            this.Cmd_SquareRoot.TabIndex = 27;
            this.Cmd_SquareRoot.Text = "root";
            this.Cmd_SquareRoot.UseVisualStyleBackColor = true;
            this.Cmd_SquareRoot.Click += new System.EventHandler(this.Cmd_SquareRoot_Click);
            // 
            // Cmd_Pi
            // 
            this.Cmd_Pi.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Pi.Location = new System.Drawing.Point(296, 48);
            this.Cmd_Pi.Name = "Cmd_Pi";
            this.Cmd_Pi.Size = new System.Drawing.Size(60, 60);
            this.Cmd_Pi.TabIndex = 28;
            this.Cmd_Pi.Text = "pi";
            this.Cmd_Pi.UseVisualStyleBackColor = true;
            this.Cmd_Pi.Click += new System.EventHandler(this.Cmd_Pi_Click);
            // 
            // Frm_Numeric
            // 
            this.AcceptButton = this.Cmd_Button_Accept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.CancelButton = this.Cmd_Button_Cancel;
            this.ClientSize = new System.Drawing.Size(504, 320);
            this.ControlBox = false;
            this.Controls.Add(this.Cmd_Pi);
            this.Controls.Add(this.Cmd_SquareRoot);
            this.Controls.Add(this.lbl_Memory);
            this.Controls.Add(this.Cmd_Mem_Get);
            this.Controls.Add(this.Cmd_Mem_Min);
            this.Controls.Add(this.Cmd_Mem_Plus);
            this.Controls.Add(this.Cmd_Mem_Clear);
            this.Controls.Add(this.Cmd_Equals);
            this.Controls.Add(this.Cmd_Min);
            this.Controls.Add(this.Cmd_Plus);
            this.Controls.Add(this.Cmd_Divide);
            this.Controls.Add(this.Cmd_Multiply);
            this.Controls.Add(this.Txt_Value);
            this.Controls.Add(this.Cmd_Button_Cancel);
            this.Controls.Add(this.Cmd_Button_Accept);
            this.Controls.Add(this.Cmd_Button_Clear);
            this.Controls.Add(this.Cmd_Button_Backspace);
            this.Controls.Add(this.Cmd_Button_Point);
            this.Controls.Add(this.Cmd_Button_Token);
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
            this.Name = "Frm_Numeric";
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
        private System.Windows.Forms.Button Cmd_Button_Token;
        private System.Windows.Forms.Button Cmd_Button_Point;
        private System.Windows.Forms.Button Cmd_Button_Backspace;
        private System.Windows.Forms.Button Cmd_Button_Clear;
        private System.Windows.Forms.Button Cmd_Button_Accept;
        private System.Windows.Forms.Button Cmd_Button_Cancel;
        private System.Windows.Forms.TextBox Txt_Value;
        private System.Windows.Forms.Timer timer_Update;
        private System.Windows.Forms.Button Cmd_Multiply;
        private System.Windows.Forms.Button Cmd_Divide;
        private System.Windows.Forms.Button Cmd_Plus;
        private System.Windows.Forms.Button Cmd_Min;
        private System.Windows.Forms.Button Cmd_Equals;
        private System.Windows.Forms.Button Cmd_Mem_Get;
        private System.Windows.Forms.Button Cmd_Mem_Min;
        private System.Windows.Forms.Button Cmd_Mem_Plus;
        private System.Windows.Forms.Button Cmd_Mem_Clear;
        private System.Windows.Forms.Label lbl_Memory;
        private System.Windows.Forms.Button Cmd_SquareRoot;
        private System.Windows.Forms.Button Cmd_Pi;
    }
}
