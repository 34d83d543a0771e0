/*
 * Editable toolbox arc held in two interchangeable forms: a centre with radius and start/end
 * angles, or three points on the arc. Each form carries an Enabled flag, and HandleOnPropChanged
 * switches off the other form whenever one is enabled, enabling whichever form was just edited.
 * After each change, ProcessAll rebuilds the disabled form from the enabled one, with
 * InhibitOnPropChanged set so its own writes do not re-enter the handler. The nested option
 * classes relay sub-point changes with a prefix such as "P1.", so the outer handler treats them as
 * edits of that option.
 */
using CommonToolsLibrary;
using DXFConversion.Entities;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DXFConversion.UserControls.Classes
{
    [System.Serializable]
    public class ToolBox_Arc : ToolBox_BaseClass, IF_ToolBoxEntity, INotifyPropertyChanged
    {
        [Category("Hide")]
        public int ID { get; set; }

        [Category("Option")]
        public ToolBox_Arc_Radius_Angles Radius_Angles { get; set; }

        [Category("Option")]
        public ToolBox_Arc_3Points ThreePoints { get; set; }

        public ToolBox_Arc()
        {
            Radius_Angles = new ToolBox_Arc_Radius_Angles();
            ThreePoints = new ToolBox_Arc_3Points();

            EnableEvents();
        }

        ~ToolBox_Arc()
        {
            DisableEvents();
        }

        /// <summary>
        /// Handlers bind to the objects present at that moment. After replacing Radius_Angles,
        /// ThreePoints or CenterPoint through a setter, call DisableEvents before the replacement
        /// and EnableEvents after it. CenterPoint is watched both directly and through the
        /// Radius_Angles relay, so one centre edit runs HandleOnPropChanged twice.
        /// </summary>
        public void EnableEvents()
        {
            Radius_Angles.PropertyChanged += HandleOnPropChanged;
            Radius_Angles.CenterPoint.PropertyChanged += HandleOnPropChanged;
            ThreePoints.PropertyChanged += HandleOnPropChanged;
        }

        public void DisableEvents()
        {
            Radius_Angles.PropertyChanged -= HandleOnPropChanged;
            Radius_Angles.CenterPoint.PropertyChanged -= HandleOnPropChanged;
            ThreePoints.PropertyChanged -= HandleOnPropChanged;
        }

        /// <summary>
        /// Set around ProcessAll, Translate and Rotate so that their own property writes, which
        /// still raise events, return early from HandleOnPropChanged instead of recursing.
        /// </summary>
        private bool InhibitOnPropChanged = false;
        /// <summary>
        /// Normally only one form is enabled, so only one block runs. If both are enabled, the
        /// angle form is first written into the points and then read back from them.
        /// </summary>
        public void ProcessAll()
        {
            InhibitOnPropChanged = true;

            if (Radius_Angles.Enabled)
            {
                // P1 and P3 lie at the start and end angles, and P2 midway between them going counterclockwise.
                // Example: centre (0,0), radius 10 and angles 0 and 90 give P1 (10,0), P2 at 45° ≈
                // (7.07,7.07) and P3 (0,10). With start 270 and end 90 the middle is 360.
                double midAngle = (Radius_Angles.StartAngle + Radius_Angles.EndAngle + (Radius_Angles.EndAngle < Radius_Angles.StartAngle ? 360.0 : 0.0)) / 2.0;
                ThreePoints.P1.X = Radius_Angles.CenterPoint.X + Radius_Angles.Radius * System.Math.Cos(MyMath.DegToRad(Radius_Angles.StartAngle));
                ThreePoints.P1.Y = Radius_Angles.CenterPoint.Y + Radius_Angles.Radius * System.Math.Sin(MyMath.DegToRad(Radius_Angles.StartAngle));
                ThreePoints.P2.X = Radius_Angles.CenterPoint.X + Radius_Angles.Radius * System.Math.Cos(MyMath.DegToRad(midAngle));
                ThreePoints.P2.Y = Radius_Angles.CenterPoint.Y + Radius_Angles.Radius * System.Math.Sin(MyMath.DegToRad(midAngle));
                ThreePoints.P3.X = Radius_Angles.CenterPoint.X + Radius_Angles.Radius * System.Math.Cos(MyMath.DegToRad(Radius_Angles.EndAngle));
                ThreePoints.P3.Y = Radius_Angles.CenterPoint.Y + Radius_Angles.Radius * System.Math.Sin(MyMath.DegToRad(Radius_Angles.EndAngle));
            }

            if (ThreePoints.Enabled)
            {
                // Recovers the centre and radius from the three points. If GetCircle3Points
                // returns null, Radius_Angles keeps its previous values.
                Arc A1 = Functions.GetCircle3Points(new Point(ThreePoints.P1.X, ThreePoints.P1.Y), new Point(ThreePoints.P2.X, ThreePoints.P2.Y), new Point(ThreePoints.P3.X, ThreePoints.P3.Y));
                if (A1 != null)
                {
                    Radius_Angles.CenterPoint.X = A1.Center.X;
                    Radius_Angles.CenterPoint.Y = A1.Center.Y;
                    Radius_Angles.Radius = A1.Radius;
                    // Start and end angles come from P1 and P3; P2 is used only to choose the
                    // direction.
                    Radius_Angles.StartAngle = MyMath.RadToDeg(MyMath.GetAngle(Radius_Angles.CenterPoint.X, Radius_Angles.CenterPoint.Y, ThreePoints.P1.X, ThreePoints.P1.Y));
                    Radius_Angles.EndAngle = MyMath.RadToDeg(MyMath.GetAngle(Radius_Angles.CenterPoint.X, Radius_Angles.CenterPoint.Y, ThreePoints.P3.X, ThreePoints.P3.Y));
                    double DA2 = MyMath.RadToDeg(MyMath.GetAngle(Radius_Angles.CenterPoint.X, Radius_Angles.CenterPoint.Y, ThreePoints.P2.X, ThreePoints.P2.Y));
                    // Swapping makes the sweep from StartAngle to EndAngle pass through P2.
                    // Example: centre (0,0), P1 (0,10) at 90°, P2 (10,0) at 0° and P3 (0,−10) at
                    // 270°. If AngleWithing2AnglesDegr reports 0° as outside 90..270, the result
                    // is start 270 and end 90.
                    if (!MyMath.AngleWithing2AnglesDegr(DA2, Radius_Angles.StartAngle, Radius_Angles.EndAngle))
                    {
                        double t = Radius_Angles.StartAngle;
                        Radius_Angles.StartAngle = Radius_Angles.EndAngle;
                        Radius_Angles.EndAngle = t;
                    }
                }
            }

            InhibitOnPropChanged = false;
        }

        /// <summary>
        /// Only the enabled form moves; the other keeps its old coordinates until the next
        /// ProcessAll. Radius and angles do not change under translation, so only the centre
        /// shifts.
        /// </summary>
        public void Translate(double dx, double dy)
        {
            InhibitOnPropChanged = true;

            if (Radius_Angles.Enabled)
            {
                Radius_Angles.CenterPoint.X += dx;
                Radius_Angles.CenterPoint.Y += dy;
            }

            if (ThreePoints.Enabled)
            {
                ThreePoints.P1.X += dx;
                ThreePoints.P1.Y += dy;
                ThreePoints.P2.X += dx;
                ThreePoints.P2.Y += dy;
                ThreePoints.P3.X += dx;
                ThreePoints.P3.Y += dy;
            }

            InhibitOnPropChanged = false;
        }

        /// <summary>
        /// The angle is given in degrees and converted once to radians for RotatePoint. The angle
        /// form shifts StartAngle and EndAngle by the same degrees without folding them, so 350 +
        /// 20 is stored as 370.
        /// </summary>
        public void Rotate(double cx, double cy, double angle)
        {
            InhibitOnPropChanged = true;

            double DA = MyMath.DegToRad(angle), i1 = 0, i2 = 0;

            if (ThreePoints.Enabled)
            {
                i1 = ThreePoints.P1.X; i2 = ThreePoints.P1.Y; MyMath.RotatePoint(ref i1, ref i2, DA, cx, cy); ThreePoints.P1.X = i1; ThreePoints.P1.Y = i2;
                i1 = ThreePoints.P2.X; i2 = ThreePoints.P2.Y; MyMath.RotatePoint(ref i1, ref i2, DA, cx, cy); ThreePoints.P2.X = i1; ThreePoints.P2.Y = i2;
                i1 = ThreePoints.P3.X; i2 = ThreePoints.P3.Y; MyMath.RotatePoint(ref i1, ref i2, DA, cx, cy); ThreePoints.P3.X = i1; ThreePoints.P3.Y = i2;
            }

            if (Radius_Angles.Enabled)
            {
                i1 = Radius_Angles.CenterPoint.X; i2 = Radius_Angles.CenterPoint.Y; MyMath.RotatePoint(ref i1, ref i2, DA, cx, cy); Radius_Angles.CenterPoint.X = i1; Radius_Angles.CenterPoint.Y = i2;
                Radius_Angles.StartAngle += angle;
                Radius_Angles.EndAngle += angle;
            }

            InhibitOnPropChanged = false;
        }

        /// <summary>
        /// Each coordinate maps to base + (value − base) × factor, so (5,0) scaled by 2 about (1,0)
        /// becomes (9,0). InhibitOnPropChanged is not set here, so each write reaches
        /// HandleOnPropChanged and reruns ProcessAll before the next write.
        /// </summary>
        public void Scale(double x, double y, double factor)
        {
            if (ThreePoints.Enabled)
            {
                ThreePoints.P1.X = (ThreePoints.P1.X - x) * factor + x;
                ThreePoints.P1.Y = (ThreePoints.P1.Y - y) * factor + y;
                ThreePoints.P2.X = (ThreePoints.P2.X - x) * factor + x;
                ThreePoints.P2.Y = (ThreePoints.P2.Y - y) * factor + y;
                ThreePoints.P3.X = (ThreePoints.P3.X - x) * factor + x;
                ThreePoints.P3.Y = (ThreePoints.P3.Y - y) * factor + y;
            }

            if (Radius_Angles.Enabled)
            {
                Radius_Angles.CenterPoint.X = (Radius_Angles.CenterPoint.X - x) * factor + x;
                Radius_Angles.CenterPoint.Y = (Radius_Angles.CenterPoint.Y - y) * factor + y;
                Radius_Angles.Radius *= factor;
            }
        }

        /// <summary>
        /// Example: editing ThreePoints.P1.X arrives with sender ThreePoints and name "P1.X". The
        /// non-Enabled branch enables ThreePoints, whose Enabled event re-enters this handler and
        /// switches Radius_Angles off. ProcessAll then rebuilds the angle form. A sender that is
        /// not an IF_ToolBoxOption goes straight to ProcessAll.
        /// </summary>
        private void HandleOnPropChanged(object sender, PropertyChangedEventArgs e)
        {
            if (InhibitOnPropChanged) return;

            if (sender is IF_ToolBoxOption)
            {
                IF_ToolBoxOption s = sender as IF_ToolBoxOption;
                if (e.PropertyName == "Enabled")
                {
                    // Switching an option off leaves the other one as it is, so both can end up
                    // disabled.
                    if (s.Enabled)
                    {
                        if (sender != ThreePoints) ThreePoints.Enabled = false;
                        if (sender != Radius_Angles) Radius_Angles.Enabled = false;
                    }
                }
                else s.Enabled = true;
            }

            ProcessAll();

            // The outward name joins the sender's type name and the property, e.g.
            // "ToolBox_Arc_3Points.P1.X".
            OnPropertyChanged(sender.GetType().Name + "." + e.PropertyName);
        }

        /// <summary>
        /// Centre, radius and angles in degrees. Each setter calls OnPropertyChanged only when the
        /// value changes: Radius is compared with MyMath.Equals, while Enabled and the angles use
        /// exact equality.
        /// </summary>
        [System.Serializable]
        public class ToolBox_Arc_Radius_Angles : ToolBox_BaseClass, IF_ToolBoxOption
        {
            private bool _enabled;
            public bool Enabled { get { return _enabled; } set { if (value != _enabled) { _enabled = value; OnPropertyChanged("Enabled"); } } }

            [Category("Pickable")]
            public ToolBox_Point CenterPoint { get; set; }

            private double _radius;
            public double Radius { get { return _radius; } set { if (!MyMath.Equals(value, _radius)) { _radius = value; OnPropertyChanged("Radius"); } } }

            private double _startAngle;
            public double StartAngle { get { return _startAngle; } set { if (value != _startAngle) { _startAngle = value; OnPropertyChanged("StartAngle"); } } }

            private double _endAngle;
            public double EndAngle { get { return _endAngle; } set { if (value != _endAngle) { _endAngle = value; OnPropertyChanged("EndAngle"); } } }

            private double _cx = 0;
            private double _cy = 0;

            public ToolBox_Arc_Radius_Angles()
            {
                CenterPoint = new ToolBox_Point();
                EnableEvents();
            }

            ~ToolBox_Arc_Radius_Angles()
            {
                DisableEvents();
            }

            public void EnableEvents()
            {
                CenterPoint.PropertyChanged += HandleOnPropChangedCenterPoint;
            }

            public void DisableEvents()
            {
                CenterPoint.PropertyChanged -= HandleOnPropChangedCenterPoint;
            }

            /// <summary>
            /// Prefixing "CenterPoint." makes a centre edit count as an edit of this option, which
            /// the outer handler turns into enabling it.
            /// </summary>
            private void HandleOnPropChangedCenterPoint(object sender, PropertyChangedEventArgs e)
            {
                OnPropertyChanged("CenterPoint." + e.PropertyName);
            }
        }

        /// <summary>
        /// Three points as ProcessAll reads them: P1 at the start angle, P2 between the ends, and
        /// P3 at the end angle.
        /// </summary>
        [System.Serializable]
        public class ToolBox_Arc_3Points : ToolBox_BaseClass, IF_ToolBoxOption
        {
            private bool _enabled;
            public bool Enabled { get { return _enabled; } set { if (value != _enabled) { _enabled = value; OnPropertyChanged("Enabled"); } } }

            [Category("Pickable")]
            public ToolBox_Point P1 { get; set; }

            [Category("Pickable")]
            public ToolBox_Point P2 { get; set; }

            [Category("Pickable")]
            public ToolBox_Point P3 { get; set; }

            public ToolBox_Arc_3Points()
            {
                P1 = new ToolBox_Point();
                P2 = new ToolBox_Point();
                P3 = new ToolBox_Point();

                EnableEvents();
            }

            ~ToolBox_Arc_3Points()
            {
                DisableEvents();
            }

            public void EnableEvents()
            {
                P1.PropertyChanged += HandleOnPropChangedP1;
                P2.PropertyChanged += HandleOnPropChangedP2;
                P3.PropertyChanged += HandleOnPropChangedP3;
            }

            public void DisableEvents()
            {
                P1.PropertyChanged -= HandleOnPropChangedP1;
                P2.PropertyChanged -= HandleOnPropChangedP2;
                P3.PropertyChanged -= HandleOnPropChangedP3;
            }

            private void HandleOnPropChangedP1(object sender, PropertyChangedEventArgs e)
            {
                OnPropertyChanged("P1." + e.PropertyName);
            }

            private void HandleOnPropChangedP2(object sender, PropertyChangedEventArgs e)
            {
                OnPropertyChanged("P2." + e.PropertyName);
            }

            private void HandleOnPropChangedP3(object sender, PropertyChangedEventArgs e)
            {
                OnPropertyChanged("P3." + e.PropertyName);
            }
        }
    }
}
