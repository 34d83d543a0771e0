using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using PD3Control;
using ControllerComm;

namespace PD3Control.UserControls.WinForms
{
	public class UC_Manual : UserControl
	{
		PD3Control baseControl = null;
        int _mvarAxisNr = 0;
        bool resizeBusy = false;
        int lastWidth, lastHeight;
        public delegateOnMotorError OnError;
        private System.ComponentModel.IContainer components = null;

        public UC_Manual()
		{
			InitializeComponent();
            lastWidth=this.Width;
            lastHeight=this.Height;

        }

        public string AxisName
        {
            get { return Lbl_Name.Text; }
            set { Lbl_Name.Text = value; }
        }

        public int AxisNr
        {
            get { return _mvarAxisNr; }
            set
            {
                if(_mvarAxisNr!=value)
                {
                    MotorData a = GetMotor(value);
                    if (a != null)
                    {
                        MotorData b = GetMotor();
                        if (b != null)
                            b.OnMotorError -= new delegateOnMotorError(OnMotorError);
                        a.OnMotorError += new delegateOnMotorError(OnMotorError);
                    }

                }
                _mvarAxisNr = value;
            }
        }

        public float Velocity
        {
            get { return ToSingle(Txt_Vel.Text); }
            set { Txt_Vel.Text = value.ToString("0.00"); }

        }
        public float Acceleration
        {
            get { return ToSingle(Txt_Acc.Text); }
            set { Txt_Acc.Text = value.ToString("0.00"); }

        }
        public float Deceleration
        {
            get { return ToSingle(Txt_Dec.Text); }
            set { Txt_Dec.Text = value.ToString("0.00"); }

        }


        public void ConnectTo(PD3Control pd3Control)
        {
            MotorData a = GetMotor();
            if (a != null)
                a.OnMotorError -= new delegateOnMotorError(OnMotorError);

            baseControl = pd3Control;

            MotorData b = GetMotor();
            if (b != null)
                b.OnMotorError += new delegateOnMotorError(OnMotorError);
        }

        public new void Update()
        {
            MotorData m = GetMotor();
            if (m == null) return;
            Lbl_pos.Text = m.ActualPosition.ToString("0.000");

            Cmd_Enable.Text = m.Enabled ? "Disable" : "Enable";
            Lbl_Status.Text = m.DComState.ToString();
            Lbl_Homed.Text = m.Homed ? "Yes" : "No";
            if (m.Init == null) return;
            if (!Txt_Vel.Focused)
                if (Velocity < 0.01)
                    Velocity = (float)m.Init.ManualVelocity;

            if (!Txt_Acc.Focused)
                if (Acceleration < 0.01)
                    Acceleration = (float)m.Init.ManualAcceleration;

            if (!Txt_Dec.Focused)
                if (Deceleration < 0.01)
                    Deceleration = (float)m.Init.ManualDeceleration;

            lbl_errorActive.Text = m.Error ? "Yes" : "No";
            lbl_errorActive.ForeColor = m.Error ? Color.Red : Color.Black;

        }

        private void OnMotorError(string Name, string errorTxt)
        {
            OnError?.Invoke(Name, errorTxt);
        }

        private MotorData GetMotor()
        {
            return GetMotor(_mvarAxisNr);
        }

        private MotorData GetMotor(int axisnr)
        {
            if (baseControl == null) return null;
            if (axisnr < 1) return null;
            if (axisnr > baseControl.Motor.Count) return null;
            return baseControl.Motor[axisnr];
        }

		void CmdEnableClick(object sender, EventArgs e)
		{
            OnError?.Invoke(this.Name, "");
            MotorData m = GetMotor();
            if (m == null) return;
            if (Cmd_Enable.Text.Equals("Enable"))
                m.Enable();
            else
                m.Disable();
		}

		void CmdNegMouseDown(object sender, MouseEventArgs e)
		{
            OnError?.Invoke(this.Name, "");
            MotorData m = GetMotor();
            if (m == null) return;
            if (m.Init == null) return;
            if (Velocity < 0.01)
                Velocity = (float)m.Init.ManualVelocity;
            if (Acceleration < 0.01)
                Acceleration = (float)m.Init.ManualAcceleration;
            if (Deceleration < 0.01)
                Deceleration = (float)m.Init.ManualDeceleration;
            if (!m.Infinite&&m.Homed)
            {
                m.MoveAbsolute(m.MinimumPosition, Velocity, Acceleration, Deceleration);
            }
            else
                m.MoveVelocity(-Velocity, Acceleration, Deceleration);
		}

