namespace DXFConversion.UserControls
{
    partial class DrawWindowSnapBox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawWindowSnapBox));
            this.pict_EndOf = new System.Windows.Forms.PictureBox();
            this.pict_Center = new System.Windows.Forms.PictureBox();
            this.pict_Middle = new System.Windows.Forms.PictureBox();
            this.pict_Intersection = new System.Windows.Forms.PictureBox();
            this.LayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pict_EndOf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Center)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Middle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Intersection)).BeginInit();
            this.LayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pict_EndOf
            // 
            this.pict_EndOf.BackColor = System.Drawing.Color.White;
            this.pict_EndOf.Image = ((System.Drawing.Image)(resources.GetObject("pict_EndOf.Image")));
            this.pict_EndOf.Location = new System.Drawing.Point(0, 0);
            this.pict_EndOf.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pict_EndOf.Name = "pict_EndOf";
            this.pict_EndOf.Size = new System.Drawing.Size(65, 48);
            this.pict_EndOf.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_EndOf.TabIndex = 30;
            this.pict_EndOf.TabStop = false;
            this.pict_EndOf.Click += new System.EventHandler(this.pict_EndOf_Click);
            // 
            // pict_Center
            // 
            this.pict_Center.BackColor = System.Drawing.Color.White;
            this.pict_Center.Image = ((System.Drawing.Image)(resources.GetObject("pict_Center.Image")));
            this.pict_Center.Location = new System.Drawing.Point(67, 50);
            this.pict_Center.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pict_Center.Name = "pict_Center";
            this.pict_Center.Size = new System.Drawing.Size(65, 48);
            this.pict_Center.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Center.TabIndex = 33;
            this.pict_Center.TabStop = false;
            this.pict_Center.Click += new System.EventHandler(this.pict_Center_Click);
            // 
            // pict_Middle
            // 
            this.pict_Middle.BackColor = System.Drawing.Color.White;
            this.pict_Middle.Image = ((System.Drawing.Image)(resources.GetObject("pict_Middle.Image")));
            this.pict_Middle.Location = new System.Drawing.Point(67, 0);
            this.pict_Middle.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pict_Middle.Name = "pict_Middle";
            this.pict_Middle.Size = new System.Drawing.Size(65, 48);
            this.pict_Middle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Middle.TabIndex = 32;
            this.pict_Middle.TabStop = false;
            this.pict_Middle.Click += new System.EventHandler(this.pict_Middle_Click);
            // 
            // pict_Intersection
            // 
            this.pict_Intersection.BackColor = System.Drawing.Color.White;
            this.pict_Intersection.Image = ((System.Drawing.Image)(resources.GetObject("pict_Intersection.Image")));
            this.pict_Intersection.Location = new System.Drawing.Point(0, 50);
            this.pict_Intersection.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pict_Intersection.Name = "pict_Intersection";
            this.pict_Intersection.Size = new System.Drawing.Size(65, 48);
            this.pict_Intersection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Intersection.TabIndex = 31;
            this.pict_Intersection.TabStop = false;
            this.pict_Intersection.Click += new System.EventHandler(this.pict_Intersection_Click);
            // 
            // LayoutPanel
            // 
            this.LayoutPanel.Controls.Add(this.pict_EndOf);
            this.LayoutPanel.Controls.Add(this.pict_Middle);
            this.LayoutPanel.Controls.Add(this.pict_Intersection);
            this.LayoutPanel.Controls.Add(this.pict_Center);
            this.LayoutPanel.Location = new System.Drawing.Point(139, 69);
            this.LayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.LayoutPanel.Name = "LayoutPanel";
            this.LayoutPanel.Size = new System.Drawing.Size(135, 101);
            this.LayoutPanel.TabIndex = 34;
            // 
            // DrawWindowSnapBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutPanel);
            this.Name = "DrawWindowSnapBox";
            this.Size = new System.Drawing.Size(716, 482);
            this.Resize += new System.EventHandler(this.DrawWindowSnapBox_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pict_EndOf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Center)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Middle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Intersection)).EndInit();
            this.LayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pict_EndOf;
        private System.Windows.Forms.PictureBox pict_Center;
        private System.Windows.Forms.PictureBox pict_Middle;
        private System.Windows.Forms.PictureBox pict_Intersection;
        private System.Windows.Forms.FlowLayoutPanel LayoutPanel;
    }
}
