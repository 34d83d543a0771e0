namespace CommonToolsLibrary.Winforms.UserControls
{
    partial class UC_LibraryOverview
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
            this.lst_Libs = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lst_Libs
            // 
            this.lst_Libs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lst_Libs.FormattingEnabled = true;
            this.lst_Libs.Location = new System.Drawing.Point(0, 0);
            this.lst_Libs.Name = "lst_Libs";
            this.lst_Libs.Size = new System.Drawing.Size(120, 132);
            this.lst_Libs.TabIndex = 0;
            this.lst_Libs.DoubleClick += new System.EventHandler(this.lst_Libs_DoubleClick);
            // 
            // UC_LibraryOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lst_Libs);
            this.Name = "UC_LibraryOverview";
            this.Size = new System.Drawing.Size(120, 132);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox lst_Libs;
    }
}
