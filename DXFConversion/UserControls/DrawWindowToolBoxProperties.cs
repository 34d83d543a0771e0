/*
 * Shows the public properties of one selected toolbox entity in a grid and lets the user edit
 * them, pick a point for them in the draw window, and switch the draw window's mouse mode.
 * SetSelectedObject, or a selection change raised by ToolboxEntities, stores the object;
 * GetGridLines walks its properties by reflection into a flat list of GridLine records; Update
 * rebuilds every grid row from that list, adding a bold header row whenever the category changes.
 * Edits in the value column go back through PropertyInfo.SetValue and trigger a rebuild. A click
 * in the pick column stores pickLine and switches to Pick_Point mode, so HandleOnPointPicked knows
 * which object receives the coordinates. ToolboxEntities must be assigned before an object is
 * selected or a tool button is clicked, because those paths use it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using DXFConversion.UserControls.Classes;

namespace DXFConversion.UserControls
{
    public partial class DrawWindowToolBoxProperties : UserControl
    {
        /// <summary>
        /// One property row. Category is the dotted path of the nested class properties that lead
        /// to it ("" for the selected object's own properties), and Prop with Object let the grid
        /// read and write the value.
        /// </summary>
        class GridLine
        {
            public string Category { get; set; }
            public string Name { get; set; }
            public PropertyInfo Prop { get; set; }
            public object Object { get; set; }
            public bool Pick { get; set; }
        }

        /// <summary>
        /// Tag of a category header row. Expanded is toggled by column 0 clicks; Pick and Object
        /// are copied from the first GridLine of that category.
        /// </summary>
        class CategoryClass
        {
            public bool Expanded { get; set; }
            public bool Pick { get; set; }
            public PropertyInfo Prop { get; set; }
            public object Object { get; set; }
        }

        /// <summary>
        /// Remembers which header row started a point pick and the object that should receive the
        /// picked coordinates.
        /// </summary>
        class PickLine
        {
            public int gridLine { get; set; }
            public object Object { get; set; }
        }

        /// <summary>
        /// Lets Update be queued onto the UI thread through BeginInvoke.
        /// </summary>
        private delegate void delegateUpdate();
        private ToolBoxEntities _toolboxEntities = null;
        private List<GridLine> gridLines = null;
        /// <summary>
        /// Set while Update runs; a call that arrives meanwhile is dropped, not queued.
        /// </summary>
        private Boolean refreshListBusy = false;
        /// <summary>
        /// True while the selected object has not been added to Entities yet; it decides which
        /// buttons show and whether PropertyChanged is subscribed.
        /// </summary>
        private Boolean newObject = false;
        public IF_ToolBoxEntity _selectedObject = null;
        /// <summary>
        /// "" when nothing is selected, "?" for an entity type GetGridLines does not recognise.
        /// </summary>
        private string gridTitle = "";
        private PickLine pickLine = null;
        /// <summary>
        /// Blank 1x1 bitmap given to image cells that should show nothing, so they always hold an
        /// explicit image.
        /// </summary>
        Image emptyImage = new Bitmap(1, 1);

        /// <summary>
        /// Selection colours equal the plain colours, so a row with this style looks the same
        /// whether selected or not.
        /// </summary>
        DataGridViewCellStyle CellStyleDefault = new DataGridViewCellStyle
        {
            BackColor = Color.White,
            ForeColor = Color.Black,
            SelectionBackColor = Color.White,
            SelectionForeColor = Color.Black
        };

        DataGridViewCellStyle CellStyleSelected = new DataGridViewCellStyle
        {
            BackColor = Color.DodgerBlue,
            ForeColor = Color.WhiteSmoke,
            SelectionBackColor = Color.DodgerBlue,
            SelectionForeColor = Color.WhiteSmoke
        };

        /// <summary>
        /// Order matters: the layout must exist before Cancel is moved into panel_buttons, and the
        /// button states and grid are built last.
        /// </summary>
        public DrawWindowToolBoxProperties()
        {
            InitializeComponent();

            DrawWindowToolBoxProperties_Resize(null, null);

            // share Cancel with Delete
            pict_Cancel.Parent = pict_Delete.Parent;
            // Cancel sits on Delete's spot; SetButtonsPanel never shows both at once, since Cancel
            // follows newObject and Delete its negation.
            pict_Cancel.Location = pict_Delete.Location;

            // Set Button states
            SetButtonsPanel();
            Update_Toolbuttons();

            // How many properties?
            GetGridLines();
            // With nothing selected yet, the grid gets only the title row with an empty title.
            Update();
        }

        /// <summary>
        /// The grid fills the width and all height above the button strip; panel_buttons is
        /// right-aligned under it and panel_Tools left-aligned at the same top. At 771x696 with a
        /// 53-high strip, the grid is 771x643 and panel_buttons sits at left 535, top 643.
        /// </summary>
        private void DrawWindowToolBoxProperties_Resize(object sender, EventArgs e)
        {
            grid.Left = 0;
            grid.Top = 0;
            grid.Width = this.Width;
            grid.Height = this.Height - panel_buttons.Height;
            panel_buttons.Top = grid.Top + grid.Height;
            panel_buttons.Left = this.Width - panel_buttons.Width;
            panel_Tools.Top = panel_buttons.Top;
            panel_Tools.Left = 0;
        }

        public IF_ToolBoxEntity SelectedObject { get { return _selectedObject; } }
        /// <summary>
        /// The setter detaches all three handlers from the old instance before switching, so a
        /// replaced collection no longer drives this control; reassigning the same instance leaves
        /// one subscription each.
        /// </summary>
        public ToolBoxEntities ToolboxEntities
        {
            get { return _toolboxEntities; }
            set
            {
                if (_toolboxEntities != null)
                {
                    _toolboxEntities.OnEntitySelectionChanged -= HandleOnEntitySelectionChanged;
                    _toolboxEntities.OnPointPicked -= HandleOnPointPicked;
                    _toolboxEntities.OnDrawWindowMouseModeChanged -= HandleOnDrawWindowMouseModeChanged;
                }

                _toolboxEntities = value;

                if (_toolboxEntities != null)
                {
                    _toolboxEntities.OnEntitySelectionChanged += HandleOnEntitySelectionChanged;
                    _toolboxEntities.OnPointPicked += HandleOnPointPicked;
                    _toolboxEntities.OnDrawWindowMouseModeChanged += HandleOnDrawWindowMouseModeChanged;
                }
            }
        }

        /// <summary>
        /// A non-null object replaces SelectedEntities with a one-item list. A new object
        /// (NewObject true) is not subscribed to PropertyChanged here; pict_Add_Click does that
        /// once it joins Entities. Passing null clears the selection and hides all three buttons.
        /// </summary>
        public void SetSelectedObject(IF_ToolBoxEntity Object, Boolean NewObject)
        {
            if (Object != null)
            {
                _toolboxEntities.SelectedEntities = new List<IF_ToolBoxEntity>();
                _toolboxEntities.SelectedEntities.Add(Object);

                if (_selectedObject != null)
                    _selectedObject.PropertyChanged -= HandleSelectedObjectPropertyChanged;
            }


            _selectedObject = Object;
            newObject = NewObject;

            if (_selectedObject != null && !newObject)
                _selectedObject.PropertyChanged += HandleSelectedObjectPropertyChanged;

            SetButtonsPanel();

            // Create gridLines from SelectedObject
            GetGridLines();
            Update();
        }

        /// <summary>
        /// Hides Control.Update. Off the UI thread it posts itself with BeginInvoke and returns at
        /// once, so the grid is not refreshed yet when the call returns.
        /// </summary>
        public new void Update()
        {
            if (refreshListBusy) return;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new delegateUpdate(Update));
                return;
            }

            refreshListBusy = true;

            grid.Rows.Clear();

            // Fill ProperyList
            string Category = "";

            // Title
            int gridLine = grid.Rows.Add();
            var rect = grid.GetCellDisplayRectangle(0, 0, true);
            grid.Rows[gridLine].Cells[0].Value = emptyImage;
            grid.Rows[gridLine].Cells[1].Value = gridTitle;
            grid.Rows[gridLine].Cells[3].Value = emptyImage;
            Font boldFont = new Font(grid.Font, FontStyle.Bold | FontStyle.Underline);
            grid.Rows[gridLine].DefaultCellStyle.Font = boldFont;
            // Row 0 is the title, bold and underlined and 10 pixels taller than the template
            // height.
            grid.Rows[gridLine].Height = grid.Rows[gridLine].Height + 10;

            // Entries
            foreach (var line in gridLines)
            {
                // Category
                gridLine = grid.Rows.Add();

                // A header is added when the category differs and the current category is not a
                // child of it. The first lines of the selected object itself have category "",
                // equal to the start value, so they get no header.
                if (line.Category != Category && !Category.StartsWith(line.Category + "."))
                {
                    grid.Rows[gridLine].Cells[0].Value = pict_Icon_Min.Image;
                    grid.Rows[gridLine].Cells[1].Value = line.Category;
                    CategoryClass catClass = new CategoryClass
                    {
                        Expanded = true,
                        Pick = line.Pick,
                        Object = line.Object
                    };

                    grid.Rows[gridLine].Tag = catClass;


                    // Child category following its parent: after "Start", the category
                    // "Start.Inner" is shown as "Inner" with no expand icon.
                    if (line.Category.StartsWith(Category + "."))
                    {
                        grid.Rows[gridLine].Cells[0].Value = emptyImage;
                        grid.Rows[gridLine].Cells[1].Value = line.Category.Substring(Category.Length + 1);
                    }
                    else
                    {
                        // Category might share its parent category with the previous one
                        string[] aCategory = Category.Split('.');
                        // Splitting a name without a dot joins zero parts, giving "", so a
                        // top-level category keeps its full name and expand icon; "A.B" followed
                        // by "A.C" shares parent "A" and shows "C".
                        string prevCategory = string.Join(".", aCategory, 0, aCategory.Length - 1);
                        string[] bCategory = line.Category.Split('.');
                        string thisCategory = string.Join(".", bCategory, 0, bCategory.Length - 1);

                        if (!string.IsNullOrEmpty(thisCategory))
                            if (prevCategory == thisCategory)
                            {
                                grid.Rows[gridLine].Cells[0].Value = emptyImage;
                                grid.Rows[gridLine].Cells[1].Value = line.Category.Substring(thisCategory.Length + 1);
                            }
                    }

                    // The pick icon appears only on headers whose first property carries PICKABLE.
                    grid.Rows[gridLine].Cells[3].Value = line.Pick ? pict_Pick.Image : emptyImage;
                    boldFont = new Font(grid.Font, FontStyle.Bold);
                    grid.Rows[gridLine].DefaultCellStyle.Font = boldFont;

                    // New line with property
                    gridLine = grid.Rows.Add();
                    Category = line.Category;
                }

                // setting the property
                grid.Rows[gridLine].Cells[0].Value = emptyImage;
                grid.Rows[gridLine].Cells[1].Value = line.Name;
                // Values are read on every Update, so a rebuild always shows the object's current
                // state; a double such as 2.5 is shown as "2.50".
                var value = line.Prop.GetValue(line.Object);

                if (value.GetType().Name == "Double")
                    grid.Rows[gridLine].Cells[2].Value = ((double)value).ToString("0.00");
                else
                    grid.Rows[gridLine].Cells[2].Value = value;

                grid.Rows[gridLine].Cells[3].Value = emptyImage;
                // Tag holds the GridLine so the double-click and end-edit handlers know this is an
                // editable property row; headers hold CategoryClass and the title row no Tag.
                grid.Rows[gridLine].Tag = line;
                grid.Rows[gridLine].Visible = true;
            }


            refreshListBusy = false;
        }

        /// <summary>
        /// A new, unsaved object shows Add and Cancel; an object already in Entities shows Delete.
        /// </summary>
        private void SetButtonsPanel()
        {
            if (_selectedObject == null)
            {
                pict_Cancel.Visible = false;
                pict_Add.Visible = false;
                pict_Delete.Visible = false;
            }
            else
            {
                pict_Cancel.Visible = newObject;
                pict_Add.Visible = newObject;
                pict_Delete.Visible = !newObject;
            }
        }

        /// <summary>
        /// Coordinates are written only when the stored object is a ToolBox_Point; otherwise only
        /// the icon is reset. pickLine is cleared before the mode goes back to Select, so the
        /// mode-change handler then finds no pending pick.
        /// </summary>
        private void HandleOnPointPicked(double x, double y)
        {
            if (pickLine != null)
            {
                // Set X and Y value
                if (pickLine.Object is ToolBox_Point)
                {
                    ToolBox_Point P = pickLine.Object as ToolBox_Point;
                    P.X = x;
                    P.Y = y;
                }
                grid.Rows[pickLine.gridLine].Cells[3].Value = pict_Pick.Image;
            }

            pickLine = null;
            Update();

            ToolboxEntities.DrawWindowMouseMode = ToolBoxEntities.ET_DrawWindowMouseMode.Select;
            Update_Toolbuttons();
        }

        /// <summary>
        /// A selection raised by the entity collection is always treated as an existing object.
        /// </summary>
        private void HandleOnEntitySelectionChanged(IF_ToolBoxEntity entity)
        {
            SetSelectedObject(entity, false);
        }

        /// <summary>
        /// Leaving Pick_Point mode puts the plain pick icon back on the armed header row; pickLine
        /// itself stays set.
        /// </summary>
        private void HandleOnDrawWindowMouseModeChanged()
        {
            if (ToolboxEntities.DrawWindowMouseMode != ToolBoxEntities.ET_DrawWindowMouseMode.Pick_Point)
            {
                if (pickLine != null)
                {
                    grid.Rows[pickLine.gridLine].Cells[3].Value = pict_Pick.Image;
                }
            }
        }

        /// <summary>
        /// The type checks run in sequence and the last match wins. The root call has an empty name
        /// and asBase true, so the object's own properties get category "" and unprefixed names.
        /// </summary>
        private void GetGridLines()
        {
            gridLines = new List<GridLine>();
            gridTitle = "";

            if (SelectedObject == null) return;

            gridTitle = "?";
            if (SelectedObject is ToolBox_Line) gridTitle = "LINE";
            if (SelectedObject is ToolBox_Arc) gridTitle = "ARC";
            if (SelectedObject is ToolBox_Circle) gridTitle = "CIRCLE";
            if (SelectedObject is ToolBox_Rectangle) gridTitle = "RECTANGLE";

            AddClassToGridLines("", gridLines, "", SelectedObject, true, new List<string> { });
        }

        /// <summary>
        /// Recurses into property types whose full name contains "DXFConversion", adding the
        /// property name to the category; types whose full name contains "System" become rows and
        /// other types are skipped. For example, a nested property Start with double X and Y adds
        /// rows X and Y under category "Start". Attributes flow down, so HIDE on a nested property
        /// hides everything below it and PICKABLE marks every row below it.
        /// </summary>
        private void AddClassToGridLines(string category, List<GridLine> list, string Name, object objectClass, bool asBase, List<string> attributes)
        {
            if (objectClass == null) return;

            if (!asBase)
            {
                if (!string.IsNullOrEmpty(category))
                    category = category + "." + Name;
                else
                    category = Name;
            }

            var properties = objectClass.GetType().GetProperties();
            foreach (var property in properties)
            {
                string PropName = property.Name;
                if (asBase && !string.IsNullOrEmpty(Name))
                    PropName = Name + "." + property.Name;

                // Set customattributes
                List<string> attrs = new List<string>();
                attrs.AddRange(attributes);
                // Every constructor argument of every custom attribute is upper-cased and
                // collected, so "Hide" or "hide" both match "HIDE".
                foreach (CustomAttributeData data in property.CustomAttributes)
                {
                    foreach (var cargument in data.ConstructorArguments)
                        attrs.Add(cargument.Value.ToString().ToUpper());
                }

                if (attrs.Find(a => a == "HIDE") == null)
                {
                    if (property.PropertyType.FullName.Contains("DXFConversion"))
                    {
                        AddClassToGridLines(category, gridLines, PropName, property.GetValue(objectClass), false, attrs);
                    }
                    else
                    if (property.PropertyType.FullName.Contains("System"))
                        AddObjectToGridLines(category, gridLines, PropName, property, objectClass, attrs);
                }
            }
        }

        private void AddObjectToGridLines(string category, List<GridLine> list, string Name, PropertyInfo prop, object Object, List<string> attributes)
        {
            GridLine gridLine = new GridLine();
            gridLine.Name = Name;
            gridLine.Category = category;
            gridLine.Prop = prop;
            gridLine.Object = Object;
            // Pick is true when any collected attribute argument equals "PICKABLE".
            gridLine.Pick = attributes.Find(f => f == "PICKABLE") != null;
            list.Add(gridLine);
        }

        /// <summary>
        /// The height comes from the width times the image's width/height ratio; if that is shorter
        /// than the target, the target height is used instead. Both sizes are kept at least 1, and
        /// the picture is drawn inset by border on all sides. A 32x16 image into 20x10 gives ratio
        /// 2 and a 20x40 bitmap.
        /// </summary>
        private Image ResizeImage(Rectangle size, Image originalImage, int border)
        {
            double fact = originalImage.Width / originalImage.Height;
            int Width = size.Width;
            int Height = (int)(Width * fact);
            if (Height < size.Height)
            {
                Width = (int)(Width / fact);
                Height = size.Height;
            }

            if (Width < 1) Width = 1;
            if (Height < 1) Height = 1;
            Image returnImage = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(returnImage);

            g.DrawImage(originalImage, new Rectangle(border, border, returnImage.Width - (2*border), returnImage.Height - (2*border)),
                        0, 0, originalImage.Width, originalImage.Height, GraphicsUnit.Pixel);
            return returnImage;
        }

        /// <summary>
        /// Column 0 on a header toggles the following rows up to the next header row of any level,
        /// so collapsing a parent leaves rows under a nested child header visible. Column 3 on a
        /// header starts a point pick.
        /// </summary>
        private void grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            CategoryClass cat = null;

            switch (e.ColumnIndex)
            {
                case 0:
                    if (grid.Rows[e.RowIndex].Tag is CategoryClass)
                    {
                        cat = grid.Rows[e.RowIndex].Tag as CategoryClass;
                        cat.Expanded = !cat.Expanded;
                        grid.Rows[e.RowIndex].Cells[0].Value = cat.Expanded ? pict_Icon_Min.Image : pict_Icon_Plus.Image;

                        // view properties
                        for (int x = e.RowIndex + 1; x < grid.RowCount; x++)
                        {
                            if (grid.Rows[x].Tag is CategoryClass)
                            {
                                // Next category is reached
                                break;
                            }
                            grid.Rows[x].Visible = cat.Expanded;
                        }
                    }

                    break;
                case 3:
                    if (grid.Rows[e.RowIndex].Tag is CategoryClass)
                    {
                        cat = grid.Rows[e.RowIndex].Tag as CategoryClass;

                        // The enabled icon appears only for a pickable category, but pick mode
                        // starts for any header clicked here.
                        if (cat.Pick) grid.Rows[e.RowIndex].Cells[3].Value = pict_PickEnable.Image;

                        pickLine = new PickLine();
                        pickLine.gridLine = e.RowIndex;
                        pickLine.Object = cat.Object;

                        // A new object is first added to Entities, so the picked point lands on an
                        // entity in the collection.
                        if (pict_Add.Visible) pict_Add_Click(null, null);

                        ToolboxEntities.DrawWindowMouseMode = ToolBoxEntities.ET_DrawWindowMouseMode.Pick_Point;
                        Update_Toolbuttons();
                    }

                    break;
            }
        }

        /// <summary>
        /// EditMode is EditProgrammatically, so this is the only way into editing: value cells of
        /// property rows only.
        /// </summary>
        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 2)
                if (grid.Rows[e.RowIndex].Tag is GridLine)
                    grid.BeginEdit(true);
        }

        /// <summary>
        /// An empty or null text becomes "0"; Convert.ChangeType parses into the property's type,
        /// so "2.5" becomes 2.5 for a double. Conversion or setter failures are swallowed and the
        /// rebuild shows the old value. The rebuild is queued so it runs after this handler
        /// returns.
        /// </summary>
        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            GridLine gridLine = grid.Rows[e.RowIndex].Tag as GridLine;
            if (gridLine == null) return;

            string str = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;

            if (string.IsNullOrEmpty(str)) str = "0";
            try
            {
                gridLine.Prop.SetValue(gridLine.Object, Convert.ChangeType(str, gridLine.Prop.PropertyType));
            }
            catch
            {
            }

            this.BeginInvoke(new delegateUpdate(Update));
        }

        /// <summary>
        /// Adds a new object to Entities and subscribes to its changes, then shows Delete instead
        /// of Add and Cancel, and redraws with it.
        /// </summary>
        private void pict_Add_Click(object sender, EventArgs e)
        {
            if (newObject)
            {
                _toolboxEntities.Entities.Add(SelectedObject);
                _selectedObject.PropertyChanged += HandleSelectedObjectPropertyChanged;
                newObject = false;
            }

            SetButtonsPanel();
            _toolboxEntities.UpdateDrawWindow(_selectedObject);
        }

        /// <summary>
        /// Clears the selection, so a new object that was never added is dropped.
        /// </summary>
        private void pict_Cancel_Click(object sender, EventArgs e)
        {
            SetSelectedObject(null, false);
        }

        /// <summary>
        /// Removes the object only when it is already in Entities, then redraws with no entity.
        /// </summary>
        private void pict_Delete_Click(object sender, EventArgs e)
        {
            // remove the selected object from the entities list
            if (!newObject)
                _toolboxEntities.Entities.Remove(SelectedObject);

            _toolboxEntities.UpdateDrawWindow(null);
        }

        /// <summary>
        /// Any property change on the selected entity redraws the draw window with it.
        /// </summary>
        private void HandleSelectedObjectPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            _toolboxEntities.UpdateDrawWindow(_selectedObject);
        }

        /// <summary>
        /// The active tool gets a sunken border and a salmon background; the others go back to the
        /// default look.
        /// </summary>
        private void SetPicture(PictureBox pict, bool state)
        {
            if (state)
            {
                pict.BorderStyle = BorderStyle.Fixed3D;
                pict.BackColor = Color.LightSalmon;
            }
            else
            {
                pict.BorderStyle = BorderStyle.None;
                pict.BackColor = Control.DefaultBackColor;
            }
        }

        /// <summary>
        /// Falls back to Select when no ToolboxEntities is set, as during construction.
        /// </summary>
        private void Update_Toolbuttons()
        {
            ToolBoxEntities.ET_DrawWindowMouseMode mouseMode = ToolBoxEntities.ET_DrawWindowMouseMode.Select;
            if (ToolboxEntities != null) mouseMode = ToolboxEntities.DrawWindowMouseMode;

            SetPicture(pict_Select, mouseMode == ToolBoxEntities.ET_DrawWindowMouseMode.Select);
            SetPicture(pict_Move, mouseMode == ToolBoxEntities.ET_DrawWindowMouseMode.Move);
            SetPicture(pict_Rotate, mouseMode == ToolBoxEntities.ET_DrawWindowMouseMode.Rotate);
            SetPicture(pict_Scale, mouseMode == ToolBoxEntities.ET_DrawWindowMouseMode.Scale);
        }

        /// <summary>
        /// Each tool button sets the mouse mode, then refreshes the highlight so exactly one tool
        /// looks active.
        /// </summary>
        private void pict_Select_Click(object sender, EventArgs e)
        {
            ToolboxEntities.DrawWindowMouseMode = ToolBoxEntities.ET_DrawWindowMouseMode.Select;
            Update_Toolbuttons();
        }

        private void pict_Move_Click(object sender, EventArgs e)
        {
            ToolboxEntities.DrawWindowMouseMode = ToolBoxEntities.ET_DrawWindowMouseMode.Move;
            Update_Toolbuttons();
        }

        private void pict_Rotate_Click(object sender, EventArgs e)
        {
            ToolboxEntities.DrawWindowMouseMode = ToolBoxEntities.ET_DrawWindowMouseMode.Rotate;
            Update_Toolbuttons();
        }

        private void pict_Scale_Click(object sender, EventArgs e)
        {
            ToolboxEntities.DrawWindowMouseMode = ToolBoxEntities.ET_DrawWindowMouseMode.Scale;
            Update_Toolbuttons();
        }
    }
}
