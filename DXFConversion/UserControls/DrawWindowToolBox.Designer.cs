using System.ComponentModel;

namespace DXFConversion.UserControls
{
    partial class DrawWindowToolBox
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DrawWindowToolBox));
            this.pict_Line = new System.Windows.Forms.PictureBox();
            this.pict_Arc = new System.Windows.Forms.PictureBox();
            this.pict_Rectangle = new System.Windows.Forms.PictureBox();
            this.pict_Circle = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Arc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Rectangle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Circle)).BeginInit();

            this.SuspendLayout();
            // 
            // pict_Line
            // 
            this.pict_Line.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pict_Line.Image = ((System.Drawing.Image)(resources.GetObject("pict_Line.Image")));
            this.pict_Line.Location = new System.Drawing.Point(0, 3);
            this.pict_Line.Name = "pict_Line";
            this.pict_Line.Size = new System.Drawing.Size(65, 48);
            this.pict_Line.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Line.TabIndex = 26;
            this.pict_Line.TabStop = false;
            this.pict_Line.Click += new System.EventHandler(this.pict_Line_Click);
            // 
            // pict_Arc
            // 
            this.pict_Arc.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pict_Arc.Image = ((System.Drawing.Image)(resources.GetObject("pict_Arc.Image")));
            this.pict_Arc.Location = new System.Drawing.Point(0, 57);
            this.pict_Arc.Name = "pict_Arc";
            this.pict_Arc.Size = new System.Drawing.Size(65, 48);
            this.pict_Arc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Arc.TabIndex = 27;
            this.pict_Arc.TabStop = false;
            this.pict_Arc.Click += new System.EventHandler(this.pict_Arc_Click);
            // 
            // pict_Rectangle
            // 
            this.pict_Rectangle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pict_Rectangle.Image = ((System.Drawing.Image)(resources.GetObject("pict_Rectangle.Image")));
            this.pict_Rectangle.Location = new System.Drawing.Point(71, 57);
            this.pict_Rectangle.Name = "pict_Rectangle";
            this.pict_Rectangle.Size = new System.Drawing.Size(65, 48);
            this.pict_Rectangle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Rectangle.TabIndex = 29;
            this.pict_Rectangle.TabStop = false;
            this.pict_Rectangle.Click += new System.EventHandler(this.pict_Rectangle_Click);
            // 
            // pict_Circle
            // 
            this.pict_Circle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pict_Circle.Image = ((System.Drawing.Image)(resources.GetObject("pict_Circle.Image")));
            this.pict_Circle.Location = new System.Drawing.Point(71, 3);
            this.pict_Circle.Name = "pict_Circle";
            this.pict_Circle.Size = new System.Drawing.Size(65, 48);
            this.pict_Circle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Circle.TabIndex = 28;
            this.pict_Circle.TabStop = false;
            this.pict_Circle.Click += new System.EventHandler(this.pict_Circle_Click);
            // 
            // DrawWindowToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pict_Line);
            this.Controls.Add(this.pict_Rectangle);
            this.Controls.Add(this.pict_Circle);
            this.Controls.Add(this.pict_Arc);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "DrawWindowToolBox";
            this.Size = new System.Drawing.Size(138, 108);
            ((System.ComponentModel.ISupportInitialize)(this.pict_Line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Arc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Rectangle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Circle)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.PictureBox pict_Line;
        private System.Windows.Forms.PictureBox pict_Arc;
        private System.Windows.Forms.PictureBox pict_Rectangle;
        private System.Windows.Forms.PictureBox pict_Circle;
    }
}
