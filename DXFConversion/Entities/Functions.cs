/*
 * Builds full circles (an Arc with Circle set) either from two points and a radius or from three
 * points, using MyMath for the distance, the angle and a linear solve. Both methods return null
 * when no circle results.
 */
#region ***** Using *****

using System;
using CommonToolsLibrary;

#endregion

namespace DXFConversion.Entities
{
    public static class Functions
    {
        /// <summary>
        /// Familie circles met gegeven radius die door beide punten heen gaat.
        /// Berekend op het snijpunt van de bissectrice van deze twee punten
        /// </summary>
        public static Arc[] GetCircle2PointsAndRadius(Point p1, Point p2, double radius)
        {
            // (x3, y3) is the chord midpoint and D is half the chord length. A radius shorter than
            // D cannot reach both points, so null is returned.
            double x3 = p1.X + ((p2.X - p1.X) / 2);
            double y3 = p1.Y + ((p2.Y - p1.Y) / 2);

            double D = MyMath.Distance2ptn(p1.X, p1.Y, p2.X, p2.Y) / 2;
            if (D > radius) return null;
            // L is the distance from the midpoint to each center along the perpendicular bisector,
            // by Pythagoras. For example, p1 (0,0), p2 (6,0) and radius 5 give D 3, L 4 and
            // centers (3,4) and (3,-4). When D equals the radius, L is 0 and both arcs share the
            // midpoint as center.
            double L = Math.Sqrt(Math.Pow(radius, 2) - Math.Pow(D, 2));

            double angle = MyMath.GetAngle(p1.X, p1.Y, p2.X, p2.Y);
            Arc[] arcs = new Arc[2];
            arcs[0] = new Arc();
            // The two centers lie at plus and minus 90 degrees, in radians as Math.Cos expects,
            // from the chord direction.
            arcs[0].Center.X = x3 + L * Math.Cos(angle + Math.PI / 2);
            arcs[0].Center.Y = y3 + L * Math.Sin(angle + Math.PI / 2);
            arcs[0].Radius = radius;
            arcs[0].Circle = true;

            arcs[1] = new Arc();
            arcs[1].Center.X = x3 + L * Math.Cos(angle - Math.PI / 2);
            arcs[1].Center.Y = y3 + L * Math.Sin(angle - Math.PI / 2);
            arcs[1].Radius = radius;
            arcs[1].Circle = true;
            return arcs;
        }
        public static Arc GetCircle3Points(Point p1, Point p2, Point p3)
        {
            // Each column holds one point's row of the circle equation x² + y² + Dx + Ey + F = 0,
            // rearranged as x·D + y·E + F = −(x² + y²). The first index picks x, y, 1 or the
            // right-hand side.
            double[,] values = new double[4, 3];

            values[0, 0] = p1.X;
            values[1, 0] = p1.Y;
            values[2, 0] = 1;
            values[3, 0] = -(Math.Pow(p1.X, 2) + Math.Pow(p1.Y, 2));

            values[0, 1] = p2.X;
            values[1, 1] = p2.Y;
            values[2, 1] = 1;
            values[3, 1] = -(Math.Pow(p2.X, 2) + Math.Pow(p2.Y, 2));

            values[0, 2] = p3.X;
            values[1, 2] = p3.Y;
            values[2, 2] = 1;
            values[3, 2] = -(Math.Pow(p3.X, 2) + Math.Pow(p3.Y, 2));

            var result = MyMath.Matrices.Solve(values);

            if (result != null)
            {
                Arc arc = new Arc();
                // result[3,0] and result[3,1] are read as D and E, so the center is (−D/2, −E/2).
                // For example, (0,0), (2,0) and (0,2) give D = E = −2, center (1,1) and radius √2.
                arc.Center.X = result[3, 0] / (-2);
                arc.Center.Y = result[3, 1] / (-2);
                arc.Radius = MyMath.Distance2ptn(arc.Center.X, arc.Center.Y, p1.X, p1.Y);
                arc.Circle = true;
                return arc;
            }
            return null;
        }

    }

}
