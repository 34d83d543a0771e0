/*
 * Tests DrawWindow and its companion controls inside a Form, the same way the program hosts them.
 * xUnit builds a new instance, and with it a new form, for each test and disposes it afterwards.
 * Mouse and click input is simulated by calling Control's protected OnMouse and OnClick methods
 * through reflection. DoEvents pumps the message loop several times, so work posted back from
 * other threads runs, and then fails the test if any UI-thread exception was caught. The
 * constructor asserts that the licence check refuses, so every test runs without a licence. The
 * tests cover drawing and listing figures, zooming, measure and selection drags, the toolbox, and
 * saving and loading toolbox entities.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DXFConversion;
using DXFConversion.Entities;
using DXFConversion.UserControls;
using DXFConversion.UserControls.Classes;
using Microsoft.VisualBasic.PowerPacks;
using Xunit;

// Tests run one at a time: windows of tests on other threads disturb each other's message loops
// under Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// DrawWindow and its tools, hosted in a Form as the program hosts them (run under Xvfb).
public class DrawWindowTests : IDisposable
{
    private readonly Form form = new Form { Width = 700, Height = 500 };
    /// <summary>
    /// Left = 100 keeps space for the 60-pixel-wide zoom control that one test adds at the form's
    /// left edge.
    /// </summary>
    private readonly DrawWindow drawWindow = new DrawWindow { Left = 100, Width = 500, Height = 400 };
    /// <summary>
    /// Collects exceptions raised on the UI thread, which DoEvents then asserts to be empty.
    /// </summary>
    private readonly List<Exception> uiErrors = new List<Exception>();

    public DrawWindowTests()
    {
        // Everything below runs behind the licence check: with no dongle it refuses.
        Assert.False(License.CheckLicense());
        // Application.ThreadException is static, so subscribing here and unsubscribing in Dispose
        // keeps one test's handler from catching another test's errors.
        Application.ThreadException += OnThreadException;
        form.Controls.Add(drawWindow);
    }

    public void Dispose()
    {
        Application.ThreadException -= OnThreadException;
        form.Dispose();
    }

    private void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) { uiErrors.Add(e.Exception); }

    private void ShowForm()
    {
        form.Show();
        DoEvents();
    }

    private void DoEvents()
    {
        // ApplyScale redraws from a worker thread that posts back to this one.
        for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        // Checked only after pumping, so errors from posted work are included.
        Assert.Empty(uiErrors);
    }

    /// <summary>Raises the mouse event on the control, as a real mouse would.</summary>
    private static void Mouse(Control control, string name, int x, int y, MouseButtons button = MouseButtons.Left)
    {
        // GetMethod with NonPublic and Instance finds the protected OnMouseDown, OnMouseMove or
        // OnMouseUp. The arguments carry a click count of 1 and a wheel delta of 0.
        typeof(Control).GetMethod("OnMouse" + name, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
    }

    private static void Click(Control owner, string name)
    {
        // Find searches child controls recursively, and Single fails unless exactly one control
        // has the name.
        Control control = owner.Controls.Find(name, true).Single();
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }

    /// <summary>
    /// The drawing surface is the only PictureBox directly inside DrawWindow, and all simulated
    /// mouse input goes to it.
    /// </summary>
    private PictureBox Picture { get { return drawWindow.Controls.OfType<PictureBox>().Single(); } }

    private T ShapeNamed<T>(string name) where T : Shape
    {
        // Single fails if no shape, or more than one shape, of type T has this name.
        return drawWindow.ShapeContainer.Shapes.OfType<T>().Single(s => s.Name == name);
    }

    [Fact]
    public void FigureInformation_NeitherDrawnNorListedWithoutLicence()
    {
        int drawn = 0;
        drawWindow.OnRefreshDrawing += bitmap => drawn++;
        var list = new DrawWindowList { DrawWindow = drawWindow, Top = 410, Height = 80 };
        form.Controls.Add(list);
        ShowForm();
        var figure = new Figure();
        figure.Entities.Add(new Line { Start = new DXFConversion.Entities.Point(0, 0), End = new DXFConversion.Entities.Point(100, 50) });
        drawWindow.FigureInformation = new List<IStandardFigureInformation>
        {
            new StandardFigureInformation { Figure = figure, DrawColor = new StandardFigureInformation_DrawColor(System.Drawing.Color.Blue) }
        };

        // Redrawing, changing the scale and refreshing the list are three routes to output, and
        // without a licence none of them may draw or add tagged rows.
        drawWindow.RefreshDrawing();
        drawWindow.Scale = 300;
        list.RefreshList();
        DoEvents();

        Assert.Equal(0, drawn);
        Assert.DoesNotContain(list.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>(), r => r.Tag != null);
    }

    [Fact]
    public void ZoomTrackBar_SetsScaleAndRaisesRescaled()
    {
        var zoom = new DrawWindowZoom { Width = 60, Height = 400 };
        form.Controls.Add(zoom);
        zoom.DrawWindow = drawWindow;
        // The same DrawWindow is assigned twice. The single Rescaled entry expected below shows
        // that the repeated assignment does not double the event.
        zoom.DrawWindow = drawWindow;
        var rescaled = new List<double>();
        drawWindow.Rescaled += s => rescaled.Add(s);
        ShowForm();

        ((TrackBar)zoom.Controls.Find("ScaleBar", true).Single()).Value = 250;
        DoEvents();

        // The track bar's value of 250 becomes the scale unchanged.
        Assert.Equal(250f, drawWindow.Scale);
        Assert.Equal(new List<double> { 250 }, rescaled);
    }

    [Fact]
    public void MeasureDrag_ShowsMeasureLineUntilRelease()
    {
        ShowForm();
        drawWindow.Measure = true;
        var line = ShapeNamed<LineShape>("lineMeasure");

        Mouse(Picture, "Down", 20, 30);
        Mouse(Picture, "Move", 120, 80);
        DoEvents();

        Assert.True(line.Visible);
        Assert.True(drawWindow.ShapeContainer.Visible);
        // The measure line runs from the press point to the current mouse position, in picture
        // coordinates.
        Assert.Equal(new[] { 20, 30, 120, 80 }, new[] { line.X1, line.Y1, line.X2, line.Y2 });

        // Releasing the button hides both the line and its shape container.
        Mouse(Picture, "Up", 120, 80);
        Assert.False(line.Visible);
        Assert.False(drawWindow.ShapeContainer.Visible);
    }

    [Fact]
    public void SelectionDrag_DrawsRectangleAndRaisesSelectionChanged()
    {
        ShowForm();
        drawWindow.Selection = true;
        var corners = new List<double[]>();
        drawWindow.SelectionChanged += (x1, y1, x2, y2) => corners.Add(new[] { x1, y1, x2, y2 });
        var rectangle = ShapeNamed<RectangleShape>("SelectionWindow");

        Mouse(Picture, "Down", 200, 150);
        Mouse(Picture, "Move", 50, 60);
        DoEvents();
        Assert.True(rectangle.Visible);
        // Dragging up and left from (200,150) to (50,60) places the rectangle at the smaller
        // corner, 150 wide and 90 high.
        Assert.Equal(new System.Drawing.Rectangle(50, 60, 150, 90), new System.Drawing.Rectangle(rectangle.Location, rectangle.Size));

        Mouse(Picture, "Up", 50, 60);
        Assert.False(rectangle.Visible);
        var c = Assert.Single(corners);
        // The reported corners come back ordered, with the smaller x and y first, even though the
        // drag ran backwards.
        Assert.True(c[0] <= c[2] && c[1] <= c[3]);
    }

    [Fact]
    public void ToolBox_NewLineOpensPropertiesAndAddGoesToDrawing()
    {
        var toolBox = new DrawWindowToolBox { Width = 70, Height = 220 };
        var props = new DrawWindowToolBoxProperties { Top = 220, Width = 100, Height = 250 };
        form.Controls.Add(toolBox);
        form.Controls.Add(props);
        // The toolbox hands new entities to the properties panel, which adds them through the
        // entity list tied to this DrawWindow.
        toolBox.ToolBoxProperties = props;
        var entities = new ToolBoxEntities(drawWindow);
        props.ToolboxEntities = entities;
        ShowForm();

        Click(toolBox, "pict_Line");
        DoEvents();
        Assert.IsType<ToolBox_Line>(props.SelectedObject);
        var grid = props.Controls.OfType<DataGridView>().Single();
        // The first grid row shows the entity type name in its second cell.
        Assert.Equal("LINE", grid.Rows[0].Cells[1].Value);
        Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => "StartPoint".Equals(r.Cells[1].Value));
        Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => "ID".Equals(r.Cells[1].Value));   // [Category("Hide")]

        Click(props, "pict_Add");
        DoEvents();
        // Add stores the selected object itself, the same instance, and gives the drawing exactly
        // one figure.
        Assert.Same(props.SelectedObject, Assert.Single(entities.Entities));
        Assert.Single(drawWindow.FigureInformation);
    }

    [Fact]
    public void ToolBoxEntities_SaveThenLoadGivesSameEntities()
    {
        var saved = new ToolBoxEntities(drawWindow);
        var line = new ToolBox_Line();
        line.StartPoint.X = 1.5; line.StartPoint.Y = -2;
        line.EndPoint.X = 4; line.EndPoint.Y = 6;
        var circle = new ToolBox_Circle { Radius = 3 };
        circle.CenterPoint.X = 7;
        saved.Entities.Add(line);
        saved.Entities.Add(circle);
        saved.Entities.Add(new ToolBox_Rectangle());
        saved.Entities.Add(new ToolBox_Arc());
        string file = Path.GetTempFileName();
        try
        {
            Assert.True(saved.Save(file));
            var loaded = new ToolBoxEntities(drawWindow);
            Assert.True(loaded.Load(file));

            // Same entity types, in the same order as they were saved.
            Assert.Equal(saved.Entities.Select(e => e.GetType()), loaded.Entities.Select(e => e.GetType()));
            var l = (ToolBox_Line)loaded.Entities[0];
            Assert.Equal(new[] { 1.5, -2, 4, 6 }, new[] { l.StartPoint.X, l.StartPoint.Y, l.EndPoint.X, l.EndPoint.Y });
            var c = (ToolBox_Circle)loaded.Entities[1];
            // Center Y was never set, so it is expected to load as 0.
            Assert.Equal(new[] { 7.0, 0, 3 }, new[] { c.CenterPoint.X, c.CenterPoint.Y, c.Radius });

            // Load subscribes the events again: an edit of a point reaches the entity's listeners.
            var changes = new List<string>();
            l.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
            l.StartPoint.X = 2;
            // The change reports the point's property, prefixed with the point's type name.
            Assert.Equal(new List<string> { "ToolBox_Point.X" }, changes);
        }
        finally { File.Delete(file); }
    }
}
