using System.ComponentModel;

namespace DXFConversion.UserControls
{
    partial class DrawWindowZoom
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DrawWindowZoom));
            ScaleBar = new System.Windows.Forms.TrackBar();
            panel_Buttons = new System.Windows.Forms.Panel();
            pict_Measure = new MyPictureBox();
            pict_Pan = new MyPictureBox();
            pict_Center = new MyPictureBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();

            ((System.ComponentModel.ISupportInitialize)ScaleBar).BeginInit();
            panel_Buttons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pict_Measure).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pict_Pan).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pict_Center).BeginInit();
            tableLayoutPanel1.SuspendLayout();

            this.SuspendLayout();
            // 
            // ScaleBar
            // 
            this.ScaleBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScaleBar.LargeChange = 100;
            this.ScaleBar.Location = new System.Drawing.Point(3, 3);
            this.ScaleBar.Maximum = 5000;
            this.ScaleBar.Minimum = 10;
            this.ScaleBar.Name = "ScaleBar";
            this.ScaleBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.ScaleBar.Size = new System.Drawing.Size(42, 341);
            this.ScaleBar.SmallChange = 20;
            this.ScaleBar.TabIndex = 62;
            this.ScaleBar.TickFrequency = 100;
            this.ScaleBar.Value = 10;
            // 
            // panel_Buttons
            // 
            this.panel_Buttons.AutoSize = true;
            this.panel_Buttons.Controls.Add(this.pict_Measure);
            this.panel_Buttons.Controls.Add(this.pict_Pan);
            this.panel_Buttons.Controls.Add(this.pict_Center);
            this.panel_Buttons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Buttons.Location = new System.Drawing.Point(3, 350);
            this.panel_Buttons.Name = "panel_Buttons";
            this.panel_Buttons.Size = new System.Drawing.Size(42, 132);
            this.panel_Buttons.TabIndex = 63;
            // 
            // pict_Measure
            // 
            this.pict_Measure.BackColor = System.Drawing.SystemColors.Control;
            this.pict_Measure.Image = ((System.Drawing.Image)(resources.GetObject("pict_Measure.Image")));
            this.pict_Measure.Location = new System.Drawing.Point(0, 90);
            this.pict_Measure.Name = "pict_Measure";
            this.pict_Measure.Size = new System.Drawing.Size(42, 39);
            this.pict_Measure.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Measure.TabIndex = 61;
            this.pict_Measure.TabStop = false;
            this.pict_Measure.Click += new System.EventHandler(this.pict_Measure_Click);
            // 
            // pict_Pan
            // 
            this.pict_Pan.BackColor = System.Drawing.SystemColors.Control;
            this.pict_Pan.Image = ((System.Drawing.Image)(resources.GetObject("pict_Pan.Image")));
            this.pict_Pan.Location = new System.Drawing.Point(0, 45);
            this.pict_Pan.Name = "pict_Pan";
            this.pict_Pan.Size = new System.Drawing.Size(42, 39);
            this.pict_Pan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Pan.TabIndex = 60;
            this.pict_Pan.TabStop = false;
            this.pict_Pan.Click += new System.EventHandler(this.pict_Pan_Click);
            // 
            // pict_Center
            // 
            this.pict_Center.Image = ((System.Drawing.Image)(resources.GetObject("pict_Center.Image")));
            this.pict_Center.Location = new System.Drawing.Point(0, 0);
            this.pict_Center.Name = "pict_Center";
            this.pict_Center.Size = new System.Drawing.Size(42, 39);
            this.pict_Center.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pict_Center.TabIndex = 59;
            this.pict_Center.TabStop = false;
            this.pict_Center.Click += new System.EventHandler(this.pict_Center_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.ScaleBar, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel_Buttons, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(48, 485);
            this.tableLayoutPanel1.TabIndex = 64;
            // 
            // DrawWindowZoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DrawWindowZoom";
            this.Size = new System.Drawing.Size(48, 485);
            this.Resize += new System.EventHandler(this.DrawWindowZoom_Resize);
            ((System.ComponentModel.ISupportInitialize)ScaleBar).EndInit();
            panel_Buttons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pict_Measure).EndInit();
            ((System.ComponentModel.ISupportInitialize)pict_Pan).EndInit();
            ((System.ComponentModel.ISupportInitialize)pict_Center).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private MyPictureBox pict_Measure;
        private MyPictureBox pict_Pan;
        private MyPictureBox pict_Center;
        private System.Windows.Forms.TrackBar ScaleBar;
        private System.Windows.Forms.Panel panel_Buttons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
