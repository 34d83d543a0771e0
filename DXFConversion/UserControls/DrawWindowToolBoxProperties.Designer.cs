namespace DXFConversion.UserControls
{
    partial class DrawWindowToolBoxProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawWindowToolBoxProperties));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pict_Icon_Min = new System.Windows.Forms.PictureBox();
            this.pict_Icon_Plus = new System.Windows.Forms.PictureBox();
            this.grid = new System.Windows.Forms.DataGridView();
            this.ColumnExpand = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Pick = new System.Windows.Forms.DataGridViewImageColumn();
            this.pict_Cancel = new System.Windows.Forms.PictureBox();
            this.panel_buttons = new System.Windows.Forms.Panel();
            this.pict_Delete = new System.Windows.Forms.PictureBox();
            this.pict_Add = new System.Windows.Forms.PictureBox();
            this.panel_Tools = new System.Windows.Forms.Panel();
            this.pict_Select = new System.Windows.Forms.PictureBox();
            this.pict_Scale = new System.Windows.Forms.PictureBox();
            this.pict_Move = new System.Windows.Forms.PictureBox();
            this.pict_Rotate = new System.Windows.Forms.PictureBox();
            this.pict_Pick = new System.Windows.Forms.PictureBox();
            this.pict_PickEnable = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Icon_Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Icon_Plus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Cancel)).BeginInit();
            this.panel_buttons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Delete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Add)).BeginInit();
            this.panel_Tools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Select)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Scale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Move)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Rotate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Pick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_PickEnable)).BeginInit();
            this.SuspendLayout();
            // 
            // pict_Icon_Min
            // 
            this.pict_Icon_Min.Image = ((System.Drawing.Image)(resources.GetObject("pict_Icon_Min.Image")));
            this.pict_Icon_Min.Location = new System.Drawing.Point(453, 0);
            this.pict_Icon_Min.Name = "pict_Icon_Min";
            this.pict_Icon_Min.Size = new System.Drawing.Size(16, 16);
            this.pict_Icon_Min.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Icon_Min.TabIndex = 42;
            this.pict_Icon_Min.TabStop = false;
            this.pict_Icon_Min.Visible = false;
            // 
            // pict_Icon_Plus
            // 
            this.pict_Icon_Plus.Image = ((System.Drawing.Image)(resources.GetObject("pict_Icon_Plus.Image")));
            this.pict_Icon_Plus.Location = new System.Drawing.Point(431, 0);
            this.pict_Icon_Plus.Name = "pict_Icon_Plus";
            this.pict_Icon_Plus.Size = new System.Drawing.Size(16, 16);
            this.pict_Icon_Plus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Icon_Plus.TabIndex = 41;
            this.pict_Icon_Plus.TabStop = false;
            this.pict_Icon_Plus.Visible = false;
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.ColumnHeadersVisible = false;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnExpand,
            this.Column_Name,
            this.Column_Value,
            this.Column_Pick});
            this.grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grid.GridColor = System.Drawing.Color.White;
            this.grid.Location = new System.Drawing.Point(4, 27);
            this.grid.Margin = new System.Windows.Forms.Padding(4);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.RowHeadersVisible = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grid.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.RowTemplate.Height = 20;
            this.grid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(495, 650);
            this.grid.TabIndex = 40;
            this.grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellClick);
            this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
            this.grid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellEndEdit);
            // 
            // ColumnExpand
            // 
            this.ColumnExpand.HeaderText = "";
            this.ColumnExpand.Name = "ColumnExpand";
            this.ColumnExpand.Width = 25;
            // 
            // Column_Name
            // 
            this.Column_Name.HeaderText = "Name";
            this.Column_Name.Name = "Column_Name";
            this.Column_Name.ReadOnly = true;
            this.Column_Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column_Name.Width = 220;
            // 
            // Column_Value
            // 
            this.Column_Value.HeaderText = "Value";
            this.Column_Value.Name = "Column_Value";
            this.Column_Value.Width = 80;
            // 
            // Column_Pick
            // 
            this.Column_Pick.HeaderText = "Pick";
            this.Column_Pick.Name = "Column_Pick";
            this.Column_Pick.Width = 25;
            // 
            // pict_Cancel
            // 
            this.pict_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("pict_Cancel.Image")));
            this.pict_Cancel.Location = new System.Drawing.Point(688, 318);
            this.pict_Cancel.Name = "pict_Cancel";
            this.pict_Cancel.Size = new System.Drawing.Size(65, 48);
            this.pict_Cancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Cancel.TabIndex = 44;
            this.pict_Cancel.TabStop = false;
            this.pict_Cancel.Click += new System.EventHandler(this.pict_Cancel_Click);
            // 
            // panel_buttons
            // 
            this.panel_buttons.Controls.Add(this.pict_Delete);
            this.panel_buttons.Controls.Add(this.pict_Add);
            this.panel_buttons.Location = new System.Drawing.Point(517, 388);
            this.panel_buttons.Name = "panel_buttons";
            this.panel_buttons.Size = new System.Drawing.Size(236, 53);
            this.panel_buttons.TabIndex = 45;
            // 
            // pict_Delete
            // 
            this.pict_Delete.Image = ((System.Drawing.Image)(resources.GetObject("pict_Delete.Image")));
            this.pict_Delete.Location = new System.Drawing.Point(168, 3);
            this.pict_Delete.Name = "pict_Delete";
            this.pict_Delete.Size = new System.Drawing.Size(65, 48);
            this.pict_Delete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Delete.TabIndex = 47;
            this.pict_Delete.TabStop = false;
            this.pict_Delete.Click += new System.EventHandler(this.pict_Delete_Click);
            // 
            // pict_Add
            // 
            this.pict_Add.Image = ((System.Drawing.Image)(resources.GetObject("pict_Add.Image")));
            this.pict_Add.Location = new System.Drawing.Point(99, 3);
            this.pict_Add.Name = "pict_Add";
            this.pict_Add.Size = new System.Drawing.Size(65, 48);
            this.pict_Add.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Add.TabIndex = 46;
            this.pict_Add.TabStop = false;
            this.pict_Add.Click += new System.EventHandler(this.pict_Add_Click);
            // 
            // panel_Tools
            // 
            this.panel_Tools.Controls.Add(this.pict_Select);
            this.panel_Tools.Controls.Add(this.pict_Scale);
            this.panel_Tools.Controls.Add(this.pict_Move);
            this.panel_Tools.Controls.Add(this.pict_Rotate);
            this.panel_Tools.Location = new System.Drawing.Point(518, 456);
            this.panel_Tools.Name = "panel_Tools";
            this.panel_Tools.Size = new System.Drawing.Size(234, 55);
            this.panel_Tools.TabIndex = 46;
            // 
            // pict_Select
            // 
            this.pict_Select.BackColor = System.Drawing.SystemColors.Control;
            this.pict_Select.Image = ((System.Drawing.Image)(resources.GetObject("pict_Select.Image")));
            this.pict_Select.Location = new System.Drawing.Point(3, 3);
            this.pict_Select.Name = "pict_Select";
            this.pict_Select.Size = new System.Drawing.Size(50, 49);
            this.pict_Select.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Select.TabIndex = 111;
            this.pict_Select.TabStop = false;
            this.pict_Select.Click += new System.EventHandler(this.pict_Select_Click);
            // 
            // pict_Scale
            // 
            this.pict_Scale.BackColor = System.Drawing.SystemColors.Control;
            this.pict_Scale.Image = ((System.Drawing.Image)(resources.GetObject("pict_Scale.Image")));
            this.pict_Scale.Location = new System.Drawing.Point(171, 3);
            this.pict_Scale.Name = "pict_Scale";
            this.pict_Scale.Size = new System.Drawing.Size(50, 49);
            this.pict_Scale.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Scale.TabIndex = 110;
            this.pict_Scale.TabStop = false;
            this.pict_Scale.Click += new System.EventHandler(this.pict_Scale_Click);
            // 
            // pict_Move
            // 
            this.pict_Move.BackColor = System.Drawing.SystemColors.Control;
            this.pict_Move.Image = ((System.Drawing.Image)(resources.GetObject("pict_Move.Image")));
            this.pict_Move.Location = new System.Drawing.Point(59, 3);
            this.pict_Move.Name = "pict_Move";
            this.pict_Move.Size = new System.Drawing.Size(50, 49);
            this.pict_Move.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Move.TabIndex = 109;
            this.pict_Move.TabStop = false;
            this.pict_Move.Click += new System.EventHandler(this.pict_Move_Click);
            // 
            // pict_Rotate
            // 
            this.pict_Rotate.BackColor = System.Drawing.SystemColors.Control;
            this.pict_Rotate.Image = ((System.Drawing.Image)(resources.GetObject("pict_Rotate.Image")));
            this.pict_Rotate.Location = new System.Drawing.Point(115, 3);
            this.pict_Rotate.Name = "pict_Rotate";
            this.pict_Rotate.Size = new System.Drawing.Size(50, 49);
            this.pict_Rotate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Rotate.TabIndex = 108;
            this.pict_Rotate.TabStop = false;
            this.pict_Rotate.Click += new System.EventHandler(this.pict_Rotate_Click);
            // 
            // pict_Pick
            // 
            this.pict_Pick.Image = ((System.Drawing.Image)(resources.GetObject("pict_Pick.Image")));
            this.pict_Pick.Location = new System.Drawing.Point(475, 0);
            this.pict_Pick.Name = "pict_Pick";
            this.pict_Pick.Size = new System.Drawing.Size(16, 16);
            this.pict_Pick.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Pick.TabIndex = 47;
            this.pict_Pick.TabStop = false;
            this.pict_Pick.Visible = false;
            // 
            // pict_PickEnable
            // 
            this.pict_PickEnable.Image = ((System.Drawing.Image)(resources.GetObject("pict_PickEnable.Image")));
            this.pict_PickEnable.Location = new System.Drawing.Point(497, 0);
            this.pict_PickEnable.Name = "pict_PickEnable";
            this.pict_PickEnable.Size = new System.Drawing.Size(16, 16);
            this.pict_PickEnable.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_PickEnable.TabIndex = 48;
            this.pict_PickEnable.TabStop = false;
            this.pict_PickEnable.Visible = false;
            // 
            // DrawWindowToolBoxProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pict_PickEnable);
            this.Controls.Add(this.pict_Pick);
            this.Controls.Add(this.panel_Tools);
            this.Controls.Add(this.pict_Cancel);
            this.Controls.Add(this.panel_buttons);
            this.Controls.Add(this.pict_Icon_Min);
            this.Controls.Add(this.pict_Icon_Plus);
            this.Controls.Add(this.grid);
            this.Name = "DrawWindowToolBoxProperties";
            this.Size = new System.Drawing.Size(771, 696);
            this.Resize += new System.EventHandler(this.DrawWindowToolBoxProperties_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pict_Icon_Min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Icon_Plus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Cancel)).EndInit();
            this.panel_buttons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pict_Delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Add)).EndInit();
            this.panel_Tools.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pict_Select)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Scale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Move)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Rotate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Pick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_PickEnable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox pict_Icon_Min;
        private System.Windows.Forms.PictureBox pict_Icon_Plus;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.PictureBox pict_Cancel;
        private System.Windows.Forms.Panel panel_buttons;
        private System.Windows.Forms.PictureBox pict_Delete;
        private System.Windows.Forms.PictureBox pict_Add;
        private System.Windows.Forms.Panel panel_Tools;
        private System.Windows.Forms.PictureBox pict_Select;
        private System.Windows.Forms.PictureBox pict_Scale;
        private System.Windows.Forms.PictureBox pict_Move;
        private System.Windows.Forms.PictureBox pict_Rotate;
        private System.Windows.Forms.PictureBox pict_Pick;
        private System.Windows.Forms.PictureBox pict_PickEnable;
        private System.Windows.Forms.DataGridViewImageColumn ColumnExpand;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Value;
        private System.Windows.Forms.DataGridViewImageColumn Column_Pick;
    }
}
