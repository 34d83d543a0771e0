/*
 * Comparison functions for sorting points by one coordinate, with ties broken by the other
 * coordinate; the descending variants negate the ascending result.
 */
using System;
using CommonToolsLibrary;

namespace DXFConversion.Entities.Classes
{
    public static class SortPoints
    {
        /// <summary>
        /// X decides the order only when MyMath.Equals says the values differ; otherwise Y decides
        /// it. Example: (1,3) against (2,0) returns -1, so (1,3) sorts first.
        /// </summary>
        public static Int32 XAscending(Point p1, Point p2)
        {
            if (!CommonToolsLibrary.MyMath.Equals(p1.X, p2.X))
            {
                if (p2.X < p1.X)
                    return +1;
                else
                    if (p2.X > p1.X)
                    return -1;
            }

            if (!CommonToolsLibrary.MyMath.Equals(p1.Y, p2.Y))
            {
                if (p2.Y < p1.Y)
                    return +1;
                else
                    if (p2.Y > p1.Y)
                    return -1;
            }
            return 0;
        }

        public static Int32 XDescending(Point p1, Point p2)
        {
            return -XAscending(p1, p2);
        }

        /// <summary>
        /// Unlike XAscending, this uses plain comparisons with no MyMath.Equals check, so even
        /// nearly equal Y values decide the order.
        /// </summary>
        public static Int32 YAscending(Point p1, Point p2)
        {
            if (p2.Y < p1.Y)
                return +1;
            else
                if (p2.Y > p1.Y)
                return -1;
            else
                if (p2.X < p1.X)
                return +1;
            else
                if (p2.X > p1.X)
                return -1;
            else
                return 0;
        }

        public static Int32 YDescending(Point p1, Point p2)
        {
            return -YAscending(p1, p2);
        }

    }
}
