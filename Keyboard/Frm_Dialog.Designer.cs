namespace Keyboard
{
    partial class Frm_Dialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Dialog));
            this.btn_Open = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.listView1 = new System.Windows.Forms.ListView();
            this.Col1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.Col2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_Filters = new System.Windows.Forms.ComboBox();
            this.btn_Up = new System.Windows.Forms.Button();
            this.touchEditBox_Path = new System.Windows.Forms.TextBox();
            this.btn_Previous = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.pict_NewFolder = new System.Windows.Forms.PictureBox();
            this.touchEditBox_FileName = new Keyboard.TouchEditBox();
            this.pict_Delete = new System.Windows.Forms.PictureBox();
            this.pict_Copy = new System.Windows.Forms.PictureBox();
            this.pict_Paste = new System.Windows.Forms.PictureBox();
            this.dlg_timer = new System.Windows.Forms.Timer(this.components);
            this.pict_Refresh = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pict_NewFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Delete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Copy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Paste)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Refresh)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Open
            // 
            this.btn_Open.Location = new System.Drawing.Point(752, 432);
            this.btn_Open.Name = "btn_Open";
            this.btn_Open.Size = new System.Drawing.Size(70, 28);
            this.btn_Open.TabIndex = 7;
            this.btn_Open.Text = "Open";
            this.btn_Open.UseVisualStyleBackColor = true;
            this.btn_Open.Click += new System.EventHandler(this.btn_Open_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(838, 432);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 28);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(12, 37);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listView1);
            this.splitContainer1.Size = new System.Drawing.Size(896, 353);
            this.splitContainer1.SplitterDistance = 212;
            this.splitContainer1.TabIndex = 5;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(212, 353);
            this.treeView1.TabIndex = 0;
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Col1,
            this.Col2});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(680, 353);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            // 
            // Col1
            // 
            this.Col1.Text = "Name";
            this.Col1.Width = 200;
            // 
            // Col2
            // 
            this.Col2.Text = "Date modified";
            this.Col2.Width = 120;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 399);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "File name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(109, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Path:";
            // 
            // comboBox_Filters
            // 
            this.comboBox_Filters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Filters.FormattingEnabled = true;
            this.comboBox_Filters.Location = new System.Drawing.Point(650, 396);
            this.comboBox_Filters.Name = "comboBox_Filters";
            this.comboBox_Filters.Size = new System.Drawing.Size(258, 21);
            this.comboBox_Filters.TabIndex = 11;
            this.comboBox_Filters.SelectedIndexChanged += new System.EventHandler(this.comboBox_Filters_SelectedIndexChanged);
            // 
            // btn_Up
            // 
            this.btn_Up.Enabled = false;
            this.btn_Up.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Up.ForeColor = System.Drawing.SystemColors.Control;
            this.btn_Up.Image = ((System.Drawing.Image)(resources.GetObject("btn_Up.Image")));
            this.btn_Up.Location = new System.Drawing.Point(75, 8);
            this.btn_Up.Name = "btn_Up";
            this.btn_Up.Size = new System.Drawing.Size(28, 27);
            this.btn_Up.TabIndex = 12;
            this.btn_Up.UseVisualStyleBackColor = true;
            this.btn_Up.Click += new System.EventHandler(this.btn_Up_Click);
            // 
            // touchEditBox_Path
            // 
            this.touchEditBox_Path.Location = new System.Drawing.Point(147, 12);
            this.touchEditBox_Path.Name = "touchEditBox_Path";
            this.touchEditBox_Path.ReadOnly = true;
            this.touchEditBox_Path.Size = new System.Drawing.Size(729, 20);
            this.touchEditBox_Path.TabIndex = 13;
            // 
            // btn_Previous
            // 
            this.btn_Previous.Enabled = false;
            this.btn_Previous.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Previous.ForeColor = System.Drawing.SystemColors.Control;
            this.btn_Previous.Image = ((System.Drawing.Image)(resources.GetObject("btn_Previous.Image")));
            this.btn_Previous.Location = new System.Drawing.Point(12, 8);
            this.btn_Previous.Name = "btn_Previous";
            this.btn_Previous.Size = new System.Drawing.Size(28, 27);
            this.btn_Previous.TabIndex = 14;
            this.btn_Previous.UseVisualStyleBackColor = true;
            this.btn_Previous.Click += new System.EventHandler(this.btn_Previous_Click);
            // 
            // btn_Next
            // 
            this.btn_Next.Enabled = false;
            this.btn_Next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Next.ForeColor = System.Drawing.SystemColors.Control;
            this.btn_Next.Image = ((System.Drawing.Image)(resources.GetObject("btn_Next.Image")));
            this.btn_Next.Location = new System.Drawing.Point(41, 8);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(28, 27);
            this.btn_Next.TabIndex = 15;
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // pict_NewFolder
            // 
            this.pict_NewFolder.Image = ((System.Drawing.Image)(resources.GetObject("pict_NewFolder.Image")));
            this.pict_NewFolder.Location = new System.Drawing.Point(12, 432);
            this.pict_NewFolder.Margin = new System.Windows.Forms.Padding(3, 3, 12, 3);
            this.pict_NewFolder.Name = "pict_NewFolder";
            this.pict_NewFolder.Size = new System.Drawing.Size(34, 28);
            this.pict_NewFolder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_NewFolder.TabIndex = 18;
            this.pict_NewFolder.TabStop = false;
            this.pict_NewFolder.Click += new System.EventHandler(this.pict_NewFolder_Click);
            // 
            // touchEditBox_FileName
            // 
            this.touchEditBox_FileName.Calculator = false;
            this.touchEditBox_FileName.IsAzerty = false;
            this.touchEditBox_FileName.KeyboardActivation = Keyboard.TouchEditBox.ET_KeyboardActivation.SingleClick;
            this.touchEditBox_FileName.KeyboardType = Keyboard.enumKeyboardType.AlphaNumeric;
            this.touchEditBox_FileName.Location = new System.Drawing.Point(75, 396);
            this.touchEditBox_FileName.MaximumValue = "0";
            this.touchEditBox_FileName.MinimumValue = "0";
            this.touchEditBox_FileName.Name = "touchEditBox_FileName";
            this.touchEditBox_FileName.PasswordCharDisableOnKeyboard = false;
            this.touchEditBox_FileName.Size = new System.Drawing.Size(569, 20);
            this.touchEditBox_FileName.TabIndex = 4;
            this.touchEditBox_FileName.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.touchEditBox_FileName.DataChanged += new Keyboard.TouchEditBox.delegateOnValueChanged(this.touchEditBox_FileName_DataChanged);
            this.touchEditBox_FileName.Title = null;
            // 
            // pict_Delete
            // 
            this.pict_Delete.Image = ((System.Drawing.Image)(resources.GetObject("pict_Delete.Image")));
            this.pict_Delete.Location = new System.Drawing.Point(61, 432);
            this.pict_Delete.Margin = new System.Windows.Forms.Padding(3, 3, 12, 3);
            this.pict_Delete.Name = "pict_Delete";
            this.pict_Delete.Size = new System.Drawing.Size(34, 28);
            this.pict_Delete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Delete.TabIndex = 19;
            this.pict_Delete.TabStop = false;
            this.pict_Delete.Click += new System.EventHandler(this.pict_Delete_Click);
            // 
            // pict_Copy
            // 
            this.pict_Copy.Image = ((System.Drawing.Image)(resources.GetObject("pict_Copy.Image")));
            this.pict_Copy.Location = new System.Drawing.Point(110, 432);
            this.pict_Copy.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this.pict_Copy.Name = "pict_Copy";
            this.pict_Copy.Size = new System.Drawing.Size(34, 28);
            this.pict_Copy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Copy.TabIndex = 20;
            this.pict_Copy.TabStop = false;
            this.pict_Copy.Click += new System.EventHandler(this.pict_Copy_Click);
            // 
            // pict_Paste
            // 
            this.pict_Paste.Image = ((System.Drawing.Image)(resources.GetObject("pict_Paste.Image")));
            this.pict_Paste.Location = new System.Drawing.Point(155, 432);
            this.pict_Paste.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this.pict_Paste.Name = "pict_Paste";
            this.pict_Paste.Size = new System.Drawing.Size(34, 28);
            this.pict_Paste.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Paste.TabIndex = 21;
            this.pict_Paste.TabStop = false;
            this.pict_Paste.Click += new System.EventHandler(this.pict_Paste_Click);
            // 
            // dlg_timer
            // 
            this.dlg_timer.Enabled = true;
            this.dlg_timer.Interval = 200;
            this.dlg_timer.Tick += new System.EventHandler(this.dlg_timer_Tick);
            // 
            // pict_Refresh
            // 
            this.pict_Refresh.Image = ((System.Drawing.Image)(resources.GetObject("pict_Refresh.Image")));
            this.pict_Refresh.Location = new System.Drawing.Point(882, 15);
            this.pict_Refresh.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
            this.pict_Refresh.Name = "pict_Refresh";
            this.pict_Refresh.Size = new System.Drawing.Size(26, 17);
            this.pict_Refresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Refresh.TabIndex = 22;
            this.pict_Refresh.TabStop = false;
            this.pict_Refresh.Click += new System.EventHandler(this.pict_Refresh_Click);
            // 
            // Frm_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 464);
            this.Controls.Add(this.pict_Refresh);
            this.Controls.Add(this.pict_Paste);
            this.Controls.Add(this.pict_Copy);
            this.Controls.Add(this.pict_Delete);
            this.Controls.Add(this.pict_NewFolder);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Previous);
            this.Controls.Add(this.touchEditBox_Path);
            this.Controls.Add(this.btn_Open);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Up);
            this.Controls.Add(this.comboBox_Filters);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.touchEditBox_FileName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "Frm_Dialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Resize += new System.EventHandler(this.FileDialog_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pict_NewFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Copy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Paste)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Refresh)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_Open;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader Col1;
        private System.Windows.Forms.ColumnHeader Col2;
        private TouchEditBox touchEditBox_FileName;     
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_Filters;
        private System.Windows.Forms.Button btn_Up;
        private System.Windows.Forms.TextBox touchEditBox_Path;
        private System.Windows.Forms.Button btn_Previous;
        private System.Windows.Forms.Button btn_Next;       
        private System.Windows.Forms.PictureBox pict_NewFolder;
        private System.Windows.Forms.PictureBox pict_Delete;
        private System.Windows.Forms.PictureBox pict_Copy;
        private System.Windows.Forms.PictureBox pict_Paste;
        private System.Windows.Forms.Timer dlg_timer;
        private System.Windows.Forms.PictureBox pict_Refresh;
    }
}