		void CmdNegMouseUp(object sender, MouseEventArgs e)
		{
             MotorData m = GetMotor();
            if (m == null) return;
            m.Stop();

		}

		void CmdPosMouseDown(object sender, MouseEventArgs e)
		{
            OnError?.Invoke(this.Name, "");
            MotorData m = GetMotor();
            if (m == null) return;
            if (m.Init == null) return;
            if (Velocity < 0.01)
                Velocity = (float)m.Init.ManualVelocity;
            if (Acceleration < 0.01)
                Acceleration = (float)m.Init.ManualAcceleration;
            if (Deceleration < 0.01)
                Deceleration = (float)m.Init.ManualDeceleration;
            if (!m.Infinite&&m.Homed)
            {
                m.MoveAbsolute(m.MaximumPosition, Velocity, Acceleration, Deceleration);
            }
            else
                m.MoveVelocity(Velocity, Acceleration, Deceleration);

		}

		void CmdPosMouseUp(object sender, MouseEventArgs e)
		{
            MotorData m = GetMotor();
            if (m == null) return;
            m.Stop();
		}

		void CmdResetClick(object sender, EventArgs e)
		{
            OnError?.Invoke(this.Name, "");
            MotorData m = GetMotor();
            if (m == null) return;
            m.Reset();


			
		}
		void CmdHomeClick(object sender, EventArgs e)
		{
            OnError?.Invoke(this.Name, "");
            MotorData m = GetMotor();
            if (m == null) return;
            m.Home();
			
		}
		
		void Cmd_MoveAbs_Click(object sender, EventArgs e)
		{
            OnError?.Invoke(this.Name, "");
            MotorData m = GetMotor();
            if (m == null) return;
            if (m.Init == null) return;
            if (Velocity < 0.01)
                Velocity = (float)m.Init.ManualVelocity;
            if (Acceleration < 0.01)
                Acceleration = (float)m.Init.ManualAcceleration;
            if (Deceleration < 0.01)
                Deceleration = (float)m.Init.ManualDeceleration;

            float p;
            if (!float.TryParse(Txt_Pos.Text, out p)) return;

            m.MoveAbsolute(p, Velocity, Acceleration, Deceleration);
			
		}
		
		void Cmd_MoveRel_Click(object sender, EventArgs e)
		{
            OnError?.Invoke(this.Name, "");
            MotorData m = GetMotor();
            if (m == null) return;
            if (m.Init == null) return;
            if (Velocity < 0.01)
                Velocity = (float)m.Init.ManualVelocity;
            if (Acceleration < 0.01)
                Acceleration = (float)m.Init.ManualAcceleration;
            if (Deceleration < 0.01)
                Deceleration = (float)m.Init.ManualDeceleration;

            float p;
            if (!float.TryParse(Txt_Pos.Text, out p)) return;

            m.MoveRelative(p, Velocity, Acceleration, Deceleration);
			
		}

        float ToSingle(string text)
        {
            float a;
            try
            {
                a = Convert.ToSingle(text);
            }
            catch (Exception )
            {
                a = 0;
            }
            return a;

        }

        private void UC_Manual_SizeChanged(object sender, EventArgs e)
        {

        }

