namespace CommonToolsLibrary.Winforms.UserControls
{
    partial class UC_ObjectBox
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

        private void InitializeComponent()
        {
            this.pictBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictBox
            // 
            this.pictBox.Location = new System.Drawing.Point(69, 79);
            this.pictBox.Name = "pictBox";
            this.pictBox.Size = new System.Drawing.Size(450, 325);
            this.pictBox.TabIndex = 0;
            this.pictBox.TabStop = false;
            this.pictBox.Resize += new System.EventHandler(this.pictBox_Resize);
            // 
            // UC_ObjectBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictBox);
            this.Name = "UC_ObjectBox";
            this.Size = new System.Drawing.Size(583, 462);
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pictBox;
    }
}
