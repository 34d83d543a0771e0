/*
 * Models a 2-D arc or full circle in two linked forms: Start, End and Center points, and Radius
 * with StartAngle and EndAngle in degrees. Assigning a point recomputes radius and angles from the
 * points. Assigning radius or an angle moves Start and End around Center. Translate, Rotate,
 * Scale, Reverse and Mirror each return a transformed copy made with Clone. Most members do
 * nothing, or return null or default, when License.Licensed is false.
 */
using CommonToolsLibrary;
using DXFConversion.Entities.Interfaces;
using System;

namespace DXFConversion.Entities
{
    [Serializable()]
    public class Arc : EntityBase, EntityInterface<Arc>, EntityStartStopInterface
    {
        private Point _start;
        private Point _end;
        private Point _center;
        private double _radius;
        private double _startAngle;
        private double _endAngle;
        public bool ClockWise = false;
        public bool IsLargeArc = false;
        public bool Circle = false;

        public Arc() : base()
        {
            if (!License.Licensed) return;
            _start = new Point();
            _end = new Point();
            _center = new Point();
        }

        /// <summary>
        /// Writing Start.X and the like changes the existing Point objects without going through
        /// the property setters, so CalcRadiusAndAngles has to be called explicitly at the end. The
        /// radius comes from the Start–Center distance only.
        /// </summary>
        public Arc(double X1, double Y1, double X2, double Y2, double Cx, double Cy)
            : this()
        {
            if (!License.Licensed) return;
            this.Start.X = X1;
            this.Start.Y = Y1;
            this.End.X = X2;
            this.End.Y = Y2;
            this.Center.X = Cx;
            this.Center.Y = Cy;
            CalcRadiusAndAngles();
        }

        /// <summary>
        /// Setting Radius runs CalcStartPoint with the still-zero angles, which puts Start and End
        /// at (Cx + radius, Cy). The next lines then move both to (Cx − radius, Cy). Example:
        /// centre (5,5) and radius 2 give Start = End = (3,5), while both angles stay 0.
        /// </summary>
        public Arc(double Cx, double Cy, double radius)
            : this()
        {
            if (!License.Licensed) return;
            this.Center.X = Cx;
            this.Center.Y = Cy;
            this.Radius = radius;
            this.Start.X = this.Center.X - radius;
            this.Start.Y = this.Center.Y;
            this.End.X = this.Start.X;
            this.End.Y = this.Start.Y;
            this.Circle = true;
        }

        public Arc(Point CenterPoint, double radius)
            : this()
        {
            if (!License.Licensed) return;
            this.Center = CenterPoint.Clone();
            this.Radius = radius;
            this.Start.X = this.Center.X - radius;
            this.Start.Y = this.Center.Y;
            this.End.X = this.Start.X;
            this.End.Y = this.Start.Y;
            this.Circle = true;
        }

        /// <summary>
        /// Only assigning a new Point triggers recalculation. Changing X or Y on the returned
        /// object leaves Radius and the angles as they were.
        /// </summary>
        public Point Start
        {
            get { return _start; }
            set { _start = value; CalcRadiusAndAngles(); }
        }

        public Point End
        {
            get { return _end; }
            set { _end = value; CalcRadiusAndAngles(); }
        }

        public Point Center
        {
            get { return _center; }
            set { _center = value; CalcRadiusAndAngles(); }
        }

        public double Radius
        {
            get { return _radius; }
            set { _radius = value; CalcStartPoint(); }
        }

        public double StartAngle
        {
            get { return _startAngle; }
            set
            {
                _startAngle = value;
                CalcStartPoint();
            }
        }

        public double EndAngle
        {
            get { return _endAngle; }
            set { _endAngle = value; CalcStartPoint(); }
        }

        /// <summary>
        /// Puts Start and End on the circle of _radius around Center at the stored angles, updating
        /// the existing Point objects. It returns early while any point is null.
        /// </summary>
        private void CalcStartPoint()
        {
            if (!License.Licensed) return;
            if (this.Start == null) return;
            if (this.End == null) return;
            if (this.Center == null) return;
            while (_startAngle > 360) _startAngle -= 360;
            while (_startAngle < 0) _startAngle += 360;
            while (_endAngle > 360) _endAngle -= 360;
            while (_endAngle < 0) _endAngle += 360;
            // The loops above fold each angle into 0..360, keeping 360 itself, and store the
            // result: 450 becomes 90 and −30 becomes 330.
            double SA = MyMath.DegToRad(_startAngle), EA = MyMath.DegToRad(_endAngle);
            this.Start.X = this.Center.X + _radius * Math.Cos(SA);
            this.Start.Y = this.Center.Y + _radius * Math.Sin(SA);
            this.End.X = this.Center.X + _radius * Math.Cos(EA);
            this.End.Y = this.Center.Y + _radius * Math.Sin(EA);
        }

