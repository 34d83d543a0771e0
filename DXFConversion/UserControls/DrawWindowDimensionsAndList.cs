/*
 * Holds two serializable records that describe a dimension and can clone themselves, plus two grid
 * controls and a form that list drawing data. DrawWindowList shows one row per non-null entry of
 * DrawWindow.FigureInformation and keeps that entry in the row's Tag. Edits to its Enabled and
 * Mode cells write back to the entry and redraw, and row selection is passed on to
 * DrawWindow.SelectFigures. Its button column opens a DrawWindowFigureListForm for that entry's
 * Figure, showing one row per entity. Selecting an entity there passes through two delegates to
 * DrawWindow.SelectEntity as a pair of figure index and entity index. Both lists rebuild their
 * rows in RefreshList under a busy flag, and lay out their columns again on every resize.
 */
using CommonToolsLibrary;
using DXFConversion.Entities;
using DXFConversion.Entities.Extensions;
using DXFConversion.UserControls;
using Microsoft.VisualBasic.PowerPacks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using WinTouch;


namespace DXFConversion.UserControls
{
    /// <summary>
    /// Places a dimension item in one of two ways, chosen by Type: as a relative distance or as an
    /// absolute point. Each constructor sets only one of the two values, so the other keeps its
    /// default of 0 or null.
    /// </summary>
    [Serializable]
    public class DimensionPosition
    {
        public DimensionPosition(ET_DimensionPositionType type, double distance)
        {
            Type = type;
            RelativeDistance = distance;
        }
        public DimensionPosition(ET_DimensionPositionType type, Point position)
        {
            Type = type;
            Position = position;
        }

        public ET_DimensionPositionType Type { get; set; }
        public double RelativeDistance { get; set; }
        public Point Position { get; set; }

        /// <summary>
        /// MemberwiseClone copies every field, and Position is then cloned so the copy doesn't
        /// share the point with the source. When Position is null, the copy keeps null.
        /// </summary>
        public DimensionPosition Clone()
        {
            DimensionPosition p = (DimensionPosition)this.MemberwiseClone();
            if (Position != null)
                p.Position = Position.Clone();
            return p;
        }
    }

    /// <summary>
    /// Describes one dimension: its type, three points, text with its position and angle, an
    /// untyped Figure object and a drawing style.
    /// </summary>
    [Serializable]
    public class StandardDimensionInformation
    {
        public StandardDimensionInformation(ET_DimensionType dimType)
        {
            Type = dimType;
        }

        /// <summary>
        /// Chains to the one-argument constructor so Type is set first. P0, Text, TextPosition,
        /// Figure and Style stay null until assigned.
        /// </summary>
        public StandardDimensionInformation(ET_DimensionType dimType, Point p1, Point p2) : this(dimType)
        {
            P1 = p1;
            P2 = p2;
        }

        public ET_DimensionType Type { get; set; }
        public Point P1 { get; set; }
        public Point P2 { get; set; }
        public Point P0 { get; set; }
        public string Text { get; set; }
        public DimensionPosition TextPosition { get; set; }
        public double TextAngle { get; set; }
        public Object Figure { get; set; }

        public DrawWindow.DimensionStyle Style { get; set; }

        /// <summary>
        /// TextPosition and Style are cloned so each copy owns them. P0, P1, P2 and Figure are
        /// copied by reference and stay shared with the source.
        /// </summary>
        public StandardDimensionInformation Clone()
        {
            StandardDimensionInformation c = (StandardDimensionInformation)MemberwiseClone();
            c.TextPosition = TextPosition.Clone();
            if (Style != null)
                c.Style = Style.Clone();
            return c;
        }

    }



    /// <summary>
    /// Read-only grid of a Figure's entities, with one row per entity. The grid is
    /// EditProgrammatically, so users select rows but never type into cells.
    /// </summary>
    public class DrawFigureList : UserControl
    {
        /// <summary>
        /// Set only while RefreshList rebuilds rows.
        /// </summary>
        private bool refreshListBusy = false;
        // Events    
        public delegate void delegateFigureListSelectionChanged(int index);

        // Public delegates with methods for each event
        public delegateFigureListSelectionChanged SelectionChanged = null;

