/*
 * Represents a straight segment between two Points and returns transformed copies through the
 * Point operations, leaving the original unchanged. Clone copies the bounds and both endpoints, so
 * a copy shares no Point with its source. A reflection-based Clone<T> deep-copies the properties
 * that expose a public parameterless Clone. When License.Licensed is false, the constructors leave
 * Start and End null and most methods return null.
 */
using System;
using DXFConversion.Entities.Interfaces;
using CommonToolsLibrary;
using System.Reflection;

namespace DXFConversion.Entities
{
    [Serializable()]
    public class Line : EntityBase, EntityInterface<Line>, EntityStartStopInterface
    {
        #region ***** Ctor *****
        public Line()
        {
            // Without a license, Start and End stay null, and the constructors that chain here
            // then also skip their assignments.
            if (!License.Licensed) { return; }
            Start = new Point();
            End = new Point();
        }
        public Line(double X1, double Y1, double X2, double Y2) : this()
        {
            if (!License.Licensed) { return; }
            Start.X = X1; Start.Y = Y1;
            End.X = X2; End.Y = Y2;
        }
        public Line(Point startPoint, Point endPoint) : this()
        {
            if (!License.Licensed) { return; }
            // The given Point objects are stored by reference, so later changes to them move this
            // line.
            Start = startPoint;
            End = endPoint;
        }
        #endregion

        #region ***** Properties *****
        public Point Start { get; set; }
        public Point End { get; set; }
        #endregion

        #region ***** Functions *****
        public Line Translate(double offsetX, double offsetY)
        {
            if (!License.Licensed) return null;

            // Clone copies the rest of the line; the endpoints are then replaced with new Points,
            // so the source keeps its coordinates.
            Line line = Clone();
            line.Start = Start.Translate(offsetX, offsetY);
            line.End = End.Translate(offsetX, offsetY);
            return line;
        }
        public Line Rotate(double angleInDegr, Point rotationPoint)
        {
            if (!License.Licensed) return null;
            Line line = Clone();
            line.Start = Start.Rotate(angleInDegr, rotationPoint);
            line.End = End.Rotate(angleInDegr, rotationPoint);
            return line;
        }
        public Line Scale(double scaleFactor, Point basePoint)
        {
            if (!License.Licensed) return null;
            Line line = Clone();
            line.Start = Start.Scale(scaleFactor, basePoint);
            line.End = End.Scale(scaleFactor, basePoint);
            return line;
        }
        /// <summary>
        /// Swapping the cloned endpoints flips only the direction; the geometry stays the same.
        /// </summary>
        public Line Reverse()
        {
            Line line = Clone();
            var p = line.Start;
            line.Start = line.End;
            line.End = p;
            return line;
        }
        public Line Mirror(Point p1, Point p2)
        {
            // The line is rotated about p1 so that the axis p1→p2 lies horizontal, its Y values
            // are reflected about p1.Y, and it is rotated back. With p1.Y at 1, a point at Y 3
            // becomes Y −1. GetAngle yields radians, hence the conversion for Rotate, which takes
            // degrees.
            double rotationAngle = MyMath.RadToDeg(MyMath.GetAngle(p1.X, p1.Y, p2.X, p2.Y));
            Line line = Rotate(-rotationAngle, p1);
            line.Start.Y = 2 * p1.Y - line.Start.Y;
            line.End.Y = 2 * p1.Y - line.End.Y;
            return line.Rotate(rotationAngle, p1);
        }
        public Line Clone()
        {
            if (!License.Licensed) return null;
            Line line = MemberwiseClone() as Line;
            line.Minimum = Minimum.Clone();
            line.Maximum = Maximum.Clone();
            line.Start = Start.Clone();
            line.End = End.Clone();
            return line;
        }
        /// <summary>
        /// First makes a shallow copy with MemberwiseClone; the cast throws InvalidCastException if
        /// T is not a type Line converts to. Then every public property that holds a value, is
        /// writable, is not an indexer and whose type has a public parameterless Clone receives the
        /// result of that Clone, so Start and End become independent copies.
        /// </summary>
        public T Clone<T>()
        {
            if (!License.Licensed) return default(T);
            T cloneObject = (T)MemberwiseClone();
            PropertyInfo[] properties = typeof(T).GetProperties();

            foreach (PropertyInfo property in properties)
            {
                MethodInfo cloneMethod = property.PropertyType.GetMethod("Clone", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                object value = property.GetIndexParameters().Length == 0 ? property.GetValue(cloneObject, null) : null;
                if (cloneMethod != null && value != null && property.CanWrite)
                {
                    property.SetValue(cloneObject, cloneMethod.Invoke(value, new object[] { }), null);
                }
            }
            return cloneObject;
        }
        #endregion
    }
}