        /// <summary>
        /// Inverse of CalcStartPoint: the radius is the Start–Center distance, and each angle is
        /// the direction from Center to that point, in degrees, folded into 0..360. End's distance
        /// from Center is never checked.
        /// </summary>
        private void CalcRadiusAndAngles()
        {
            if (!License.Licensed) return;
            if (this.Start == null) return;
            if (this.End == null) return;
            if (this.Center == null) return;
            _radius = MyMath.Distance2ptn(this.Start.X, this.Start.Y, this.Center.X, this.Center.Y);
            _startAngle = MyMath.RadToDeg(MyMath.GetAngle(this.Center.X, this.Center.Y, this.Start.X, this.Start.Y));
            while (_startAngle > 360) _startAngle -= 360;
            while (_startAngle < 0) _startAngle += 360;
            _endAngle = MyMath.RadToDeg(MyMath.GetAngle(this.Center.X, this.Center.Y, this.End.X, this.End.Y));
            while (_endAngle > 360) _endAngle -= 360;
            while (_endAngle < 0) _endAngle += 360;
        }

        /// <summary>
        /// Each point assignment on the clone reruns CalcRadiusAndAngles. The earlier runs mix
        /// moved and unmoved points, and only the final Center assignment sees all three; Rotate
        /// and Scale repeat this order.
        /// </summary>
        public Arc Translate(double offsetX, double offsetY)
        {
            if (!License.Licensed) return null;
            Arc _t = this.Clone();
            _t.Start = this.Start.Translate(offsetX, offsetY);
            _t.End = this.End.Translate(offsetX, offsetY);
            _t.Center = this.Center.Translate(offsetX, offsetY);
            return _t;
        }

        public Arc Rotate(double angleInDegr, Point rotationPoint)
        {
            if (!License.Licensed) return null;
            Arc _t = this.Clone();
            _t.Start = _t.Start.Rotate(angleInDegr, rotationPoint);
            _t.End = _t.End.Rotate(angleInDegr, rotationPoint);
            _t.Center = _t.Center.Rotate(angleInDegr, rotationPoint);
            return _t;
        }

        public Arc Scale(double scaleFactor, Point basePoint)
        {
            if (!License.Licensed) return null;
            Arc _t = this.Clone();
            _t.Start = _t.Start.Scale(scaleFactor, basePoint);
            _t.End = _t.End.Scale(scaleFactor, basePoint);
            _t.Center = _t.Center.Scale(scaleFactor, basePoint);
            return _t;
        }

        /// <summary>
        /// The setters recompute the angles, so StartAngle and EndAngle trade values, and ClockWise
        /// is inverted.
        /// </summary>
        public Arc Reverse()
        {
            Arc A = Clone();
            Point P1 = A.Start;
            A.Start = A.End;
            A.End = P1;
            A.ClockWise = !A.ClockWise;
            return A;
        }

        public Arc Mirror(Point p1, Point p2)
        {
            double R1 = MyMath.RadToDeg(MyMath.GetAngle(p1.X, p1.Y, p2.X, p2.Y));
            // Rotates so that the line p1→p2 lies along the x axis, reflects Y about p1.Y (as
            // Line.Mirror does), and then rotates back.
            Arc A = Rotate(-R1, p1);
            // These reflections write coordinates in place, so nothing is recalculated until the
            // Start/End swap below. That swap refreshes the angles and reverses the traversal
            // order the reflection flipped. ClockWise is left unchanged.
            A.Center.Y = 2 * p1.Y - A.Center.Y;
            A.Start.Y = 2 * p1.Y - A.Start.Y;
            A.End.Y = 2 * p1.Y - A.End.Y;
            Point PSwap = A.Start.Clone();
            A.Start = A.End;
            A.End = PSwap;
            Arc A1 = A.Rotate(R1, p1);
            return A1;
        }

        /// <summary>
        /// MemberwiseClone copies every field, including ClockWise, Circle, Id and Tag, but it
        /// shares the Point references, so each of the five points is replaced by its own Clone.
        /// The Start, End and Center setters then rerun CalcRadiusAndAngles on the copies.
        /// </summary>
        public Arc Clone()
        {
            if (!License.Licensed) return null;
            Arc _t = base.MemberwiseClone() as Arc;
            _t.Minimum = this.Minimum.Clone();
            _t.Maximum = this.Maximum.Clone();
            _t.Start = this.Start.Clone();
            _t.End = this.End.Clone();
            _t.Center = this.Center.Clone();
            return _t;
        }

        /// <summary>
        /// Reflection variant: each public property of T that is non-indexed, non-null and
        /// writable, and whose type has a public parameterless instance Clone method, is replaced
        /// by that method's result. Public fields such as Minimum and Maximum are not properties,
        /// so they stay shared here.
        /// </summary>
        public T Clone<T>()
        {
            if (!License.Licensed) return default(T);
            T _t = (T)base.MemberwiseClone();
            var properties = typeof(T).GetProperties();
            foreach (var prop in properties)
            {
                var cloneableInterface = prop.PropertyType.GetMethod("Clone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, Type.EmptyTypes, null);
                var value = prop.GetIndexParameters().Length == 0 ? prop.GetValue(_t) : null;
                if (cloneableInterface != null && value != null && prop.CanWrite)
                {
                    prop.SetValue(_t, cloneableInterface.Invoke(value, new object[] { }));
                }
            }
            return _t;
        }
    }
}