        /// <summary>
        /// The column field names do not match their header texts. Code addresses cells by index 0
        /// to 12, in the order the columns are added in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Nr;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Color;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Mode;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_EndX;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_EndY;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_CenterX;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_CenterY;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Radius;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_StartAngle;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_EndAngle;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Length;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Colors;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Resize is called once by hand so the columns get their widths for the designer size
        /// before any Resize event fires.
        /// </summary>
        public DrawFigureList()
        {
            InitializeComponent();
            DrawFigureList_Resize(null, null);
        }
        private void DrawFigureList_Resize(System.Object sender, System.EventArgs e)
        {
            grid.Left = 0;
            grid.Top = 0;
            grid.Width = this.Width;
            grid.Height = this.Height;

            // Column 0 is fixed at 30 px and the other 12 columns split the rest evenly. For
            // example, width 1523 gives (1523 - 30) / 12 = 124 px each. Integer division drops the
            // last 5 px.
            grid.Columns[0].Width = 30;

            int w = (grid.Width - grid.Columns[0].Width) / (grid.ColumnCount - 1);
            for (int i = 1; i < grid.ColumnCount; i++)
            {
                grid.Columns[i].Width = w;
            }
        }

        /// <summary>
        /// Must be set before RefreshList, which returns early while it is null. Assigning it does
        /// not rebuild the rows by itself.
        /// </summary>
        public DXFConversion.Entities.Figure figure { get; set; }

        public void RefreshList()
        {
            if (figure == null)
                return;
            if (!License.CheckLicense())
                return;

            // Guard against re-entry while the rows are being rebuilt. The method also returns
            // silently when there is no figure or no license.
            if (refreshListBusy)
                return;
            refreshListBusy = true;

            // Rows are rebuilt from scratch, so the row count always equals figure.Entities.Count
            // after a full refresh.
            grid.Rows.Clear();
            for (int i = 0; i < figure.Entities.Count; i++)
            {
                int r = grid.Rows.Add();
                // The row index equals the index in figure.Entities, so the index raised through
                // SelectionChanged identifies the entity.
                grid.Rows[r].Cells[0].Value = i.ToString();
                // Line is tested before Arc. Any other entity type gets only its number and
                // "Unknown", with every other cell empty.
                if (figure.Entities[i] is Line)
                {
                    Line l = figure.Entities[i] as Line;
                    grid.Rows[r].Cells[1].Value = "Line";
                    // Cells are filled by position, not by column name. Cells 2 to 5 sit under the
                    // "Start X", "Start Y", "End X" and "End Y" headers, whatever the column
                    // fields are called.
                    grid.Rows[r].Cells[2].Value = l.Start.X.ToString("0.000");
                    grid.Rows[r].Cells[3].Value = l.Start.Y.ToString("0.000");
                    grid.Rows[r].Cells[4].Value = l.End.X.ToString("0.000");
                    grid.Rows[r].Cells[5].Value = l.End.Y.ToString("0.000");
                    // A line has a single angle, so it goes in both angle cells. The centre and
                    // radius cells stay empty for lines.
                    grid.Rows[r].Cells[9].Value = l.Angle().ToString("0.000");
                    grid.Rows[r].Cells[10].Value = l.Angle().ToString("0.000");
                    // Values use the "0.000" format, so 12.5 shows as "12.500" and 1.23456 as
                    // "1.235". The decimal separator follows the current culture.
                    grid.Rows[r].Cells[11].Value = l.Length().ToString("0.000");
                    grid.Rows[r].Cells[12].Value = l.Color.ToString();
                }
                else if (figure.Entities[i] is Arc)
                {
                    Arc a = figure.Entities[i] as Arc;
                    // ClockWise only chooses the label. The angles shown are StartAngle and
                    // EndAngle as stored on the arc.
                    if (a.ClockWise)
                        grid.Rows[r].Cells[1].Value = "Arc CW";
                    else
                        grid.Rows[r].Cells[1].Value = "Arc CCW";
                    grid.Rows[r].Cells[2].Value = a.Start.X.ToString("0.000");
                    grid.Rows[r].Cells[3].Value = a.Start.Y.ToString("0.000");
                    grid.Rows[r].Cells[4].Value = a.End.X.ToString("0.000");
                    grid.Rows[r].Cells[5].Value = a.End.Y.ToString("0.000");
                    grid.Rows[r].Cells[6].Value = a.Center.X.ToString("0.000");
                    grid.Rows[r].Cells[7].Value = a.Center.Y.ToString("0.000");
                    grid.Rows[r].Cells[8].Value = a.Radius.ToString("0.000");
                    grid.Rows[r].Cells[9].Value = a.StartAngle.ToString("0.000");
                    grid.Rows[r].Cells[10].Value = a.EndAngle.ToString("0.000");
                    grid.Rows[r].Cells[11].Value = a.Length().ToString("0.000");
                    grid.Rows[r].Cells[12].Value = a.Color.ToString();
                }
                else
                {
                    grid.Rows[r].Cells[1].Value = "Unknown";
                }
            }
            refreshListBusy = false;
        }