        private void UC_Manual_Resize(object sender, EventArgs e)
        {
            if (resizeBusy)
                return;
            resizeBusy = true;
            if ((lastWidth > 0) && (lastHeight > 0))
            {
                if ((Math.Abs(lastWidth - this.Width) > 1) || (Math.Abs(lastHeight - this.Height) > 1))
                {
                    double factorX = ((double)this.Width / (double)lastWidth);
                    double factorY = ((double)this.Height / (double)lastHeight);
                    double factorMin = Math.Min(factorX, factorY);

                    lastWidth = this.Width;
                    lastHeight = this.Height;

                    foreach (Control a in this.Controls)
                    {
                        a.Left = (int)((double)a.Left * factorX);
                        a.Top = (int)((double)a.Top * factorY);
                        a.Width = (int)((double)a.Width * factorX);
                        a.Height = (int)((double)a.Height * factorY);
                        a.Font = new Font(a.Font.FontFamily, (float)((double)a.Font.Size * factorMin), a.Font.Style);

                    }
                    this.Invalidate();

                }
            }
            resizeBusy = false;
        }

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
		void InitializeComponent()
		{
            this.Label11 = new System.Windows.Forms.Label();
            this.Label13 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.Cmd_Reset = new System.Windows.Forms.Button();
            this.Cmd_Pos = new System.Windows.Forms.Button();
            this.Cmd_Neg = new System.Windows.Forms.Button();
            this.Cmd_Home = new System.Windows.Forms.Button();
            this.Cmd_Enable = new System.Windows.Forms.Button();
            this.Lbl_Name = new System.Windows.Forms.Label();
            this.Lbl_Homed = new System.Windows.Forms.Label();
            this.Lbl_Status = new System.Windows.Forms.Label();
            this.Lbl_pos = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Cmd_MoveAbs = new System.Windows.Forms.Button();
            this.Cmd_MoveRel = new System.Windows.Forms.Button();
            this.Txt_Pos = new Keyboard.TouchEditBox();
            this.Txt_Acc = new Keyboard.TouchEditBox();
            this.Txt_Vel = new Keyboard.TouchEditBox();
            this.Txt_Dec = new Keyboard.TouchEditBox();
            this.lbl_errorActive = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.Label11.Location = new System.Drawing.Point(1, 358);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(36, 13);
            this.Label11.TabIndex = 68;
            this.Label11.Text = "Dec =";
            // 
            // Label13
            // 
            this.Label13.AutoSize = true;
            this.Label13.Location = new System.Drawing.Point(2, 333);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(35, 13);
            this.Label13.TabIndex = 66;
            this.Label13.Text = "Acc =";
            // 
            // Label12
            // 
            this.Label12.AutoSize = true;
            this.Label12.Location = new System.Drawing.Point(2, 310);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(31, 13);
            this.Label12.TabIndex = 67;
            this.Label12.Text = "Vel =";
            // 
            // Cmd_Reset
            // 
            this.Cmd_Reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Reset.Location = new System.Drawing.Point(40, 267);
            this.Cmd_Reset.Name = "Cmd_Reset";
            this.Cmd_Reset.Size = new System.Drawing.Size(74, 27);
            this.Cmd_Reset.TabIndex = 62;
            this.Cmd_Reset.Text = "Reset Errors";
            this.Cmd_Reset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Cmd_Reset.UseVisualStyleBackColor = true;
            this.Cmd_Reset.Click += new System.EventHandler(this.CmdResetClick);
            // 
            // Cmd_Pos
            // 
            this.Cmd_Pos.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Pos.Location = new System.Drawing.Point(40, 201);
            this.Cmd_Pos.Name = "Cmd_Pos";
            this.Cmd_Pos.Size = new System.Drawing.Size(74, 27);
            this.Cmd_Pos.TabIndex = 61;
            this.Cmd_Pos.Text = "+";
            this.Cmd_Pos.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Cmd_Pos.UseVisualStyleBackColor = true;
            this.Cmd_Pos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CmdPosMouseDown);
            this.Cmd_Pos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CmdPosMouseUp);
            // 
            // Cmd_Neg
            // 
            this.Cmd_Neg.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Neg.Location = new System.Drawing.Point(40, 169);
            this.Cmd_Neg.Name = "Cmd_Neg";
            this.Cmd_Neg.Size = new System.Drawing.Size(74, 27);
            this.Cmd_Neg.TabIndex = 60;
            this.Cmd_Neg.Text = "-";
            this.Cmd_Neg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Cmd_Neg.UseVisualStyleBackColor = true;
            this.Cmd_Neg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CmdNegMouseDown);
            this.Cmd_Neg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CmdNegMouseUp);
            // 
            // Cmd_Home
            // 
            this.Cmd_Home.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Home.Location = new System.Drawing.Point(40, 234);
            this.Cmd_Home.Name = "Cmd_Home";
            this.Cmd_Home.Size = new System.Drawing.Size(74, 27);
            this.Cmd_Home.TabIndex = 59;
            this.Cmd_Home.Text = "Home";
            this.Cmd_Home.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Cmd_Home.UseVisualStyleBackColor = true;
            this.Cmd_Home.Click += new System.EventHandler(this.CmdHomeClick);
            // 
            // Cmd_Enable
            // 
            this.Cmd_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_Enable.Location = new System.Drawing.Point(40, 136);
            this.Cmd_Enable.Name = "Cmd_Enable";
            this.Cmd_Enable.Size = new System.Drawing.Size(74, 27);
            this.Cmd_Enable.TabIndex = 58;
            this.Cmd_Enable.Text = "Enable";
            this.Cmd_Enable.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Cmd_Enable.UseVisualStyleBackColor = true;
            this.Cmd_Enable.Click += new System.EventHandler(this.CmdEnableClick);
            // 
            // Lbl_Name
            // 
            this.Lbl_Name.Location = new System.Drawing.Point(39, 11);
            this.Lbl_Name.Name = "Lbl_Name";
            this.Lbl_Name.Size = new System.Drawing.Size(77, 22);
            this.Lbl_Name.TabIndex = 57;
            this.Lbl_Name.Text = "Name";
            this.Lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Lbl_Homed
            // 
            this.Lbl_Homed.Location = new System.Drawing.Point(53, 86);
            this.Lbl_Homed.Name = "Lbl_Homed";
            this.Lbl_Homed.Size = new System.Drawing.Size(49, 13);
            this.Lbl_Homed.TabIndex = 55;
            this.Lbl_Homed.Text = "0";
            this.Lbl_Homed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Lbl_Status
            // 
            this.Lbl_Status.Location = new System.Drawing.Point(70, 64);
            this.Lbl_Status.Name = "Lbl_Status";
            this.Lbl_Status.Size = new System.Drawing.Size(15, 13);
            this.Lbl_Status.TabIndex = 54;
            this.Lbl_Status.Text = "0";
            this.Lbl_Status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Lbl_pos
            // 
            this.Lbl_pos.BackColor = System.Drawing.Color.White;
            this.Lbl_pos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Lbl_pos.ForeColor = System.Drawing.Color.Black;
            this.Lbl_pos.Location = new System.Drawing.Point(41, 40);
            this.Lbl_pos.Name = "Lbl_pos";
            this.Lbl_pos.Size = new System.Drawing.Size(74, 19);
            this.Lbl_pos.TabIndex = 53;
            this.Lbl_pos.Text = "0";
            this.Lbl_pos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(6, 86);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(41, 13);
            this.Label5.TabIndex = 51;
            this.Label5.Text = "Homed";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(7, 40);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(28, 13);
            this.Label1.TabIndex = 49;
            this.Label1.Text = "Pos ";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(5, 64);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(37, 13);
            this.Label3.TabIndex = 50;
            this.Label3.Text = "Status";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 384);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 70;
            this.label2.Text = "New pos=";
            // 
            // Cmd_MoveAbs
            // 
            this.Cmd_MoveAbs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_MoveAbs.Location = new System.Drawing.Point(10, 403);
            this.Cmd_MoveAbs.Name = "Cmd_MoveAbs";
            this.Cmd_MoveAbs.Size = new System.Drawing.Size(105, 27);
            this.Cmd_MoveAbs.TabIndex = 71;
            this.Cmd_MoveAbs.Text = "Move absolute";
            this.Cmd_MoveAbs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Cmd_MoveAbs.UseVisualStyleBackColor = true;
            this.Cmd_MoveAbs.Click += new System.EventHandler(this.Cmd_MoveAbs_Click);
            // 
            // Cmd_MoveRel
            // 
            this.Cmd_MoveRel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Cmd_MoveRel.Location = new System.Drawing.Point(10, 433);
            this.Cmd_MoveRel.Name = "Cmd_MoveRel";
            this.Cmd_MoveRel.Size = new System.Drawing.Size(105, 27);
            this.Cmd_MoveRel.TabIndex = 72;
            this.Cmd_MoveRel.Text = "Move relative";
            this.Cmd_MoveRel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Cmd_MoveRel.UseVisualStyleBackColor = true;
            this.Cmd_MoveRel.Click += new System.EventHandler(this.Cmd_MoveRel_Click);
            // 
            // Txt_Pos
            // 
            this.Txt_Pos.Calculator = false;
            this.Txt_Pos.IsAzerty = false;
            this.Txt_Pos.KeyboardActivation = Keyboard.TouchEditBox.ET_KeyboardActivation.SingleClick;
            this.Txt_Pos.KeyboardType = Keyboard.enumKeyboardType.Numeric;
            this.Txt_Pos.Location = new System.Drawing.Point(54, 382);
            this.Txt_Pos.MaximumValue = "0";
            this.Txt_Pos.MinimumValue = "0";
            this.Txt_Pos.Name = "Txt_Pos";
            this.Txt_Pos.Size = new System.Drawing.Size(62, 20);
            this.Txt_Pos.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Txt_Pos.TabIndex = 69;
            // 
            // Txt_Acc
            // 
            this.Txt_Acc.Calculator = false;
            this.Txt_Acc.IsAzerty = false;
            this.Txt_Acc.KeyboardActivation = Keyboard.TouchEditBox.ET_KeyboardActivation.SingleClick;
            this.Txt_Acc.KeyboardType = Keyboard.enumKeyboardType.Numeric;
            this.Txt_Acc.Location = new System.Drawing.Point(42, 331);
            this.Txt_Acc.MaximumValue = "0";
            this.Txt_Acc.MinimumValue = "0";
            this.Txt_Acc.Name = "Txt_Acc";
            this.Txt_Acc.Size = new System.Drawing.Size(74, 20);
            this.Txt_Acc.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Txt_Acc.TabIndex = 64;
            // 
            // Txt_Vel
            // 
            this.Txt_Vel.Calculator = false;
            this.Txt_Vel.IsAzerty = false;
            this.Txt_Vel.KeyboardActivation = Keyboard.TouchEditBox.ET_KeyboardActivation.SingleClick;
            this.Txt_Vel.KeyboardType = Keyboard.enumKeyboardType.Numeric;
            this.Txt_Vel.Location = new System.Drawing.Point(42, 308);
            this.Txt_Vel.MaximumValue = "0";
            this.Txt_Vel.MinimumValue = "0";
            this.Txt_Vel.Name = "Txt_Vel";
            this.Txt_Vel.Size = new System.Drawing.Size(74, 20);
            this.Txt_Vel.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Txt_Vel.TabIndex = 63;
            // 
            // Txt_Dec
            // 
            this.Txt_Dec.Calculator = false;
            this.Txt_Dec.IsAzerty = false;
            this.Txt_Dec.KeyboardActivation = Keyboard.TouchEditBox.ET_KeyboardActivation.SingleClick;
            this.Txt_Dec.KeyboardType = Keyboard.enumKeyboardType.Numeric;
            this.Txt_Dec.Location = new System.Drawing.Point(42, 353);
            this.Txt_Dec.MaximumValue = "0";
            this.Txt_Dec.MinimumValue = "0";
            this.Txt_Dec.Name = "Txt_Dec";
            this.Txt_Dec.Size = new System.Drawing.Size(74, 20);
            this.Txt_Dec.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Txt_Dec.TabIndex = 65;
            // 
            // lbl_errorActive
            // 
            this.lbl_errorActive.Location = new System.Drawing.Point(53, 108);
            this.lbl_errorActive.Name = "lbl_errorActive";
            this.lbl_errorActive.Size = new System.Drawing.Size(49, 13);
            this.lbl_errorActive.TabIndex = 74;
            this.lbl_errorActive.Text = "0";
            this.lbl_errorActive.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(6, 108);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(29, 13);
            this.Label4.TabIndex = 73;
            this.Label4.Text = "Error";
            // 
            // UC_Manual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lbl_errorActive);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Cmd_MoveRel);
            this.Controls.Add(this.Cmd_MoveAbs);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Txt_Pos);
            this.Controls.Add(this.Txt_Acc);
            this.Controls.Add(this.Txt_Vel);
            this.Controls.Add(this.Label13);
            this.Controls.Add(this.Txt_Dec);
            this.Controls.Add(this.Label12);
            this.Controls.Add(this.Cmd_Reset);
            this.Controls.Add(this.Cmd_Pos);
            this.Controls.Add(this.Cmd_Neg);
            this.Controls.Add(this.Cmd_Home);
            this.Controls.Add(this.Cmd_Enable);
            this.Controls.Add(this.Lbl_Name);
            this.Controls.Add(this.Lbl_Homed);
            this.Controls.Add(this.Lbl_Status);
            this.Controls.Add(this.Lbl_pos);
            this.Controls.Add(this.Label5);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label11);
            this.Name = "UC_Manual";
            this.Size = new System.Drawing.Size(120, 460);
            this.Resize += new System.EventHandler(this.UC_Manual_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

		    }
		#endregion
        internal Label Label11;
        internal Label Label13;
        internal Keyboard.TouchEditBox Txt_Dec;
        internal Label Label12;
        internal Keyboard.TouchEditBox Txt_Acc;
        internal Keyboard.TouchEditBox Txt_Vel;
        internal Button Cmd_Reset;
        internal Button Cmd_Pos;
        internal Button Cmd_Neg;
        internal Button Cmd_Home;
        internal Button Cmd_Enable;
        internal Label Lbl_Name;
        internal Label Lbl_Homed;
        internal Label Lbl_Status;
        internal Label Lbl_pos;
        internal Label Label5;
        internal Label Label1;
        internal Label Label3;
        internal Label label2;
        internal Keyboard.TouchEditBox Txt_Pos;
        internal Button Cmd_MoveAbs;
        internal Button Cmd_MoveRel;
        internal Label lbl_errorActive;
        internal Label Label4;
    }
}
