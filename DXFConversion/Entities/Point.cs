/*
 * A coordinate whose translate, rotate and scale operations each return a modified clone, with a
 * tolerant equality used to decide whether path endpoints meet. Only X and Y are transformed or
 * compared; Z is copied unchanged.
 */
using System;
using System.Xml.Serialization;
using CommonToolsLibrary;

namespace DXFConversion.Entities
{
    [Serializable()]
    public class Point
    {
        public double X;
        public double Y;
        public double Z;

        #region ***** Ctor *****
        public Point() { }
        public Point(double x, double y) : this() { X = x; Y = y; }
        public Point(double x, double y, double z) : this(x, y) { Z = z; }
        #endregion

        #region ***** Functions *****
        public Point Translate(double offsetX, double offsetY)
        {
            Point p = Clone();
            p.X = X + offsetX;
            p.Y = Y + offsetY;
            return p;
        }
        public Point Rotate(double angleInDegr, Point rotationPoint)
        {
            Point p = Clone();
            // RotatePoint takes radians and works on ref locals, whose results are then written
            // back to the clone.
            double pX = p.X;
            double pY = p.Y;
            MyMath.RotatePoint(ref pX, ref pY, MyMath.DegToRad(angleInDegr), rotationPoint.X, rotationPoint.Y);
            p.X = pX;
            p.Y = pY;
            return p;
        }
        public Point Scale(double scaleFactor, Point basePoint)
        {
            Point p = Clone();
            // Each coordinate's offset from basePoint is multiplied; for example, (4,2) scaled by
            // 2 about (1,1) gives (7,3).
            p.X = (p.X - basePoint.X) * scaleFactor + basePoint.X;
            p.Y = (p.Y - basePoint.Y) * scaleFactor + basePoint.Y;
            return p;
        }
        public System.Windows.Point ToWindowsPoint() => new System.Windows.Point() { X = X, Y = Y };
        public bool Equals(Point p)
        {
            if (p == null) return false;
            return (Equals(p.X, p.Y));
        }
        /// <summary>
        /// Each axis may differ by up to Settings.MinimumGapDistance, inclusive, so the accepted
        /// region is a square rather than a circle, and Z is ignored.
        /// </summary>
        public bool Equals(double x, double y)
        {
            if (Math.Abs(x - X) > Settings.MinimumGapDistance) return false;
            if (Math.Abs(y - Y) > Settings.MinimumGapDistance) return false;
            return true;
        }
        /// <summary>
        /// MemberwiseClone copies all three doubles, so the copy is fully independent.
        /// </summary>
        public Point Clone()
        {
            Point p = MemberwiseClone() as Point;
            return p;
        }
        #endregion
    }
}