        /// <summary>
        /// With FullRowSelect, the first selected row's index is the entity index, because
        /// RefreshList writes rows in entity order.
        /// </summary>
        private void grid_SelectionChanged(System.Object sender, System.EventArgs e)
        {
            if (grid.SelectedRows.Count > 0)
                SelectionChanged(grid.SelectedRows[0].Index);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the 13 text columns and disables adding, deleting and resizing rows. It also
        /// wires the grid's SelectionChanged and the control's Resize handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle cellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle cellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid = new System.Windows.Forms.DataGridView();
            this.DataGridViewColumn_Nr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Color = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Mode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_EndX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_EndY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_CenterX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_CenterY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Radius = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_StartAngle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_EndAngle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Length = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Colors = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataGridViewColumn_Nr,
            this.DataGridViewColumn_Name,
            this.DataGridViewColumn_Color,
            this.DataGridViewColumn_Mode,
            this.DataGridViewColumn_EndX,
            this.DataGridViewColumn_EndY,
            this.DataGridViewColumn_CenterX,
            this.DataGridViewColumn_CenterY,
            this.DataGridViewColumn_Radius,
            this.DataGridViewColumn_StartAngle,
            this.DataGridViewColumn_EndAngle,
            this.DataGridViewColumn_Length,
            this.DataGridViewColumn_Colors});
            cellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            cellStyle1.BackColor = System.Drawing.SystemColors.Window;
            cellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            cellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.DefaultCellStyle = cellStyle1;
            this.grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grid.Location = new System.Drawing.Point(26, 21);
            this.grid.Margin = new System.Windows.Forms.Padding(4);
            this.grid.Name = "grid";
            this.grid.RowHeadersVisible = false;
            cellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grid.RowsDefaultCellStyle = cellStyle2;
            this.grid.RowTemplate.Height = 35;
            this.grid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(1349, 463);
            this.grid.TabIndex = 36;
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            // 
            // DataGridViewColumn_Nr
            // 
            this.DataGridViewColumn_Nr.HeaderText = "";
            this.DataGridViewColumn_Nr.Name = "DataGridViewColumn_Nr";
            // 
            // DataGridViewColumn_Name
            // 
            this.DataGridViewColumn_Name.HeaderText = "Type";
            this.DataGridViewColumn_Name.Name = "DataGridViewColumn_Name";
            this.DataGridViewColumn_Name.ReadOnly = true;
            this.DataGridViewColumn_Name.Width = 250;
            // 
            // DataGridViewColumn_Color
            // 
            this.DataGridViewColumn_Color.HeaderText = "Start X";
            this.DataGridViewColumn_Color.Name = "DataGridViewColumn_Color";
            this.DataGridViewColumn_Color.ReadOnly = true;
            // 
            // DataGridViewColumn_Mode
            // 
            this.DataGridViewColumn_Mode.HeaderText = "Start Y";
            this.DataGridViewColumn_Mode.Name = "DataGridViewColumn_Mode";
            this.DataGridViewColumn_Mode.ReadOnly = true;
            this.DataGridViewColumn_Mode.Width = 80;
            // 
            // DataGridViewColumn_EndX
            // 
            this.DataGridViewColumn_EndX.HeaderText = "End X";
            this.DataGridViewColumn_EndX.Name = "DataGridViewColumn_EndX";
            // 
            // DataGridViewColumn_EndY
            // 
            this.DataGridViewColumn_EndY.HeaderText = "End Y";
            this.DataGridViewColumn_EndY.Name = "DataGridViewColumn_EndY";
            // 
            // DataGridViewColumn_CenterX
            // 
            this.DataGridViewColumn_CenterX.HeaderText = "Center X";
            this.DataGridViewColumn_CenterX.Name = "DataGridViewColumn_CenterX";
            // 
            // DataGridViewColumn_CenterY
            // 
            this.DataGridViewColumn_CenterY.HeaderText = "Center Y";
            this.DataGridViewColumn_CenterY.Name = "DataGridViewColumn_CenterY";
            // 
            // DataGridViewColumn_Radius
            // 
            this.DataGridViewColumn_Radius.HeaderText = "Radius";
            this.DataGridViewColumn_Radius.Name = "DataGridViewColumn_Radius";
            // 
            // DataGridViewColumn_StartAngle
            // 
            this.DataGridViewColumn_StartAngle.HeaderText = "Start Angle";
            this.DataGridViewColumn_StartAngle.Name = "DataGridViewColumn_StartAngle";
            // 
            // DataGridViewColumn_EndAngle
            // 
            this.DataGridViewColumn_EndAngle.HeaderText = "End Angle";
            this.DataGridViewColumn_EndAngle.Name = "DataGridViewColumn_EndAngle";
            // 
            // DataGridViewColumn_Length
            // 
            this.DataGridViewColumn_Length.HeaderText = "Length";
            this.DataGridViewColumn_Length.Name = "DataGridViewColumn_Length";
            // 
            // DataGridViewColumn_Colors
            // 
            this.DataGridViewColumn_Colors.HeaderText = "Color";
            this.DataGridViewColumn_Colors.Name = "DataGridViewColumn_Colors";
            // 
            // DrawFigureList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "DrawFigureList";
            this.Size = new System.Drawing.Size(1523, 582);
            this.Resize += new System.EventHandler(this.DrawFigureList_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Non-modal window that hosts a DrawFigureList for one figure and forwards its row selection
    /// through this form's own SelectionChanged delegate.
    /// </summary>
    public class DrawWindowFigureListForm : System.Windows.Forms.Form
    {
        // Events    
        public delegate void delegateFigureListSelectionChanged(int index);

        // Public delegates with methods for each event
        public delegateFigureListSelectionChanged SelectionChanged = null;


        private DrawFigureList FigureList;
        private System.Windows.Forms.Timer timerBringToFront;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The handler is attached and the figure assigned before RefreshList, because RefreshList
        /// returns without rows while figure is null.
        /// </summary>
        public DrawWindowFigureListForm(DXFConversion.Entities.Figure figure)
        {
            InitializeComponent();
            FigureList.SelectionChanged += new DrawFigureList.delegateFigureListSelectionChanged(FigureListSelectionChanged);
            FigureList.figure = figure;
            FigureList.RefreshList();
            // Every 500 ms the non-modal form is brought to the front again, for as long as it
            // stays open.
            timerBringToFront.Enabled = true;

            // Filling the form makes the inner control resize with it, and its Resize handler then
            // spreads the columns over the new width.
            FigureList.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// Passes the entity index on unchanged. The subscriber adds the figure index itself.
        /// </summary>
        private void FigureListSelectionChanged(int index)
        {
            SelectionChanged(index);
        }


        private void timerBringToFront_Tick(System.Object sender, System.EventArgs e)
        {
            this.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The timer is created in components, so Dispose disposes it along with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawWindowFigureListForm));
            this.FigureList = new DXFConversion.UserControls.DrawFigureList();
            this.timerBringToFront = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // FigureList
            // 
            this.FigureList.figure = null;
            this.FigureList.Location = new System.Drawing.Point(-1, 0);
            this.FigureList.Name = "FigureList";
            this.FigureList.Size = new System.Drawing.Size(1228, 565);
            this.FigureList.TabIndex = 0;
            // 
            // timerBringToFront
            // 
            this.timerBringToFront.Interval = 500;
            this.timerBringToFront.Tick += new System.EventHandler(this.timerBringToFront_Tick);
            // 
            // DrawWindowFigureListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1375, 633);
            this.Controls.Add(this.FigureList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DrawWindowFigureListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Figure list";
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// Grid of a DrawWindow's figure entries with columns EN checkbox, Name, Colors, Mode and an
    /// info button. Edits and selections are sent straight back to the DrawWindow.
    /// </summary>
    public class DrawWindowList : UserControl
    {
        /// <summary>
        /// While true, the CellValueChanged, CurrentCellDirtyStateChanged and SelectionChanged
        /// handlers return early.
        /// </summary>
        private bool refreshListBusy = false;
        public delegate void delegateSelectedFigureChanged(Entities.Figure selectedFigure);

        /// <summary>
        /// Mirrors the Tag of the first selected row. RefreshList, grid_SelectionChanged and the
        /// SelectedFigure setter update it.
        /// </summary>
        private IStandardFigureInformation _selectedFigure = null;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn DataGridViewColumn_Enabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Color;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataGridViewColumn_Mode;
        private System.Windows.Forms.DataGridViewButtonColumn DataGridViewColumn_Info;

        private int selectedEntity = -1;

        private System.ComponentModel.IContainer components = null;
        public DrawWindowList()
        {
            // The Show flags must be set before InitializeComponent, because the Resize call below
            // reads them to decide column visibility.
            ShowFigureEnable = true;
            ShowFigureColor = true;
            showFigureInfoButton = true;
            showFigureMode = true;

            InitializeComponent();
            DrawWindowList_Resize(null, null);
        }

        /// <summary>
        /// Runs from the constructor and on each Resize. Changing a Show flag later only shows or
        /// hides its column on the next resize.
        /// </summary>
        private void DrawWindowList_Resize(System.Object sender, System.EventArgs e)
        {
            grid.Left = 0;
            grid.Top = 0;
            grid.Width = this.Width;
            grid.Height = this.Height;

            // Columns 0 and 4 keep their base width. Columns 1, 2 and 3, when visible, share the
            // space left over. For example, width 623 with all columns visible: oldW = 350, newW =
            // (623 - 350) / 3 = 91, giving widths 50, 241, 141, 141, 50.
            int[] w = new int[grid.ColumnCount];
            bool[] resize = new bool[grid.ColumnCount];


            grid.Columns[0].Visible = ShowFigureEnable;
            resize[0] = false;
            w[0] = 50;

            grid.Columns[1].Visible = true;
            resize[1] = true;
            w[1] = 150;

            grid.Columns[2].Visible = ShowFigureColor;
            resize[2] = true;
            w[2] = 50;

            grid.Columns[3].Visible = showFigureMode;
            resize[3] = true;
            w[3] = 50;

            grid.Columns[4].Visible = showFigureInfoButton;
            resize[4] = false;
            w[4] = 50;

            int oldW = 0;
            int resizeCount = 0;
            for (int i = 0; i < w.Length; i++)
            {
                if (grid.Columns[i].Visible && resize[i])
                    resizeCount++;
                // oldW sums the base widths of all columns, whether visible or not.
                oldW += w[i];
            }
            // Column 1 is always visible and resizable, so resizeCount is at least 1 and the
            // division cannot be by zero. Hidden resizable columns still receive newW. For
            // example, width 623 with Colors hidden gives resizeCount 2 and newW = 136, so widths
            // are 50, 286, 186, 186, 50. Below width 350 newW goes negative: width 300 with all
            // columns visible gives -16, so widths are 50, 134, 34, 34, 50.
            int newW = (grid.Width - oldW) / resizeCount;
            for (int i = 0; i < w.Length; i++)
                if (resize[i])
                    w[i] += newW;
            for (int i = 0; i < w.Length; i++)
                grid.Columns[i].Width = w[i];
        }

        /// <summary>
        /// Must be set before RefreshList. The grid handlers call into it directly.
        /// </summary>
        public DrawWindow DrawWindow { get; set; }

        /// <summary>
        /// Read only by DrawWindowList_Resize to set column visibility.
        /// </summary>
        public bool ShowFigureEnable { get; set; }
        public bool ShowFigureColor { get; set; }
        public bool showFigureMode { get; set; }
        public bool showFigureInfoButton { get; set; }

        /// <summary>
        /// Selecting a row here raises the grid's SelectionChanged, so DrawWindow.SelectFigures is
        /// also called unless a refresh is running. Setting null only clears the selection, because
        /// null entries never get a row.
        /// </summary>
        public IStandardFigureInformation SelectedFigure
        {
            get { return _selectedFigure; }
            set
            {
                // Each row's Tag holds its figure. The match is by reference, and only the first
                // matching row is selected.
                if (_selectedFigure != value)
                {
                    grid.ClearSelection();
                    for (int r = 0; r < grid.Rows.Count; r++)
                    {
                        if (value == grid.Rows[r].Tag)
                        {
                            grid.Rows[r].Selected = true;
                            break;
                        }
                    }
                }
                _selectedFigure = value;
            }
        }

        /// <summary>
        /// Returns without touching the rows when DrawWindow or its FigureInformation is null, or
        /// when License.Licensed is false.
        /// </summary>
        public void RefreshList()
        {
            if (DrawWindow == null)
                return;
            if (DrawWindow.FigureInformation == null)
                return;
            if (!DXFConversion.License.Licensed)
                return;
            _selectedFigure = null;
            // While this flag is set, the CellValueChanged, CurrentCellDirtyStateChanged and
            // SelectionChanged handlers return early. This keeps the row rebuild from writing back
            // to the figures or triggering redraws.
            refreshListBusy = true;
            grid.Rows.Clear();
            foreach (IStandardFigureInformation sfi in DrawWindow.FigureInformation)
            {
                // Null entries are skipped, so row indexes can differ from FigureInformation
                // indexes. The handlers therefore find an entry's index with IndexOf on the row's
                // Tag, not from the row index.
                if (sfi == null)
                    continue;

                int idx = grid.Rows.Add();


                // Cell 0 holds a bool. grid_CellClick and grid_CellValueChanged cast it back to
                // bool.
                grid.Rows[idx].Cells[0].Value = sfi.Enabled;
                grid.Rows[idx].Cells[1].Value = sfi.Name;
                grid.Rows[idx].Cells[2].Value = sfi.Color.ToString();
                grid.Rows[idx].Cells[3].Value = sfi.Mode.ToString();
                grid.Rows[idx].Tag = sfi;
            }
            // The grid may select a row on its own while rows are added, so the selected figure is
            // read back from the grid after the rebuild.
            if (grid.SelectedRows.Count > 0)
                _selectedFigure = (IStandardFigureInformation)grid.SelectedRows[0].Tag;
            else
                _selectedFigure = null;
            refreshListBusy = false;
        }



        /// <summary>
        /// Header cells, with RowIndex -1, are ignored. Changes in other columns, such as the
        /// read-only Name and Colors cells set by code, only trigger the redraw.
        /// </summary>
        private void grid_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (refreshListBusy)
                return;
            switch (e.ColumnIndex)
            {
                case 0: // Enabled
                    // Assigning the value here updates the figure itself. The drawing is refreshed
                    // below for any column change.
                    ((IStandardFigureInformation)grid.Rows[e.RowIndex].Tag).Enabled = (bool)grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                    break;
                case 3: // Mode
                    // Holds the parsed Mode when TryParse succeeds.
                    int v = 0;
                    // Non-numeric text leaves the figure's Mode unchanged, even though the cell
                    // keeps showing the typed text.
                    if (int.TryParse(grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out v))
                    {
                        ((IStandardFigureInformation)grid.Rows[e.RowIndex].Tag).Mode = v;
                    }
                    break;
            }
            // Runs after every handled change, even when the Mode text did not parse.
            DrawWindow.RefreshDrawing();
        }

        private void grid_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            if (refreshListBusy)
                return;
            // The edit is committed at once, so a checkbox toggle raises CellValueChanged
            // immediately instead of only when the cell loses focus.
            if (grid.IsCurrentCellDirty)
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Also called directly from grid_CellClick. For example, with entries A, null and C the
        /// grid has two rows, so selecting the second row sends the index array [2].
        /// </summary>
        private void grid_SelectionChanged(object sender, System.EventArgs e)
        {
            if (refreshListBusy)
                return;
            // Only the first selected row sets SelectedFigure, but the FigureInformation index of
            // every selected row is passed to SelectFigures.
            if (grid.SelectedRows.Count > 0)
                _selectedFigure = (IStandardFigureInformation)grid.SelectedRows[0].Tag;
            else
                _selectedFigure = null;

            int[] indexes = new int[grid.SelectedRows.Count];
            for (int i = 0; i < indexes.Length; i++)
                indexes[i] = DrawWindow.FigureInformation.IndexOf((IStandardFigureInformation)grid.SelectedRows[i].Tag);
            DrawWindow.SelectFigures(indexes);
        }



        /// <summary>
        /// Receives both indexes from the lambda that grid_CellContentClick attaches to a figure
        /// dialog.
        /// </summary>
        private void FigureListSelectionChanged(int figureIndex, int index)
        {
            if (DrawWindow == null)
                return;
            // figureIndex is the figure of the dialog that raised the selection.
            DrawWindow.SelectEntity(figureIndex, index);
        }

        /// <summary>
        /// Only column 4, the info column, is a button column, so clicks elsewhere do nothing here.
        /// </summary>
        private void grid_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            DataGridView grd = (DataGridView)sender;

            if (grd.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            {
                if (e.RowIndex < 0)
                    return;

                // This is handed to FigureListSelectionChanged with each of this dialog's entity
                // indexes, so it knows which figure they belong to.
                int figureIndex = DrawWindow.FigureInformation.IndexOf((IStandardFigureInformation)grid.Rows[e.RowIndex].Tag);

                // The dialog lists this entry's Figure entities, so the entity indexes it raises
                // refer to that figure.
                Figure fig = DrawWindow.FigureInformation[figureIndex].Figure;

                // Each click opens a new dialog. Open dialogs are not tracked or reused.
                DrawWindowFigureListForm fDialog = new DrawWindowFigureListForm(fig);
                // Attach to events    
                fDialog.SelectionChanged += index => FigureListSelectionChanged(figureIndex, index);

                // The title shows the entry name and the figure's layer.
                fDialog.Text = "Figure " + DrawWindow.FigureInformation[figureIndex].Name +
                    "    (layer : " + fig.Layer + ")";

                // Show, not ShowDialog, so several figure dialogs can be open while the list stays
                // usable.
                fDialog.Show();
            }
        }

        private void grid_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // The grid edits only on F2, so a double-click on the Mode column starts editing
            // explicitly.
            if (e.ColumnIndex == 3)
                grid.BeginEdit(true);
        }

        private void grid_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // The Enabled checkbox is flipped by code on any click in column 0. Setting Value
            // raises CellValueChanged, which writes Enabled to the figure and redraws.
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !(bool)grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            // The selection is re-sent on every click, so clicking an already selected row still
            // reaches DrawWindow.SelectFigures.
            grid_SelectionChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid edits only on F2, and rows cannot be added or deleted by the user. All six grid
        /// handlers and the Resize handler are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid = new System.Windows.Forms.DataGridView();
            this.DataGridViewColumn_Enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DataGridViewColumn_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Color = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Mode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataGridViewColumn_Info = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataGridViewColumn_Enabled,
            this.DataGridViewColumn_Name,
            this.DataGridViewColumn_Color,
            this.DataGridViewColumn_Mode,
            this.DataGridViewColumn_Info});
            this.grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.grid.Location = new System.Drawing.Point(26, 21);
            this.grid.Margin = new System.Windows.Forms.Padding(4);
            this.grid.Name = "grid";
            this.grid.RowHeadersVisible = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grid.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.RowTemplate.Height = 35;
            this.grid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(495, 650);
            this.grid.TabIndex = 36;
            this.grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellClick);
            this.grid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellContentClick);
            this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
            this.grid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellValueChanged);
            this.grid.CurrentCellDirtyStateChanged += new System.EventHandler(this.grid_CurrentCellDirtyStateChanged);
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            // 
            // DataGridViewColumn_Enabled
            // 
            this.DataGridViewColumn_Enabled.HeaderText = "EN";
            this.DataGridViewColumn_Enabled.Name = "DataGridViewColumn_Enabled";
            this.DataGridViewColumn_Enabled.Width = 50;
            // 
            // DataGridViewColumn_Name
            // 
            this.DataGridViewColumn_Name.HeaderText = "Name";
            this.DataGridViewColumn_Name.Name = "DataGridViewColumn_Name";
            this.DataGridViewColumn_Name.ReadOnly = true;
            this.DataGridViewColumn_Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataGridViewColumn_Name.Width = 250;
            // 
            // DataGridViewColumn_Color
            // 
            this.DataGridViewColumn_Color.HeaderText = "Colors";
            this.DataGridViewColumn_Color.Name = "DataGridViewColumn_Color";
            this.DataGridViewColumn_Color.ReadOnly = true;
            this.DataGridViewColumn_Color.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DataGridViewColumn_Mode
            // 
            this.DataGridViewColumn_Mode.HeaderText = "Mode";
            this.DataGridViewColumn_Mode.Name = "DataGridViewColumn_Mode";
            this.DataGridViewColumn_Mode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataGridViewColumn_Mode.Width = 80;
            // 
            // DataGridViewColumn_Info
            // 
            this.DataGridViewColumn_Info.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.DataGridViewColumn_Info.HeaderText = "";
            this.DataGridViewColumn_Info.Name = "DataGridViewColumn_Info";
            this.DataGridViewColumn_Info.Text = "...";
            // 
            // DrawWindowList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "DrawWindowList";
            this.Size = new System.Drawing.Size(623, 724);
            this.Resize += new System.EventHandler(this.DrawWindowList_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
