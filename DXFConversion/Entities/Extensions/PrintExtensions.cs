/*
 * Builds multi-line text dumps of points, entities and figures, and most overloads return "null\n"
 * for a null input. Figure and list dumps compose the per-entity Print methods, and the EntityBase
 * overload dispatches to Line or Arc by runtime type. A ranged figure overload prints arcs through
 * Print2, which uses eight decimals and reports how far the endpoints sit from the stored radius.
 * StandardFigureInformationExtentions forwards extents from a figure information's Figure and
 * folds a list of them into overall bounds.
 */
using System;
using System.Collections.Generic;
using CommonToolsLibrary;

namespace DXFConversion.Entities.Extensions
{
    public static class PrintExtensions
    {
        /// <summary>
        /// A non-null point has a leading tab and no trailing newline, so the list overload places
        /// all points on one line after its "Points" header.
        /// </summary>
        public static string Print(this Point point)
        {
            if (point == null)
                return "null\n";
            else
                return string.Format("\tX=" + point.X.ToString("0.00") + ";Y=" + point.Y.ToString("0.00"));
        }

        public static string Print(this List<Point> points)
        {
            if (points == null)
                return "null\n";
            else
            {
                string str = "Points\n";
                foreach (Point point in points)
                    str += "  " + point.Print();
                return str;
            }
        }
        public static string Print(this List<EntityBase> Entities)
        {
            if (Entities == null)
                return "null\n";
            else
            {
                string str = "Entity list\n";
                foreach (EntityBase item in Entities)
                    str += "  " + item.Print();
                return str;
            }
        }

        public static string Print(this Line line)
        {
            if (line == null)
                return "null\n";
            else
                return string.Format("Line {0}\n\tStart={1}\n\tStop={2}\n\tAngle={3}\t\tLength={4}\n\tColor={5}\n",
                    line.Id.ToString(),
                    line.Start.Print(),
                    line.End.Print(),
                    line.Angle().ToString("0.000"),
                    line.Length().ToString("0.00"),
                    line.Color);
        }

        public static string Print(this Arc arc)
        {
            if (arc == null)
                return "null\n";
            else
            {
                string cw = arc.ClockWise ? "CW" : "CCW";
                return string.Format("Arc " + cw + " " + arc.Id.ToString() + "\n\tStart=" + arc.Start.Print()
                        + "\n\tStop=" + arc.End.Print()
                        + "\n\tCenter=" + arc.Center.Print()
                        + "\n\tStartAngle=" + arc.StartAngle.ToString("0.00")
                        + "\n\tEndAngle=" + arc.EndAngle.ToString("0.00")
                        + "\n\tRadius=" + arc.Radius.ToString("0.00")
                        + "\n\tLength=" + arc.Length().ToString("0.00")
                        + "\n");
            }
        }

        /// <summary>
        /// r1 and r2 are the distances from Center to Start and End. Each deviation is that
        /// distance minus Radius, and it is zero when the endpoint lies exactly on the circle.
        /// </summary>
        private static string  Print2(this Arc arc)
        {
            if (arc == null)
                return "null\n";
            else
            {
                string cw = arc.ClockWise ? "CW" : "CCW";
                double r1 = CommonToolsLibrary.MyMath.Distance2ptn(arc.Center.X, arc.Center.Y, arc.Start.X, arc.Start.Y);
                double r2 = CommonToolsLibrary.MyMath.Distance2ptn(arc.Center.X, arc.Center.Y, arc.End.X, arc.End.Y);
                return string.Format("Arc " + cw + " " + arc.Id.ToString() + "\n\tStart=" + arc.Start.Print()
                                     + "\n\tStop=" + arc.End.Print()
                                     + "\n\tCenter=" + arc.Center.Print()
                                     + "\n\tStartAngle=" + arc.StartAngle.ToString("0.00000000")
                                     + "\n\tEndAngle=" + arc.EndAngle.ToString("0.00000000")
                                     + "\n\tRadius=" + arc.Radius.ToString("0.00000000")
                                     + "\n\tLength=" + arc.Length().ToString("0.00000000")
                                     + "\n\tRadiusDeviation1=" + (r1 - arc.Radius).ToString("0.00000000")
                                     + "\n\tRadiusDeviation2=" + (r2 - arc.Radius).ToString("0.00000000")
                                     + "\n");
            }
        }

