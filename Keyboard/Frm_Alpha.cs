/*
 * An on-screen touch keyboard form that edits one TouchEditBox by splicing button captions into
 * its text at the caret. Almost every key routes through Cmd_Button_Click, which rebuilds the text
 * from the part before the selection, the inserted piece and the part after it, then restores the
 * caret. Shift swaps captions between two sets through KleineLetters and GroteLetters, with
 * mvarKeyboardType choosing the letter arrangement each time they run. Accept and Cancel, also
 * reachable by Enter and Escape in the text box, report through KeyboardClosed, so that event
 * needs a subscriber before either is pressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonToolsLibrary;

namespace Keyboard
{
	public class Frm_Alpha : Form
	{

		/// <summary>
		/// The box being edited; every key works on its Text, SelectionStart and SelectionLength.
		/// </summary>
		private TouchEditBox Txt_Value;
		
     /// <summary>
     /// True while the shifted caption set is showing; only KleineLetters and GroteLetters change
     /// it.
     /// </summary>
     public bool shiftactive;
     /// <summary>
     /// Zero selects the first letter arrangement and any other value selects the second. It is
     /// read only when captions are rebuilt, so a change shows at the next Load, Shift or Uppercase
     /// set.
     /// </summary>
     public int mvarKeyboardType;

		private Button Cmd_Button_1;
		private Button Cmd_Button_0;
		private Button Cmd_Button_9;
		private Button Cmd_Button_8;
		private Button Cmd_Button_7;
		private Button Cmd_Button_6;
		private Button Cmd_Button_5;
		private Button Cmd_Button_4;
		private Button Cmd_Button_3;
		private Button Cmd_Button_2;
		private Button Cmd_Button_Backspace;
		private Button Cmd_Button_A;
		private Button Cmd_Button_Z;
		private Button Cmd_Button_E;
		private Button Cmd_Button_R;
		private Button Cmd_Button_T;
		private Button Cmd_Button_Y;
		private Button Cmd_Button_U;
		private Button Cmd_Button_I;
		private Button Cmd_Button_O;
		private Button Cmd_Button_P;
		private Button Cmd_Button_Clear;
		private Button Cmd_Button_Q;
		private Button Cmd_Button_S;
		private Button Cmd_Button_D;
		private Button Cmd_Button_F;
		private Button Cmd_Button_G;
		private Button Cmd_Button_H;
		private Button Cmd_Button_J;
		private Button Cmd_Button_K;
		private Button Cmd_Button_L;
		private Button Cmd_Button_M;
		private Button Cmd_Button_At;
		private Button Cmd_Button_BackSlasch;
		private Button Cmd_Button_W;
		private Button Cmd_Button_X;
		private Button Cmd_Button_C;
		private Button Cmd_Button_V;
		private Button Cmd_Button_B;
		private Button Cmd_Button_N;
		private Button Cmd_Button_Vraag;
		private Button Cmd_Button_Ster;
		private Button Cmd_Button_Koppel;
		private Button Cmd_Button_Underscore;
		private Button Cmd_Button_Shift;
		private Button Cmd_Button_Space;
		private Button Cmd_Button_Point;
		private Button Cmd_Button_Komma;
		private Button Cmd_Button_Accept;
		private Button Cmd_Button_Cancel;
		private System.Windows.Forms.Timer timer_Update;
		/// <summary>
		/// Shares Backspace's position and is shown only while shift is active, so the two act as
		/// one key.
		/// </summary>
		private Button Cmd_Button_Del;
		private System.ComponentModel.IContainer components = null;

		public Frm_Alpha()
		{
			InitializeComponent();
			// The designer places Del at (715,12) over the text box; moving it onto Backspace's
			// spot makes Shift swap one key for the other.
			Cmd_Button_Del.Location = Cmd_Button_Backspace.Location;
		}

		#region Delegates

		public event KeyboardClosedEvent KeyboardClosed;

		#endregion

		#region Properties

		public string Value
		{
			get { return Txt_Value.Text; }
			set { Txt_Value.Text = value; }
		}
		/// <summary>
		/// Null or empty becomes a single space, the same as the designer's default caption.
		/// </summary>
		public string Title
		{
			get { return this.Text; }
			set
			{
				if (string.IsNullOrEmpty(value))
					this.Text = " ";
				else
					this.Text = value;
			}
		}
		/// <summary>
		/// The setter rebuilds every caption and the Backspace/Del visibility, not only the
		/// letters.
		/// </summary>
		public bool Uppercase
		{
			get { return shiftactive; }
			set
			{
				if (value)
					GroteLetters();
				else
					KleineLetters();
			}
		}
		/// <summary>
		/// '\0' means no masking; any other PasswordChar reads back as true.
		/// </summary>
		public bool IsPassword
		{
			get { return Txt_Value.PasswordChar != '\0'; }
			set
			{
				if (value)
					Txt_Value.PasswordChar = '*';
				else
					Txt_Value.PasswordChar = '\0';
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// These methods hide Form.Show and Form.ShowDialog rather than override them. A call
		/// through a Form-typed reference runs the base method, so the timer is not started.
		/// </summary>
		public void Show()
		{
			ShowForm(false);
		}

		public void ShowDialog()
		{
			ShowForm(true);
		}

		private void ShowForm(bool modal)
		{
			if (modal)
				base.ShowDialog();
			else
			{
				base.Show();
				// Only the non-modal path starts the timer; its Interval is left at the default of
				// 100 ms.
				timer_Update.Enabled = true;
			}
		}

		#endregion

		#region Updser Functions

		/// <summary>
		/// The designer's capital captions are replaced here, so the form always opens in the
		/// unshifted set.
		/// </summary>
		private void Frm_Alpha_Load(object sender, System.EventArgs e)
		{
			KleineLetters();
		}

		private void KleineLetters()
		{
			shiftactive = false;
         // In the second arrangement the A button shows q, Z shows w, Q shows a, W shows z, M
         // shows "?" and Vraag shows "m".
         if ( mvarKeyboardType == 0 )
         {
            Cmd_Button_A.Text = "a";
            Cmd_Button_Z.Text = "z";
            Cmd_Button_E.Text = "e";
            Cmd_Button_R.Text = "r";
            Cmd_Button_T.Text = "t";
            Cmd_Button_Y.Text = "y";
            Cmd_Button_U.Text = "u";
            Cmd_Button_I.Text = "i";
            Cmd_Button_O.Text = "o";
            Cmd_Button_P.Text = "p";
            Cmd_Button_Q.Text = "q";
            Cmd_Button_S.Text = "s";
            Cmd_Button_D.Text = "d";
            Cmd_Button_F.Text = "f";
            Cmd_Button_G.Text = "g";
            Cmd_Button_H.Text = "h";
            Cmd_Button_J.Text = "j";
            Cmd_Button_K.Text = "k";
            Cmd_Button_L.Text = "l";
            Cmd_Button_M.Text = "m";
            Cmd_Button_W.Text = "w";
            Cmd_Button_X.Text = "x";
            Cmd_Button_C.Text = "c";
            Cmd_Button_V.Text = "v";
            Cmd_Button_B.Text = "b";
            Cmd_Button_N.Text = "n";
         }
         else
         {
            Cmd_Button_A.Text = "q";
            Cmd_Button_Z.Text = "w";
            Cmd_Button_E.Text = "e";
            Cmd_Button_R.Text = "r";
            Cmd_Button_T.Text = "t";
            Cmd_Button_Y.Text = "y";
            Cmd_Button_U.Text = "u";
            Cmd_Button_I.Text = "i";
            Cmd_Button_O.Text = "o";
            Cmd_Button_P.Text = "p";
            Cmd_Button_Q.Text = "a";
            Cmd_Button_S.Text = "s";
            Cmd_Button_D.Text = "d";
            Cmd_Button_F.Text = "f";
            Cmd_Button_G.Text = "g";
            Cmd_Button_H.Text = "h";
            Cmd_Button_J.Text = "j";
            Cmd_Button_K.Text = "k";
            Cmd_Button_L.Text = "l";
            Cmd_Button_M.Text = "?";
            Cmd_Button_W.Text = "z";
            Cmd_Button_X.Text = "x";
            Cmd_Button_C.Text = "c";
            Cmd_Button_V.Text = "v";
            Cmd_Button_B.Text = "b";
            Cmd_Button_N.Text = "n";
         }
         Cmd_Button_At.Text = "@";
         Cmd_Button_BackSlasch.Text = @"\";
         if ( mvarKeyboardType == 0 )
            Cmd_Button_Vraag.Text = "?";
         else
            Cmd_Button_Vraag.Text = "m";
         Cmd_Button_Ster.Text = "*";
         Cmd_Button_Koppel.Text = ":";
         Cmd_Button_Underscore.Text = "_";
         Cmd_Button_Point.Text = ".";
         Cmd_Button_Komma.Text = ",";
         Cmd_Button_Backspace.Visible = true;
         Cmd_Button_Del.Visible = false;
		}

		/// <summary>
		/// Mirrors KleineLetters with capitals and a second symbol set, then shows Del in place of
		/// Backspace.
		/// </summary>
		private void GroteLetters()
		{
			shiftactive = true;
         if ( mvarKeyboardType == 0 )
         {
            Cmd_Button_A.Text = "A";
            Cmd_Button_Z.Text = "Z";
            Cmd_Button_E.Text = "E";
            Cmd_Button_R.Text = "R";
            Cmd_Button_T.Text = "T";
            Cmd_Button_Y.Text = "Y";
            Cmd_Button_U.Text = "U";
            Cmd_Button_I.Text = "I";
            Cmd_Button_O.Text = "O";
            Cmd_Button_P.Text = "P";
            Cmd_Button_Q.Text = "Q";
            Cmd_Button_S.Text = "S";
            Cmd_Button_D.Text = "D";
            Cmd_Button_F.Text = "F";
            Cmd_Button_G.Text = "G";
            Cmd_Button_H.Text = "H";
            Cmd_Button_J.Text = "J";
            Cmd_Button_K.Text = "K";
            Cmd_Button_L.Text = "L";
            Cmd_Button_M.Text = "M";
            Cmd_Button_W.Text = "W";
            Cmd_Button_X.Text = "X";
            Cmd_Button_C.Text = "C";
            Cmd_Button_V.Text = "V";
            Cmd_Button_B.Text = "B";
            Cmd_Button_N.Text = "N";
         }
         else
         {
            Cmd_Button_A.Text = "Q";
            Cmd_Button_Z.Text = "W";
            Cmd_Button_E.Text = "E";
            Cmd_Button_R.Text = "R";
            Cmd_Button_T.Text = "T";
            Cmd_Button_Y.Text = "Y";
            Cmd_Button_U.Text = "U";
            Cmd_Button_I.Text = "I";
            Cmd_Button_O.Text = "O";
            Cmd_Button_P.Text = "P";
            Cmd_Button_Q.Text = "A";
            Cmd_Button_S.Text = "S";
            Cmd_Button_D.Text = "D";
            Cmd_Button_F.Text = "F";
            Cmd_Button_G.Text = "G";
            Cmd_Button_H.Text = "H";
            Cmd_Button_J.Text = "J";
            Cmd_Button_K.Text = "K";
            Cmd_Button_L.Text = "L";
            Cmd_Button_M.Text = "?";
            Cmd_Button_W.Text = "Z";
            Cmd_Button_X.Text = "X";
            Cmd_Button_C.Text = "C";
            Cmd_Button_V.Text = "V";
            Cmd_Button_B.Text = "B";
            Cmd_Button_N.Text = "N";
            // Set inside the branch because the check below changes Vraag only for type 0.
            Cmd_Button_Vraag.Text = "M";
         }
         Cmd_Button_At.Text = "€";
         Cmd_Button_BackSlasch.Text = "/";
         if ( mvarKeyboardType == 0 )
            Cmd_Button_Vraag.Text = "!";
         Cmd_Button_Ster.Text = "'";
         Cmd_Button_Koppel.Text = ";";
         Cmd_Button_Underscore.Text = "-";
         Cmd_Button_Point.Text = "%";
         Cmd_Button_Komma.Text = "$";
         Cmd_Button_Backspace.Visible = false;
         Cmd_Button_Del.Visible = true;
		}

		/// <summary>
		/// Example: text "abcd" with "bc" selected, so txt1 is "a" and txt2 is "d". A letter x
		/// gives "axd" with the caret at 2. Backspace gives "d" with the caret at 0, dropping both
		/// the selection and the character before it. Del gives "a" with the caret at 1.
		/// </summary>
		private void Cmd_Button_Click(object sender, EventArgs e)
		{
			// Stays -1 for a non-Button sender, so the caret is not moved.
			int p = -1;
			if (sender is Button)
			{
				Button cmd = sender as Button;
				string txt = Txt_Value.Text;
				string txt1 = "";
				string txt2 = "";

				p = Txt_Value.SelectionStart;
				txt1 = txt.Substring(0, Txt_Value.SelectionStart);
				int n = Txt_Value.SelectionStart + Txt_Value.SelectionLength;
				if (n < txt.Length)
					txt2 = txt.Substring(n);

				// Special keys are matched by control Name; a renamed key would fall through and
				// insert its caption, which is empty for Space.
				if (cmd.Name == "Cmd_Button_Space")
				{
					Txt_Value.Text = txt1 + " " + txt2;
					p += 1;
				}
				else if (cmd.Name == "Cmd_Button_Backspace")
				{
					if (txt1.Length > 0)
					{
						txt1 = txt1.Substring(0, txt1.Length - 1);
						p -= 1;
					}
					Txt_Value.Text = txt1 + txt2;
				}
				else if (cmd.Name == "Cmd_Button_Del")
				{
					if (txt2.Length > 0)
						txt2 = txt2.Substring(1, txt2.Length - 1);
					Txt_Value.Text = txt1 + txt2;
				}

				else
				{
					// Inserts the current caption, so the shift state decides the character; digit
					// captions never change.
					Txt_Value.Text = txt1 + cmd.Text + txt2;

					p += 1;
				}
			}

			// Keeps the caret inside the new text.
			if ((p >= 0) && (p <= Txt_Value.Text.Length))
				Txt_Value.SelectionStart = p;
			Txt_Value.SelectionLength = 0;
			// Gives focus back to the box so the caret stays visible and Enter or Escape reach
			// Txt_Value_KeyPress.
			Txt_Value.Focus();
		}

		private void Cmd_Button_Clear_Click(object sender, EventArgs e)
		{
			Txt_Value.Clear();
			Txt_Value.Focus();
		}

		private void Cmd_Button_Shift_Click(object sender, EventArgs e)
		{
			if (shiftactive)
			{
				KleineLetters();
			}
			else
			{
				GroteLetters();
			}
			Txt_Value.Focus();
		}

		/// <summary>
		/// Passes the text with false; Cancel passes an empty string with true. Neither handler
		/// closes the form itself.
		/// </summary>
		private void Cmd_Button_Accept_Click(object sender, EventArgs e)
		{
			KeyboardClosed.Invoke(Txt_Value.Text, false);
		}

		private void Cmd_Button_Cancel_Click(object sender, EventArgs e)
		{
			KeyboardClosed.Invoke("", true);
		}

		/// <summary>
		/// Routes Backspace, Enter and Escape to the button handlers so they behave like the
		/// on-screen keys. Handled stops the box from applying them again; other keys pass through
		/// unchanged.
		/// </summary>
		private void Txt_Value_KeyPress(object sender, KeyPressEventArgs e)
		{
			int Asc = e.KeyChar;
			switch (Asc)
			{
				case '\b':
					Cmd_Button_Click(Cmd_Button_Backspace, null);
					e.Handled = true;
					break;
				case '\r':
					Cmd_Button_Accept_Click(Cmd_Button_Accept, null);
					e.Handled = true;
					break;
				case '\u001b':
					Cmd_Button_Cancel_Click(Cmd_Button_Cancel, null);
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// Raised repeatedly while the form is shown non-modally, keeping it above other windows.
		/// </summary>
		private void timer_Update_Tick(object sender, EventArgs e)
		{
			this.BringToFront();
		}

		#endregion
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Keys are 60x60 on a 68-pixel pitch, with rows at y 48, 116, 184, 252 and 320. Cancel
		/// carries DialogResult.Cancel and is the CancelButton, so in a modal showing it also ends
		/// the dialog. Equal minimum and maximum sizes fix the window size.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Alpha));
			this.Cmd_Button_1 = new System.Windows.Forms.Button();
			this.Cmd_Button_0 = new System.Windows.Forms.Button();
			this.Cmd_Button_9 = new System.Windows.Forms.Button();
			this.Cmd_Button_8 = new System.Windows.Forms.Button();
			this.Cmd_Button_7 = new System.Windows.Forms.Button();
			this.Cmd_Button_6 = new System.Windows.Forms.Button();
			this.Cmd_Button_5 = new System.Windows.Forms.Button();
			this.Cmd_Button_4 = new System.Windows.Forms.Button();
			this.Cmd_Button_3 = new System.Windows.Forms.Button();
			this.Cmd_Button_2 = new System.Windows.Forms.Button();
			this.Cmd_Button_Backspace = new System.Windows.Forms.Button();
			this.Cmd_Button_A = new System.Windows.Forms.Button();
			this.Cmd_Button_Z = new System.Windows.Forms.Button();
			this.Cmd_Button_E = new System.Windows.Forms.Button();
			this.Cmd_Button_R = new System.Windows.Forms.Button();
			this.Cmd_Button_T = new System.Windows.Forms.Button();
			this.Cmd_Button_Y = new System.Windows.Forms.Button();
			this.Cmd_Button_U = new System.Windows.Forms.Button();
			this.Cmd_Button_I = new System.Windows.Forms.Button();
			this.Cmd_Button_O = new System.Windows.Forms.Button();
			this.Cmd_Button_P = new System.Windows.Forms.Button();
			this.Cmd_Button_Clear = new System.Windows.Forms.Button();
			this.Cmd_Button_Q = new System.Windows.Forms.Button();
			this.Cmd_Button_S = new System.Windows.Forms.Button();
			this.Cmd_Button_D = new System.Windows.Forms.Button();
			this.Cmd_Button_F = new System.Windows.Forms.Button();
			this.Cmd_Button_G = new System.Windows.Forms.Button();
			this.Cmd_Button_H = new System.Windows.Forms.Button();
			this.Cmd_Button_J = new System.Windows.Forms.Button();
			this.Cmd_Button_K = new System.Windows.Forms.Button();
			this.Cmd_Button_L = new System.Windows.Forms.Button();
			this.Cmd_Button_M = new System.Windows.Forms.Button();
			this.Cmd_Button_At = new System.Windows.Forms.Button();
			this.Cmd_Button_BackSlasch = new System.Windows.Forms.Button();
			this.Cmd_Button_W = new System.Windows.Forms.Button();
			this.Cmd_Button_X = new System.Windows.Forms.Button();
			this.Cmd_Button_C = new System.Windows.Forms.Button();
			this.Cmd_Button_V = new System.Windows.Forms.Button();
			this.Cmd_Button_B = new System.Windows.Forms.Button();
			this.Cmd_Button_N = new System.Windows.Forms.Button();
			this.Cmd_Button_Vraag = new System.Windows.Forms.Button();
			this.Cmd_Button_Ster = new System.Windows.Forms.Button();
			this.Cmd_Button_Koppel = new System.Windows.Forms.Button();
			this.Cmd_Button_Underscore = new System.Windows.Forms.Button();
			this.Cmd_Button_Shift = new System.Windows.Forms.Button();
			this.Cmd_Button_Space = new System.Windows.Forms.Button();
			this.Cmd_Button_Point = new System.Windows.Forms.Button();
			this.Cmd_Button_Komma = new System.Windows.Forms.Button();
			this.Cmd_Button_Accept = new System.Windows.Forms.Button();
			this.Cmd_Button_Cancel = new System.Windows.Forms.Button();
			this.timer_Update = new System.Windows.Forms.Timer(this.components);
			this.Txt_Value = new TouchEditBox();
			this.Cmd_Button_Del = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Cmd_Button_1
			// 
			this.Cmd_Button_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_1.Location = new System.Drawing.Point(8, 48);
			this.Cmd_Button_1.Name = "Cmd_Button_1";
			this.Cmd_Button_1.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_1.TabIndex = 2;
			this.Cmd_Button_1.Text = "1";
			this.Cmd_Button_1.UseVisualStyleBackColor = true;
			this.Cmd_Button_1.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_0
			// 
			this.Cmd_Button_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_0.Location = new System.Drawing.Point(620, 48);
			this.Cmd_Button_0.Name = "Cmd_Button_0";
			this.Cmd_Button_0.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_0.TabIndex = 19;
			this.Cmd_Button_0.Text = "0";
			this.Cmd_Button_0.UseVisualStyleBackColor = true;
			this.Cmd_Button_0.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_9
			// 
			this.Cmd_Button_9.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_9.Location = new System.Drawing.Point(552, 48);
			this.Cmd_Button_9.Name = "Cmd_Button_9";
			this.Cmd_Button_9.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_9.TabIndex = 18;
			this.Cmd_Button_9.Text = "9";
			this.Cmd_Button_9.UseVisualStyleBackColor = true;
			this.Cmd_Button_9.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_8
			// 
			this.Cmd_Button_8.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_8.Location = new System.Drawing.Point(484, 48);
			this.Cmd_Button_8.Name = "Cmd_Button_8";
			this.Cmd_Button_8.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_8.TabIndex = 17;
			this.Cmd_Button_8.Text = "8";
			this.Cmd_Button_8.UseVisualStyleBackColor = true;
			this.Cmd_Button_8.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_7
			// 
			this.Cmd_Button_7.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_7.Location = new System.Drawing.Point(416, 48);
			this.Cmd_Button_7.Name = "Cmd_Button_7";
			this.Cmd_Button_7.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_7.TabIndex = 16;
			this.Cmd_Button_7.Text = "7";
			this.Cmd_Button_7.UseVisualStyleBackColor = true;
			this.Cmd_Button_7.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_6
			// 
			this.Cmd_Button_6.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_6.Location = new System.Drawing.Point(348, 48);
			this.Cmd_Button_6.Name = "Cmd_Button_6";
			this.Cmd_Button_6.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_6.TabIndex = 15;
			this.Cmd_Button_6.Text = "6";
			this.Cmd_Button_6.UseVisualStyleBackColor = true;
			this.Cmd_Button_6.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_5
			// 
			this.Cmd_Button_5.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_5.Location = new System.Drawing.Point(280, 48);
			this.Cmd_Button_5.Name = "Cmd_Button_5";
			this.Cmd_Button_5.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_5.TabIndex = 14;
			this.Cmd_Button_5.Text = "5";
			this.Cmd_Button_5.UseVisualStyleBackColor = true;
			this.Cmd_Button_5.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_4
			// 
			this.Cmd_Button_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_4.Location = new System.Drawing.Point(212, 48);
			this.Cmd_Button_4.Name = "Cmd_Button_4";
			this.Cmd_Button_4.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_4.TabIndex = 13;
			this.Cmd_Button_4.Text = "4";
			this.Cmd_Button_4.UseVisualStyleBackColor = true;
			this.Cmd_Button_4.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_3
			// 
			this.Cmd_Button_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_3.Location = new System.Drawing.Point(144, 48);
			this.Cmd_Button_3.Name = "Cmd_Button_3";
			this.Cmd_Button_3.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_3.TabIndex = 12;
			this.Cmd_Button_3.Text = "3";
			this.Cmd_Button_3.UseVisualStyleBackColor = true;
			this.Cmd_Button_3.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_2
			// 
			this.Cmd_Button_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_2.Location = new System.Drawing.Point(76, 48);
			this.Cmd_Button_2.Name = "Cmd_Button_2";
			this.Cmd_Button_2.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_2.TabIndex = 11;
			this.Cmd_Button_2.Text = "2";
			this.Cmd_Button_2.UseVisualStyleBackColor = true;
			this.Cmd_Button_2.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Backspace
			// 
			this.Cmd_Button_Backspace.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Backspace.Image = ((System.Drawing.Image)(resources.GetObject("Cmd_Button_Backspace.Image")));
			this.Cmd_Button_Backspace.Location = new System.Drawing.Point(688, 48);
			this.Cmd_Button_Backspace.Name = "Cmd_Button_Backspace";
			this.Cmd_Button_Backspace.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Backspace.TabIndex = 20;
			this.Cmd_Button_Backspace.UseVisualStyleBackColor = true;
			this.Cmd_Button_Backspace.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_A
			// 
			this.Cmd_Button_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_A.Location = new System.Drawing.Point(20, 116);
			this.Cmd_Button_A.Name = "Cmd_Button_A";
			this.Cmd_Button_A.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_A.TabIndex = 21;
			this.Cmd_Button_A.Text = "A";
			this.Cmd_Button_A.UseVisualStyleBackColor = true;
			this.Cmd_Button_A.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Z
			// 
			this.Cmd_Button_Z.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Z.Location = new System.Drawing.Point(88, 116);
			this.Cmd_Button_Z.Name = "Cmd_Button_Z";
			this.Cmd_Button_Z.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Z.TabIndex = 22;
			this.Cmd_Button_Z.Text = "Z";
			this.Cmd_Button_Z.UseVisualStyleBackColor = true;
			this.Cmd_Button_Z.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_E
			// 
			this.Cmd_Button_E.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_E.Location = new System.Drawing.Point(156, 116);
			this.Cmd_Button_E.Name = "Cmd_Button_E";
			this.Cmd_Button_E.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_E.TabIndex = 23;
			this.Cmd_Button_E.Text = "E";
			this.Cmd_Button_E.UseVisualStyleBackColor = true;
			this.Cmd_Button_E.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_R
			// 
			this.Cmd_Button_R.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_R.Location = new System.Drawing.Point(224, 116);
			this.Cmd_Button_R.Name = "Cmd_Button_R";
			this.Cmd_Button_R.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_R.TabIndex = 24;
			this.Cmd_Button_R.Text = "R";
			this.Cmd_Button_R.UseVisualStyleBackColor = true;
			this.Cmd_Button_R.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_T
			// 
			this.Cmd_Button_T.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_T.Location = new System.Drawing.Point(292, 116);
			this.Cmd_Button_T.Name = "Cmd_Button_T";
			this.Cmd_Button_T.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_T.TabIndex = 25;
			this.Cmd_Button_T.Text = "T";
			this.Cmd_Button_T.UseVisualStyleBackColor = true;
			this.Cmd_Button_T.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Y
			// 
			this.Cmd_Button_Y.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Y.Location = new System.Drawing.Point(360, 116);
			this.Cmd_Button_Y.Name = "Cmd_Button_Y";
			this.Cmd_Button_Y.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Y.TabIndex = 26;
			this.Cmd_Button_Y.Text = "Y";
			this.Cmd_Button_Y.UseVisualStyleBackColor = true;
			this.Cmd_Button_Y.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_U
			// 
			this.Cmd_Button_U.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_U.Location = new System.Drawing.Point(428, 116);
			this.Cmd_Button_U.Name = "Cmd_Button_U";
			this.Cmd_Button_U.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_U.TabIndex = 27;
			this.Cmd_Button_U.Text = "U";
			this.Cmd_Button_U.UseVisualStyleBackColor = true;
			this.Cmd_Button_U.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_I
			// 
			this.Cmd_Button_I.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_I.Location = new System.Drawing.Point(496, 116);
			this.Cmd_Button_I.Name = "Cmd_Button_I";
			this.Cmd_Button_I.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_I.TabIndex = 28;
			this.Cmd_Button_I.Text = "I";
			this.Cmd_Button_I.UseVisualStyleBackColor = true;
			this.Cmd_Button_I.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_O
			// 
			this.Cmd_Button_O.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_O.Location = new System.Drawing.Point(564, 116);
			this.Cmd_Button_O.Name = "Cmd_Button_O";
			this.Cmd_Button_O.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_O.TabIndex = 29;
			this.Cmd_Button_O.Text = "O";
			this.Cmd_Button_O.UseVisualStyleBackColor = true;
			this.Cmd_Button_O.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_P
			// 
			this.Cmd_Button_P.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_P.Location = new System.Drawing.Point(632, 116);
			this.Cmd_Button_P.Name = "Cmd_Button_P";
			this.Cmd_Button_P.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_P.TabIndex = 30;
			this.Cmd_Button_P.Text = "P";
			this.Cmd_Button_P.UseVisualStyleBackColor = true;
			this.Cmd_Button_P.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Clear
			// 
			this.Cmd_Button_Clear.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Clear.Location = new System.Drawing.Point(700, 116);
			this.Cmd_Button_Clear.Name = "Cmd_Button_Clear";
			this.Cmd_Button_Clear.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Clear.TabIndex = 31;
			this.Cmd_Button_Clear.Text = "CE";
			this.Cmd_Button_Clear.UseVisualStyleBackColor = true;
			this.Cmd_Button_Clear.Click += new System.EventHandler(this.Cmd_Button_Clear_Click);
			// 
			// Cmd_Button_Q
			// 
			this.Cmd_Button_Q.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Q.Location = new System.Drawing.Point(32, 184);
			this.Cmd_Button_Q.Name = "Cmd_Button_Q";
			this.Cmd_Button_Q.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Q.TabIndex = 32;
			this.Cmd_Button_Q.Text = "Q";
			this.Cmd_Button_Q.UseVisualStyleBackColor = true;
			this.Cmd_Button_Q.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_S
			// 
			this.Cmd_Button_S.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_S.Location = new System.Drawing.Point(100, 184);
			this.Cmd_Button_S.Name = "Cmd_Button_S";
			this.Cmd_Button_S.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_S.TabIndex = 33;
			this.Cmd_Button_S.Text = "S";
			this.Cmd_Button_S.UseVisualStyleBackColor = true;
			this.Cmd_Button_S.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_D
			// 
			this.Cmd_Button_D.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_D.Location = new System.Drawing.Point(168, 184);
			this.Cmd_Button_D.Name = "Cmd_Button_D";
			this.Cmd_Button_D.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_D.TabIndex = 34;
			this.Cmd_Button_D.Text = "D";
			this.Cmd_Button_D.UseVisualStyleBackColor = true;
			this.Cmd_Button_D.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_F
			// 
			this.Cmd_Button_F.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_F.Location = new System.Drawing.Point(236, 184);
			this.Cmd_Button_F.Name = "Cmd_Button_F";
			this.Cmd_Button_F.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_F.TabIndex = 35;
			this.Cmd_Button_F.Text = "F";
			this.Cmd_Button_F.UseVisualStyleBackColor = true;
			this.Cmd_Button_F.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_G
			// 
			this.Cmd_Button_G.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_G.Location = new System.Drawing.Point(304, 184);
			this.Cmd_Button_G.Name = "Cmd_Button_G";
			this.Cmd_Button_G.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_G.TabIndex = 36;
			this.Cmd_Button_G.Text = "G";
			this.Cmd_Button_G.UseVisualStyleBackColor = true;
			this.Cmd_Button_G.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_H
			// 
			this.Cmd_Button_H.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_H.Location = new System.Drawing.Point(372, 184);
			this.Cmd_Button_H.Name = "Cmd_Button_H";
			this.Cmd_Button_H.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_H.TabIndex = 37;
			this.Cmd_Button_H.Text = "H";
			this.Cmd_Button_H.UseVisualStyleBackColor = true;
			this.Cmd_Button_H.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_J
			// 
			this.Cmd_Button_J.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_J.Location = new System.Drawing.Point(440, 184);
			this.Cmd_Button_J.Name = "Cmd_Button_J";
			this.Cmd_Button_J.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_J.TabIndex = 38;
			this.Cmd_Button_J.Text = "J";
			this.Cmd_Button_J.UseVisualStyleBackColor = true;
			this.Cmd_Button_J.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_K
			// 
			this.Cmd_Button_K.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_K.Location = new System.Drawing.Point(508, 184);
			this.Cmd_Button_K.Name = "Cmd_Button_K";
			this.Cmd_Button_K.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_K.TabIndex = 39;
			this.Cmd_Button_K.Text = "K";
			this.Cmd_Button_K.UseVisualStyleBackColor = true;
			this.Cmd_Button_K.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_L
			// 
			this.Cmd_Button_L.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_L.Location = new System.Drawing.Point(576, 184);
			this.Cmd_Button_L.Name = "Cmd_Button_L";
			this.Cmd_Button_L.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_L.TabIndex = 40;
			this.Cmd_Button_L.Text = "L";
			this.Cmd_Button_L.UseVisualStyleBackColor = true;
			this.Cmd_Button_L.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_M
			// 
			this.Cmd_Button_M.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_M.Location = new System.Drawing.Point(644, 184);
			this.Cmd_Button_M.Name = "Cmd_Button_M";
			this.Cmd_Button_M.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_M.TabIndex = 41;
			this.Cmd_Button_M.Text = "M";
			this.Cmd_Button_M.UseVisualStyleBackColor = true;
			this.Cmd_Button_M.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_At
			// 
			this.Cmd_Button_At.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_At.Location = new System.Drawing.Point(712, 184);
			this.Cmd_Button_At.Name = "Cmd_Button_At";
			this.Cmd_Button_At.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_At.TabIndex = 42;
			this.Cmd_Button_At.Text = "@";
			this.Cmd_Button_At.UseVisualStyleBackColor = true;
			this.Cmd_Button_At.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_BackSlasch
			// 
			this.Cmd_Button_BackSlasch.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_BackSlasch.Location = new System.Drawing.Point(8, 252);
			this.Cmd_Button_BackSlasch.Name = "Cmd_Button_BackSlasch";
			this.Cmd_Button_BackSlasch.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_BackSlasch.TabIndex = 43;
			this.Cmd_Button_BackSlasch.Text = "\\";
			this.Cmd_Button_BackSlasch.UseVisualStyleBackColor = true;
			this.Cmd_Button_BackSlasch.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_W
			// 
			this.Cmd_Button_W.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_W.Location = new System.Drawing.Point(76, 252);
			this.Cmd_Button_W.Name = "Cmd_Button_W";
			this.Cmd_Button_W.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_W.TabIndex = 44;
			this.Cmd_Button_W.Text = "W";
			this.Cmd_Button_W.UseVisualStyleBackColor = true;
			this.Cmd_Button_W.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_X
			// 
			this.Cmd_Button_X.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_X.Location = new System.Drawing.Point(144, 252);
			this.Cmd_Button_X.Name = "Cmd_Button_X";
			this.Cmd_Button_X.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_X.TabIndex = 45;
			this.Cmd_Button_X.Text = "X";
			this.Cmd_Button_X.UseVisualStyleBackColor = true;
			this.Cmd_Button_X.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_C
			// 
			this.Cmd_Button_C.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_C.Location = new System.Drawing.Point(212, 252);
			this.Cmd_Button_C.Name = "Cmd_Button_C";
			this.Cmd_Button_C.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_C.TabIndex = 46;
			this.Cmd_Button_C.Text = "C";
			this.Cmd_Button_C.UseVisualStyleBackColor = true;
			this.Cmd_Button_C.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_V
			// 
			this.Cmd_Button_V.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_V.Location = new System.Drawing.Point(280, 252);
			this.Cmd_Button_V.Name = "Cmd_Button_V";
			this.Cmd_Button_V.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_V.TabIndex = 47;
			this.Cmd_Button_V.Text = "V";
			this.Cmd_Button_V.UseVisualStyleBackColor = true;
			this.Cmd_Button_V.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_B
			// 
			this.Cmd_Button_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_B.Location = new System.Drawing.Point(348, 252);
			this.Cmd_Button_B.Name = "Cmd_Button_B";
			this.Cmd_Button_B.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_B.TabIndex = 48;
			this.Cmd_Button_B.Text = "B";
			this.Cmd_Button_B.UseVisualStyleBackColor = true;
			this.Cmd_Button_B.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_N
			// 
			this.Cmd_Button_N.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_N.Location = new System.Drawing.Point(416, 252);
			this.Cmd_Button_N.Name = "Cmd_Button_N";
			this.Cmd_Button_N.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_N.TabIndex = 49;
			this.Cmd_Button_N.Text = "N";
			this.Cmd_Button_N.UseVisualStyleBackColor = true;
			this.Cmd_Button_N.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Vraag
			// 
			this.Cmd_Button_Vraag.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Vraag.Location = new System.Drawing.Point(484, 252);
			this.Cmd_Button_Vraag.Name = "Cmd_Button_Vraag";
			this.Cmd_Button_Vraag.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Vraag.TabIndex = 50;
			this.Cmd_Button_Vraag.Text = "?";
			this.Cmd_Button_Vraag.UseVisualStyleBackColor = true;
			this.Cmd_Button_Vraag.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Ster
			// 
			this.Cmd_Button_Ster.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Ster.Location = new System.Drawing.Point(552, 252);
			this.Cmd_Button_Ster.Name = "Cmd_Button_Ster";
			this.Cmd_Button_Ster.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Ster.TabIndex = 51;
			this.Cmd_Button_Ster.Text = "*";
			this.Cmd_Button_Ster.UseVisualStyleBackColor = true;
			this.Cmd_Button_Ster.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Koppel
			// 
			this.Cmd_Button_Koppel.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Koppel.Location = new System.Drawing.Point(620, 252);
			this.Cmd_Button_Koppel.Name = "Cmd_Button_Koppel";
			this.Cmd_Button_Koppel.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Koppel.TabIndex = 52;
			this.Cmd_Button_Koppel.Text = "-";
			this.Cmd_Button_Koppel.UseVisualStyleBackColor = true;
			this.Cmd_Button_Koppel.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Underscore
			// 
			this.Cmd_Button_Underscore.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Underscore.Location = new System.Drawing.Point(688, 252);
			this.Cmd_Button_Underscore.Name = "Cmd_Button_Underscore";
			this.Cmd_Button_Underscore.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Underscore.TabIndex = 53;
			this.Cmd_Button_Underscore.Text = "_";
			this.Cmd_Button_Underscore.UseVisualStyleBackColor = true;
			this.Cmd_Button_Underscore.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Shift
			// 
			this.Cmd_Button_Shift.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Shift.Location = new System.Drawing.Point(8, 320);
			this.Cmd_Button_Shift.Name = "Cmd_Button_Shift";
			this.Cmd_Button_Shift.Size = new System.Drawing.Size(152, 60);
			this.Cmd_Button_Shift.TabIndex = 54;
			this.Cmd_Button_Shift.Text = "SHIFT";
			this.Cmd_Button_Shift.UseVisualStyleBackColor = true;
			this.Cmd_Button_Shift.Click += new System.EventHandler(this.Cmd_Button_Shift_Click);
			// 
			// Cmd_Button_Space
			// 
			this.Cmd_Button_Space.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Space.Location = new System.Drawing.Point(168, 320);
			this.Cmd_Button_Space.Name = "Cmd_Button_Space";
			this.Cmd_Button_Space.Size = new System.Drawing.Size(331, 60);
			this.Cmd_Button_Space.TabIndex = 55;
			this.Cmd_Button_Space.UseVisualStyleBackColor = true;
			this.Cmd_Button_Space.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Point
			// 
			this.Cmd_Button_Point.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Point.Location = new System.Drawing.Point(508, 320);
			this.Cmd_Button_Point.Name = "Cmd_Button_Point";
			this.Cmd_Button_Point.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Point.TabIndex = 56;
			this.Cmd_Button_Point.Text = ".";
			this.Cmd_Button_Point.UseVisualStyleBackColor = true;
			this.Cmd_Button_Point.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Komma
			// 
			this.Cmd_Button_Komma.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Komma.Location = new System.Drawing.Point(576, 320);
			this.Cmd_Button_Komma.Name = "Cmd_Button_Komma";
			this.Cmd_Button_Komma.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Komma.TabIndex = 57;
			this.Cmd_Button_Komma.Text = ",";
			this.Cmd_Button_Komma.UseVisualStyleBackColor = true;
			this.Cmd_Button_Komma.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Cmd_Button_Accept
			// 
			this.Cmd_Button_Accept.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Accept.Image = ((System.Drawing.Image)(resources.GetObject("Cmd_Button_Accept.Image")));
			this.Cmd_Button_Accept.Location = new System.Drawing.Point(644, 320);
			this.Cmd_Button_Accept.Name = "Cmd_Button_Accept";
			this.Cmd_Button_Accept.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Accept.TabIndex = 58;
			this.Cmd_Button_Accept.UseVisualStyleBackColor = true;
			this.Cmd_Button_Accept.Click += new System.EventHandler(this.Cmd_Button_Accept_Click);
			// 
			// Cmd_Button_Cancel
			// 
			this.Cmd_Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cmd_Button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("Cmd_Button_Cancel.Image")));
			this.Cmd_Button_Cancel.Location = new System.Drawing.Point(712, 320);
			this.Cmd_Button_Cancel.Name = "Cmd_Button_Cancel";
			this.Cmd_Button_Cancel.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Cancel.TabIndex = 59;
			this.Cmd_Button_Cancel.UseVisualStyleBackColor = true;
			this.Cmd_Button_Cancel.Click += new System.EventHandler(this.Cmd_Button_Cancel_Click);
			// 
			// timer_Update
			// 
			this.timer_Update.Tick += new System.EventHandler(this.timer_Update_Tick);
			// 
			// Txt_Value
			// 
			this.Txt_Value.Calculator = false;
			this.Txt_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Txt_Value.IsAzerty = false;
			this.Txt_Value.KeyboardActivation = TouchEditBox.ET_KeyboardActivation.DoubleClick;
			this.Txt_Value.KeyboardType = enumKeyboardType.AlphaNumeric;
			this.Txt_Value.Location = new System.Drawing.Point(8, 8);
			this.Txt_Value.MaximumValue = "0";
			this.Txt_Value.MinimumValue = "0";
			this.Txt_Value.Name = "Txt_Value";
			this.Txt_Value.Size = new System.Drawing.Size(767, 29);
			this.Txt_Value.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Txt_Value.TabIndex = 1;
			this.Txt_Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.Txt_Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Value_KeyPress);
			// 
			// Cmd_Button_Del
			// 
			this.Cmd_Button_Del.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cmd_Button_Del.Location = new System.Drawing.Point(715, 12);
			this.Cmd_Button_Del.Name = "Cmd_Button_Del";
			this.Cmd_Button_Del.Size = new System.Drawing.Size(60, 60);
			this.Cmd_Button_Del.TabIndex = 60;
			this.Cmd_Button_Del.Text = "DEL";
			this.Cmd_Button_Del.UseVisualStyleBackColor = true;
			this.Cmd_Button_Del.Visible = false;
			this.Cmd_Button_Del.Click += new System.EventHandler(this.Cmd_Button_Click);
			// 
			// Frm_Alpha
			// 
			this.AcceptButton = this.Cmd_Button_Accept;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DimGray;
			this.CancelButton = this.Cmd_Button_Cancel;
			this.ClientSize = new System.Drawing.Size(782, 386);
			this.ControlBox = false;
			this.Controls.Add(this.Cmd_Button_Del);
			this.Controls.Add(this.Cmd_Button_Cancel);
			this.Controls.Add(this.Cmd_Button_Accept);
			this.Controls.Add(this.Cmd_Button_Komma);
			this.Controls.Add(this.Cmd_Button_Point);
			this.Controls.Add(this.Cmd_Button_Space);
			this.Controls.Add(this.Cmd_Button_Shift);
			this.Controls.Add(this.Cmd_Button_Underscore);
			this.Controls.Add(this.Cmd_Button_Koppel);
			this.Controls.Add(this.Cmd_Button_Ster);
			this.Controls.Add(this.Cmd_Button_Vraag);
			this.Controls.Add(this.Cmd_Button_N);
			this.Controls.Add(this.Cmd_Button_B);
			this.Controls.Add(this.Cmd_Button_V);
			this.Controls.Add(this.Cmd_Button_C);
			this.Controls.Add(this.Cmd_Button_X);
			this.Controls.Add(this.Cmd_Button_W);
			this.Controls.Add(this.Cmd_Button_BackSlasch);
			this.Controls.Add(this.Cmd_Button_At);
			this.Controls.Add(this.Cmd_Button_M);
			this.Controls.Add(this.Cmd_Button_L);
			this.Controls.Add(this.Cmd_Button_K);
			this.Controls.Add(this.Cmd_Button_J);
			this.Controls.Add(this.Cmd_Button_H);
			this.Controls.Add(this.Cmd_Button_G);
			this.Controls.Add(this.Cmd_Button_F);
			this.Controls.Add(this.Cmd_Button_D);
			this.Controls.Add(this.Cmd_Button_S);
			this.Controls.Add(this.Cmd_Button_Q);
			this.Controls.Add(this.Cmd_Button_Clear);
			this.Controls.Add(this.Cmd_Button_P);
			this.Controls.Add(this.Cmd_Button_O);
			this.Controls.Add(this.Cmd_Button_I);
			this.Controls.Add(this.Cmd_Button_U);
			this.Controls.Add(this.Cmd_Button_Y);
			this.Controls.Add(this.Cmd_Button_T);
			this.Controls.Add(this.Cmd_Button_R);
			this.Controls.Add(this.Cmd_Button_E);
			this.Controls.Add(this.Cmd_Button_Z);
			this.Controls.Add(this.Cmd_Button_A);
			this.Controls.Add(this.Cmd_Button_Backspace);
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
			this.Controls.Add(this.Txt_Value);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(798, 425);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(798, 425);
			this.Name = "Frm_Alpha";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " ";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Frm_Alpha_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
