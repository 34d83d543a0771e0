/*
 * Palette of four drawing tools. Clicking a picture builds a new line, arc, circle or rectangle
 * tool object and passes it to the properties panel held in ToolBoxProperties; until that panel is
 * assigned, clicks do nothing.
 */
using System;
using System.Windows.Forms;

namespace DXFConversion.UserControls
{
    public partial class DrawWindowToolBox : UserControl
    {
        #region Constructor

        public DrawWindowToolBox()
        {
            InitializeComponent();
        }

        #endregion Constructor

        /// <summary>
        /// Set by the host; while it is null, every picture click returns at once.
        /// </summary>
        public DrawWindowToolBoxProperties ToolBoxProperties { get; set; }

        #region Pictures Events

        private void pict_Line_Click(object sender, EventArgs e)
        {
            if (ToolBoxProperties == null) return;
            // A fresh object is made on each click, so settings from an earlier selection are not
            // carried over.
            ToolBoxProperties.SetSelectedObject(new Classes.ToolBox_Line(), true);
        }

        private void pict_Arc_Click(object sender, EventArgs e)
        {
            if (ToolBoxProperties==null) return;
            ToolBoxProperties.SetSelectedObject(new Classes.ToolBox_Arc(), true);
        }

        private void pict_Circle_Click(object sender, EventArgs e)
        {
            if (ToolBoxProperties == null) return;
            ToolBoxProperties.SetSelectedObject(new Classes.ToolBox_Circle(), true);
        }

        private void pict_Rectangle_Click(object sender, EventArgs e)
        {
            if (ToolBoxProperties == null) return;
            ToolBoxProperties.SetSelectedObject(new Classes.ToolBox_Rectangle(), true);
        }

        #endregion Pictures Events
    }
}
