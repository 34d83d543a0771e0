// Stands in for Microsoft.VisualBasic.PowerPacks (the Visual Basic Power Packs line and shape
// controls): a ShapeContainer control that draws the outlines of its line, rectangle and oval
// shapes, and repaints whenever a shape property changes.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    /// <summary>
    /// A transparent control that draws its shapes on top of what lies below it.
    /// </summary>
    public class ShapeContainer : UserControl
    {
        public ShapeContainer()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            Shapes = new ShapeCollection(this);
        }

        public ShapeCollection Shapes { get; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Shape shape in Shapes)
                if (shape.Visible) shape.DrawOutline(e.Graphics);
        }
    }

    /// <summary>
    /// The shapes of one container, in drawing order.
    /// </summary>
    public class ShapeCollection : IEnumerable<Shape>
    {
        private readonly List<Shape> list = new List<Shape>();
        private readonly ShapeContainer owner;

        internal ShapeCollection(ShapeContainer owner)
        {
            this.owner = owner;
        }

        /// <summary>Adds the shapes; each one then belongs to (and is drawn by) this container.</summary>
        public void AddRange(Shape[] shapes)
        {
            foreach (Shape shape in shapes) shape.Parent = owner;
        }

        internal void Add(Shape shape)
        {
            if (!list.Contains(shape)) list.Add(shape);
        }

        internal void Remove(Shape shape)
        {
            list.Remove(shape);
        }

        public IEnumerator<Shape> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public abstract class Shape
    {
        private ShapeContainer parent;
        private bool visible = true;
        private Color borderColor = SystemColors.WindowText;
        private DashStyle borderStyle = DashStyle.Solid;

        /// <summary>Moving a shape to another container removes it from the old one.</summary>
        public ShapeContainer Parent
        {
            get { return parent; }
            set
            {
                if (parent == value) return;
                if (parent != null)
                {
                    parent.Shapes.Remove(this);
                    parent.Invalidate();
                }
                parent = value;
                if (parent != null) parent.Shapes.Add(this);
                Repaint();
            }
        }

        public string Name { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { if (visible != value) { visible = value; Repaint(); } }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { if (borderColor != value) { borderColor = value; Repaint(); } }
        }

        public DashStyle BorderStyle
        {
            get { return borderStyle; }
            set { if (borderStyle != value) { borderStyle = value; Repaint(); } }
        }

        protected void Repaint()
        {
            parent?.Invalidate();
        }

        internal void DrawOutline(Graphics g)
        {
            using (Pen pen = new Pen(BorderColor) { DashStyle = BorderStyle })
                Draw(g, pen);
        }

        protected abstract void Draw(Graphics g, Pen pen);
    }

    public class LineShape : Shape
    {
        private int x1, y1, x2, y2;

        public int X1 { get { return x1; } set { if (x1 != value) { x1 = value; Repaint(); } } }
        public int Y1 { get { return y1; } set { if (y1 != value) { y1 = value; Repaint(); } } }
        public int X2 { get { return x2; } set { if (x2 != value) { x2 = value; Repaint(); } } }
        public int Y2 { get { return y2; } set { if (y2 != value) { y2 = value; Repaint(); } } }

        protected override void Draw(Graphics g, Pen pen)
        {
            g.DrawLine(pen, x1, y1, x2, y2);
        }
    }

    /// <summary>
    /// A shape with a bounding box (Location and Size, or Left, Top, Width and Height).
    /// </summary>
    public abstract class SimpleShape : Shape
    {
        private Rectangle bounds;

        public System.Drawing.Point Location
        {
            get { return bounds.Location; }
            set { if (bounds.Location != value) { bounds.Location = value; Repaint(); } }
        }

        public Size Size
        {
            get { return bounds.Size; }
            set { if (bounds.Size != value) { bounds.Size = value; Repaint(); } }
        }

        public int Left { get { return bounds.X; } set { Location = new System.Drawing.Point(value, bounds.Y); } }
        public int Top { get { return bounds.Y; } set { Location = new System.Drawing.Point(bounds.X, value); } }
        public int Width { get { return bounds.Width; } set { Size = new Size(value, bounds.Height); } }
        public int Height { get { return bounds.Height; } set { Size = new Size(bounds.Width, value); } }

        /// <summary>The outline lies inside the bounds: the pen's last pixel is at Right - 1.</summary>
        protected Rectangle Outline
        {
            get { return new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1); }
        }
    }

    public class RectangleShape : SimpleShape
    {
        protected override void Draw(Graphics g, Pen pen)
        {
            g.DrawRectangle(pen, Outline);
        }
    }

    public class OvalShape : SimpleShape
    {
        protected override void Draw(Graphics g, Pen pen)
        {
            g.DrawEllipse(pen, Outline);
        }
    }
}
