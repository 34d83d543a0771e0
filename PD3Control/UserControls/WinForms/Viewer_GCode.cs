/*
 * Lists a G-code file, keeps the line the controller is running selected, and reports clicked
 * lines to subscribers. SetGCodeFile or the connected control's start event supplies the file
 * name. The next Update loads that file once, then selects the line whose N number equals
 * Status.ActualLineNr. Clicking a motion line rebuilds its geometric entity from a start point
 * found in earlier lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DXFConversion.Entities;

namespace PD3Control.UserControls.WinForms
{
    public partial class Viewer_GCode : UserControl
    {
        PD3Control baseControl=null;

        string exportFileName = "";
        string gCodeFileName = "";
        /// <summary>
        /// Index where the search in Update starts; SetGCodeFile and OnStart reset it to 0.
        /// </summary>
        int lastLine = 0;

        public Viewer_GCode()
        {
            InitializeComponent();
        }

        private void Viewer_GCode_Resize(object sender, EventArgs e)
        {
            GCodeList.Left = 0;
            GCodeList.Top = 0;
            GCodeList.Width=this.Width;
            GCodeList.Height=this.Height;
        }

        /// <summary>
        /// These hide rather than override the base properties, so the list is recoloured only when
        /// the property is set through a Viewer_GCode reference.
        /// </summary>
        public Color BackColor
        {
            get { return base.BackColor;  }
            set { GCodeList.BackColor=value; base.BackColor=value; }
        }
        public Color ForeColor
        {
            get { return base.ForeColor; }
            set { GCodeList.ForeColor = value; base.ForeColor = value; }
        }

        public delegate void delegateOnSelectedObjectChanged(EntityBase selectedObject);
        public delegate void delegateOnSelectedLineChanged(string selectedLine);
        public event delegateOnSelectedObjectChanged OnSelectedObjectChanged;
        public event delegateOnSelectedLineChanged OnSelectedLineChanged;

        public void ConnectTo(PD3Control pd3Control)
        {
            // Unsubscribing from the previous control first leaves one start handler per
            // connection; passing null just disconnects.
            if (baseControl != null) baseControl.OnStartEvent -= OnStart;
            baseControl = pd3Control;
            if (baseControl != null) baseControl.OnStartEvent += OnStart;
        }

        public void SetGCodeFile(string gcodefile)
        {
            gCodeFileName=gcodefile;
            lastLine=0;
        }

        public void Update()
        {
            if (baseControl == null) return;

            // Update may be called from another thread; it then requeues itself on the UI thread
            // with BeginInvoke and returns at once.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(Update), new object[] { });
                return;
            }
            if (!string.IsNullOrEmpty(gCodeFileName))
            {
                GCodeList.Items.Clear();
                if (File.Exists(gCodeFileName))
                {
                    string[] exportLines = File.ReadAllLines(gCodeFileName);
                    GCodeList.Items.AddRange(exportLines);
                }
                // Clearing the name makes the load happen once; later calls only move the
                // selection. A missing file leaves the list empty.
                gCodeFileName = "";
            }
            for (int i = lastLine; i < GCodeList.Items.Count; i++)
            {
                string line = (string)GCodeList.Items[i];
                
                if (line.StartsWith(string.Format("N{0} ", baseControl.Status.ActualLineNr)))
                {
                    if (GCodeList.SelectedIndex != i)
                    {
                        // Selecting an item about half a page further down first scrolls the list;
                        // selecting i then leaves it near the middle. E.g. height 225 and item
                        // height 13 give 17 rows, so i = 40 selects 48, then 40.
                        int itemsVisible = GCodeList.Height / GCodeList.ItemHeight;
                        GCodeList.SelectedIndex = Math.Min(i + (itemsVisible / 2), GCodeList.Items.Count - 1);
                        GCodeList.SelectedIndex = i;
                    }
                    break;
                }
            }
        }

        private void OnStart(string exportfile, string gcodefile)
        {
            exportFileName=exportfile;
            gCodeFileName=gcodefile;
            lastLine=0;
        }

        private void GCodeList_MouseClick(object sender, MouseEventArgs e)
        {
            if (GCodeList.SelectedIndex < 0) return;
            // message line changed
            OnSelectedLineChanged?.Invoke((string)GCodeList.SelectedItem);
            // convert line to entity for calculator
            if (OnSelectedObjectChanged != null)
            {
                DXFDataConversionFunctions gcode=new DXFDataConversionFunctions();

                int nPreviousPointerPosition = GCodeList.SelectedIndex;
                
                EntityBase obj = null;
                string line = (string)GCodeList.Items[nPreviousPointerPosition];
                // Only G1, G2 and G3 lines become entities; for any other line subscribers receive
                // null.
                if (gcode.IsMotionLine(line))
                {
                    // Negative infinity marks a coordinate not yet found. The loop walks back
                    // through earlier motion lines and takes X and Y separately from the nearest
                    // line that has each. E.g. clicking N3 after "N1 G1 X10 Y5" and "N2 G1 X20"
                    // gives the start point (20, 5).
                    double lastX = double.NegativeInfinity;
                    double lastY = double.NegativeInfinity;
                    // Z starts at 0, and the conversion treats positions as absolute.
                    double lastZ = 0;
                    bool bRelative = false;
                    while(nPreviousPointerPosition>0)
                    {
                        nPreviousPointerPosition--;
                        string prevLine=(string)GCodeList.Items[nPreviousPointerPosition];
                        if (gcode.IsMotionLine(prevLine))
                        {
                            double x;
                            if (double.IsInfinity(lastX)) if (gcode.GetGCodeDoubleValue(prevLine, "X", out x)) lastX = x;
                            if (double.IsInfinity(lastY)) if (gcode.GetGCodeDoubleValue(prevLine, "Y", out x)) lastY = x;
                            if (!double.IsInfinity(lastX) && !double.IsInfinity(lastY)) break;
                        }
                    }
                    // If no earlier line supplies both X and Y, the object event is not raised at
                    // all.
                    if (double.IsInfinity(lastX) || double.IsInfinity(lastY)) return;
                    obj = gcode.GCodeToEntity(line, ref bRelative, ref lastX, ref lastY, ref lastZ);

                }
                OnSelectedObjectChanged?.Invoke(obj);
            }
        }
    }
}