        /// <summary>
        /// A null entity, or any entity other than Line or Arc, yields an empty string rather than
        /// "null\n".
        /// </summary>
        public static string Print(this EntityBase entity)
        {
            if (entity is Line)
                return (entity as Line).Print();
            else if (entity is Arc)
                return (entity as Arc).Print();
            else
                return "";
        }

        public static string Print(this Figure figure)
        {
            if (figure == null)
                return "null\n";
            else
            {
                string str = string.Format("Figure\n\tStart=" + figure.Start.Print()
                                           + "\n\tStop=" + figure.End.Print()
                                           + "\n\tMinimum=" + figure.Minimum.Print()
                                           + "\n\tMaximum=" + figure.Maximum.Print()
                                           + "\n");


                // n advances for every entity, printed or not, so each number shown matches that
                // entity's index in Entities.
                int n = 0;
                foreach (EntityBase entity in figure.Entities)
                {
                    if (entity is Line)
                        str += "  " + n.ToString() + " " + (entity as Line).Print();
                    if (entity is Arc)
                        str += "  " + n.ToString() + " " + (entity as Arc).Print();
                    n++;
                }
                return str;
            }
        }

        public static string Print(this Figure figure,
                                   int entityStartIndex,
                                   int entityEndIndex)
        {
            if (figure == null)
                return "null\n";
            else
            {
                string str = string.Format("Figure\n\tStart=" + figure.Start.Print()
                                           + "\n\tStop=" + figure.End.Print()
                                           + "\n\tMinimum=" + figure.Minimum.Print()
                                           + "\n\tMaximum=" + figure.Maximum.Print()
                                           + "\n");

                // Both indices are clamped to the list, and the loop bound below is exclusive.
                // Example: with 5 entities and a range of -2..10, the bounds become 0..4 and
                // indices 0 to 3 are printed.
                if (entityStartIndex < 0)
                    entityStartIndex = 0;
                if (entityEndIndex >= figure.Entities.Count)
                    entityEndIndex = figure.Entities.Count - 1;


                for (int i = entityStartIndex; i < entityEndIndex; i++)
                {
                    EntityBase entity = (figure.Entities[i]);
                    if (entity is Line)
                        str += "  " + i.ToString() + " " + (entity as Line).Print();
                    if (entity is Arc)
                        str += "  " + i.ToString() + " " + (entity as Arc).Print2();
                }
                return str;
            }
        }

        /// <summary>
        /// There is no null check on the list here, and the figure texts are joined with no
        /// separator.
        /// </summary>
        public static string Print(this List<Figure> figures)
        {
            string str = "";
            foreach (Figure figure in figures)
                str += figure.Print();
            return str;
        }
    }

    public static class StandardFigureInformationExtentions
    {
        public static Point Minimum(this DXFConversion.UserControls.IStandardFigureInformation figureInformation)
        {
            return figureInformation.Figure.Minimum;
        }

        public static Point Maximum(this DXFConversion.UserControls.IStandardFigureInformation figureInformation)
        {
            return figureInformation.Figure.Maximum;
        }

        /// <summary>
        /// The fold starts at double.MaxValue, so an empty list returns (MaxValue, MaxValue). X and
        /// Y are folded independently. Example: minima (0,5) and (3,1) give (0,1), a point no
        /// single figure owns.
        /// </summary>
        public static Point Minimum(this List<DXFConversion.UserControls.IStandardFigureInformation> figureInformations)
        {
            Point p = new Point(double.MaxValue, double.MaxValue);
            foreach (UserControls.IStandardFigureInformation figureInformation in figureInformations)
            {
                p.X = Math.Min(p.X, figureInformation.Figure.Minimum.X);
                p.Y = Math.Min(p.Y, figureInformation.Figure.Minimum.Y);
            }
            return p;
        }

        /// <summary>
        /// Mirrors Minimum, starting from double.MinValue; an empty list returns (MinValue,
        /// MinValue).
        /// </summary>
        public static Point Maximum(this List<DXFConversion.UserControls.IStandardFigureInformation> figureInformations)
        {
            Point p = new Point(double.MinValue, double.MinValue);
            foreach (UserControls.IStandardFigureInformation figureInformation in figureInformations)
            {
                p.X = Math.Max(p.X, figureInformation.Figure.Maximum.X);
                p.Y = Math.Max(p.Y, figureInformation.Figure.Maximum.Y);
            }
            return p;
        }
    }
}
