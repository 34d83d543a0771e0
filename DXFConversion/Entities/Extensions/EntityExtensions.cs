using System;
using System.Collections.Generic;
using System.Linq;
using CommonToolsLibrary;

namespace DXFConversion.Entities.Extensions
{
    /// <summary>
    /// Geometry of lines, arcs and figures. Angles are in degrees. Intersection works on the
    /// extended geometry (a line as an endless line, an arc as its full circle); only for a figure
    /// are the points kept that lie on the figure's own entities. Positions along an entity or
    /// figure are distances from its start, in the running direction.
    /// </summary>
    public static class EntityExtensions
    {
        private static double Tol => Settings.MinimumGapDistance;

        #region ***** Measures *****
        /// <summary>
        /// Length of a line, arc (running direction, full circle 2·pi·r) or figure; 0 for null.
        /// </summary>
        public static double Length(this EntityBase entity)
        {
            if (entity is Line l)
                return l.Start.DistanceTo(l.End);
            if (entity is Arc a)
                return a.Radius * MyMath.DegToRad(Sweep(a));
            if (entity is Figure f)
                return f.Entities.Sum(e => e.Length());
            return 0;
        }

        /// <summary>
        /// Direction from Start to End, 0..360 degrees.
        /// </summary>
        public static double Angle(this Line line)
        {
            return MyMath.RadToDeg(line.Start.AngleTo(line.End));
        }

        /// <summary>
        /// Direction from p1 to p2 in radians, 0..2·pi.
        /// </summary>
        public static double AngleTo(this Point p1, Point p2)
        {
            return MyMath.GetAngle(p1.X, p1.Y, p2.X, p2.Y);
        }

        public static double DistanceTo(this Point p1, Point p2)
        {
            return MyMath.Distance2ptn(p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Distance from the point to the nearest point of the entity.
        /// </summary>
        public static double DistanceTo(this EntityBase entity, Point p)
        {
            return Closest(entity, p).DistanceTo(p);
        }

        /// <summary>
        /// Position along the figure of the figure's point nearest to p.
        /// </summary>
        public static double DistanceFromStart(this Figure fig, Point p)
        {
            double pos;
            EntityBase ent;
            fig.HasPoint(fig.ClosestPoint(p), out pos, out ent);
            return pos;
        }

        public static bool InRange(this Point p, double x1, double y1, double x2, double y2)
        {
            return p.X >= Math.Min(x1, x2) && p.X <= Math.Max(x1, x2) && p.Y >= Math.Min(y1, y2) && p.Y <= Math.Max(y1, y2);
        }

        /// <summary>
        /// True when the entity's bounding box overlaps the rectangle.
        /// </summary>
        public static bool InRange(this EntityBase entity, double x1, double y1, double x2, double y2)
        {
            if (entity is Line l) l.Update();
            if (entity is Arc a) a.Update();
            return entity.Minimum.X <= Math.Max(x1, x2) && entity.Maximum.X >= Math.Min(x1, x2)
                && entity.Minimum.Y <= Math.Max(y1, y2) && entity.Maximum.Y >= Math.Min(y1, y2);
        }
        #endregion

        #region ***** Points on entities *****
        public static bool HasPoint(this EntityBase entity, Point p)
        {
            double pos;
            EntityBase ent;
            return p != null && entity.HasPoint(p, out pos, out ent);
        }

        /// <summary>
        /// Finds p on the entity (for a figure: on the first of its entities that holds p). pos is
        /// the position of p, ent the line or arc holding it. A null p stands for the start.
        /// </summary>
        public static bool HasPoint(this EntityBase entity, Point p, out double pos, out EntityBase ent)
        {
            pos = 0;
            ent = null;
            if (entity is Figure fig)
            {
                double offset = 0;
                foreach (EntityBase e in fig.Entities)
                {
                    double local;
                    if (e.HasPoint(p, out local, out ent))
                    {
                        pos = offset + local;
                        return true;
                    }
                    offset += e.Length();
                }
                return false;
            }
            if (p != null)
            {
                if (Closest(entity, p).DistanceTo(p) > Tol)
                    return false;
                pos = Position(entity, p);
            }
            ent = entity;
            return true;
        }

        /// <summary>
        /// The points of the list that lie on the entity.
        /// </summary>
        public static List<Point> PointsOf(this List<Point> points, EntityBase entity)
        {
            return points.Where(p => entity.HasPoint(p)).ToList();
        }

        /// <summary>
        /// Removes every point equal (Point.Equals) to an earlier one.
        /// </summary>
        public static void RemoveEquals(this List<Point> points)
        {
            for (int i = points.Count - 1; i > 0; i--)
                if (points.Take(i).Any(p => p.Equals(points[i])))
                    points.RemoveAt(i);
        }

        public static Point ClosestPoint(this List<Point> points, Point p)
        {
            return points.OrderBy(x => x.DistanceTo(p)).FirstOrDefault();
        }

        /// <summary>
        /// The point of the figure nearest to p; null for an empty figure.
        /// </summary>
        public static Point ClosestPoint(this Figure fig, Point p)
        {
            return fig.Entities.Select(e => Closest(e, p)).ToList().ClosestPoint(p);
        }
        #endregion

        #region ***** Intersection *****
        /// <summary>
        /// Crossings of two entities (lines endless, arcs as full circles); a figure gives only the
        /// crossings on its own entities. Parallel lines and concentric circles give none.
        /// </summary>
        public static List<Point> Intersection(this EntityBase e1, EntityBase e2)
        {
            if (e1 is Figure f1)
                return f1.Entities.SelectMany(e => e.Intersection(e2).PointsOf(e)).ToList();
            if (e2 is Figure)
                return e2.Intersection(e1);
            List<Point> result = new List<Point>();
            if (e1 is Line l1 && e2 is Line l2)
            {
                double dx1 = l1.End.X - l1.Start.X, dy1 = l1.End.Y - l1.Start.Y;
                double dx2 = l2.End.X - l2.Start.X, dy2 = l2.End.Y - l2.Start.Y;
                double d = dx1 * dy2 - dy1 * dx2;
                if (Math.Abs(d) < 1e-12 * Math.Sqrt((dx1 * dx1 + dy1 * dy1) * (dx2 * dx2 + dy2 * dy2)) || d == 0)
                    return result;
                double t = ((l2.Start.X - l1.Start.X) * dy2 - (l2.Start.Y - l1.Start.Y) * dx2) / d;
                result.Add(new Point(l1.Start.X + t * dx1, l1.Start.Y + t * dy1));
            }
            else if (e1 is Arc && e2 is Line)
                return e2.Intersection(e1);
            else if (e1 is Line l && e2 is Arc a)
            {
                double len = l.Length();
                if (len == 0)
                    return result;
                double ux = (l.End.X - l.Start.X) / len, uy = (l.End.Y - l.Start.Y) / len;
                // Foot of the perpendicular from the centre, then half chords to either side.
                double t = (a.Center.X - l.Start.X) * ux + (a.Center.Y - l.Start.Y) * uy;
                Point foot = new Point(l.Start.X + t * ux, l.Start.Y + t * uy);
                double h = foot.DistanceTo(a.Center);
                if (h > a.Radius + Tol)
                    return result;
                double s = Math.Sqrt(Math.Max(0, a.Radius * a.Radius - h * h));
                result.Add(new Point(foot.X - s * ux, foot.Y - s * uy));
                if (s > Tol)
                    result.Add(new Point(foot.X + s * ux, foot.Y + s * uy));
            }
            else if (e1 is Arc a1 && e2 is Arc a2)
            {
                double d = a1.Center.DistanceTo(a2.Center);
                if (d < Tol || d > a1.Radius + a2.Radius + Tol || d < Math.Abs(a1.Radius - a2.Radius) - Tol)
                    return result;
                double ux = (a2.Center.X - a1.Center.X) / d, uy = (a2.Center.Y - a1.Center.Y) / d;
                double m = (a1.Radius * a1.Radius - a2.Radius * a2.Radius + d * d) / (2 * d);
                double h = Math.Sqrt(Math.Max(0, a1.Radius * a1.Radius - m * m));
                Point mid = new Point(a1.Center.X + m * ux, a1.Center.Y + m * uy);
                result.Add(new Point(mid.X - h * uy, mid.Y + h * ux));
                if (h > Tol)
                    result.Add(new Point(mid.X + h * uy, mid.Y - h * ux));
            }
            return result;
        }
        #endregion

        #region ***** Derived lines *****
        /// <summary>
        /// The line moved sideways by dist: positive to the right of its direction.
        /// </summary>
        public static Line ParallelLine(this Line line, double dist)
        {
            double phi = MyMath.DegToRad(line.Angle()) - MyMath.pi / 2;
            double dx = dist * Math.Cos(phi), dy = dist * Math.Sin(phi);
            return Copy(line, line.Start.Translate(dx, dy), line.End.Translate(dx, dy));
        }

        /// <summary>
        /// Line starting at p, at right angles to the line, as long as the line; null for a line
        /// of no length.
        /// </summary>
        public static Line PerpendicularLine(this Line line, Point p)
        {
            if (line.Length() == 0)
                return null;
            return new Line() { Start = p.Clone(), End = new Point(p.X - (line.End.Y - line.Start.Y), p.Y + (line.End.X - line.Start.X)) };
        }

        /// <summary>
        /// Normal of the figure at p (a line from p at right angles to the entity holding p, for an
        /// arc towards its centre); null when p is not on the figure.
        /// </summary>
        public static Line PerpendicularLine(this Figure fig, Point p)
        {
            double pos;
            EntityBase ent;
            if (!fig.HasPoint(p, out pos, out ent))
                return null;
            if (ent is Line l)
                return l.PerpendicularLine(p);
            Arc a = ent as Arc;
            if (a.Center.DistanceTo(p) == 0)
                return null;
            return new Line() { Start = p.Clone(), End = a.Center.Clone() };
        }

        /// <summary>
        /// Adds the four sides of a rectangle with corner (x, y), turned by angle degrees about
        /// that corner.
        /// </summary>
        public static void AddRectangle(this Figure.EntityList entities, double x, double y, double width, double height, double angle)
        {
            Point p0 = new Point(x, y);
            Point[] corners = { p0, new Point(x + width, y), new Point(x + width, y + height), new Point(x, y + height) };
            for (int i = 0; i < 4; i++)
            {
                Line line = new Line() { Start = corners[i].Rotate(angle, p0), End = corners[(i + 1) % 4].Rotate(angle, p0) };
                line.Update();
                entities.Add(line);
            }
        }
        #endregion

        #region ***** Split and cut *****
        /// <summary>
        /// The two parts before and after position dist (kept within 0..Length).
        /// </summary>
        public static List<Line> Split(this Line line, double dist)
        {
            return Split<Line>(line, dist);
        }

        /// <summary>
        /// The two parts before and after p; empty when p is not on the line.
        /// </summary>
        public static List<Line> Split(this Line line, Point p)
        {
            return line.HasPoint(p) ? line.Split(Position(line, p)) : new List<Line>();
        }

        public static List<Arc> Split(this Arc arc, double dist)
        {
            return Split<Arc>(arc, dist);
        }

        public static List<Arc> Split(this Arc arc, Point p)
        {
            return arc.HasPoint(p) ? arc.Split(Position(arc, p)) : new List<Arc>();
        }

        public static List<EntityBase> Split(this EntityBase entity, double dist)
        {
            return Split<EntityBase>(entity, dist);
        }

        /// <summary>
        /// As Split: the parts before and after position dist from the start.
        /// </summary>
        public static List<EntityBase> Split2(this EntityBase entity, double dist)
        {
            return entity.Split(dist);
        }

        /// <summary>
        /// Splits a figure that passes p twice (a self-crossing) into the loop between the two
        /// passes and the rest; otherwise the figure alone is returned.
        /// </summary>
        public static List<Figure> Split(this Figure fig, Point p)
        {
            double length = fig.Length();
            List<double> positions = new List<double>();
            double offset = 0;
            foreach (EntityBase e in fig.Entities)
            {
                if (e.HasPoint(p))
                {
                    double pos = offset + Position(e, p);
                    if (fig.IsClosed() && pos > length - Tol)
                        pos = 0;
                    if (!positions.Any(x => Math.Abs(x - pos) <= Tol))
                        positions.Add(pos);
                }
                offset += e.Length();
            }
            if (positions.Count < 2)
                return new List<Figure>() { fig };
            positions.Sort();
            Figure rest = fig.IsClosed() ? Piece(fig, positions[1], length + positions[0]) : Piece(fig, 0, positions[0]);
            if (!fig.IsClosed())
                rest.Entities.AddRange(Piece(fig, positions[1], length).Entities);
            return new List<Figure>() { Piece(fig, positions[0], positions[1]), rest };
        }

        /// <summary>
        /// Splits a closed figure along a line into the closed parts on either side of it; the
        /// cut edges are added as lines. With fewer than two crossings the figure alone is returned.
        /// </summary>
        public static List<Figure> Split(this Figure fig, Line line)
        {
            List<Point> cuts = fig.Intersection(line).PointsOf(line);
            cuts.RemoveEquals();
            if (cuts.Count < 2 || !fig.IsClosed())
                return new List<Figure>() { fig };
            // Crossings in order along the line: 0-1, 2-3, ... are the cut edges.
            cuts = cuts.OrderBy(c => Position(line, c)).ToList();
            double length = fig.Length();
            double[] pos = cuts.Select(c => { double p = fig.DistanceFromStart(c); return p > length - Tol ? 0 : p; }).ToArray();
            int[] byPos = Enumerable.Range(0, cuts.Count).OrderBy(i => pos[i]).ToArray();
            // piece starting at crossing byPos[k] runs to crossing byPos[k+1]
            Dictionary<int, int> next = new Dictionary<int, int>();
            for (int k = 0; k < byPos.Length; k++)
                next[byPos[k]] = byPos[(k + 1) % byPos.Length];

            List<Figure> result = new List<Figure>();
            HashSet<int> used = new HashSet<int>();
            foreach (int first in byPos)
            {
                Figure part = new Figure() { Layer = fig.Layer, Color = fig.Color, mode = fig.mode, Z = fig.Z };
                int c = first;
                while (used.Add(c))
                {
                    int end = next[c];
                    double to = pos[end] > pos[c] ? pos[end] : pos[end] + length;
                    part.Entities.AddRange(Piece(fig, pos[c], to).Entities);
                    int mate = end ^ 1;
                    if (mate >= cuts.Count)
                        mate = end;
                    if (mate != end)
                        part.Entities.Add(new Line() { Start = cuts[end].Clone(), End = cuts[mate].Clone() });
                    c = mate;
                }
                if (part.Entities.Count > 0)
                    result.Add(part.Update());
            }
            return result;
        }

        /// <summary>
        /// The part of the figure from p1 to p2 in its running direction (round the start on a
        /// closed figure); null when a point is not on the figure.
        /// </summary>
        public static Figure Cut(this Figure fig, Point p1, Point p2)
        {
            double pos1, pos2;
            EntityBase ent;
            if (!fig.HasPoint(p1, out pos1, out ent) || !fig.HasPoint(p2, out pos2, out ent))
                return null;
            if (pos2 < pos1)
            {
                if (fig.IsClosed())
                    pos2 += fig.Length();
                else
                    MyMath.Swap(ref pos1, ref pos2);
            }
            return Piece(fig, pos1, pos2);
        }
        #endregion

        #region ***** Helpers *****
        /// <summary>
        /// Swept angle of an arc in degrees, in its running direction; 360 for a full circle.
        /// </summary>
        private static double Sweep(Arc a)
        {
            if (a.Circle)
                return 360;
            double sa = AngleOf(a, a.Start), ea = AngleOf(a, a.End);
            return a.ClockWise ? MyMath.GetAngleDiffDegr(ea, sa) : MyMath.GetAngleDiffDegr(sa, ea);
        }

        private static double AngleOf(Arc a, Point p)
        {
            return MyMath.RadToDeg(MyMath.GetAngle(a.Center.X, a.Center.Y, p.X, p.Y));
        }

        /// <summary>
        /// Position of p (a point on the entity) from the entity's start.
        /// </summary>
        private static double Position(EntityBase entity, Point p)
        {
            if (entity is Line l)
            {
                double len = l.Length();
                if (len == 0)
                    return 0;
                double t = ((p.X - l.Start.X) * (l.End.X - l.Start.X) + (p.Y - l.Start.Y) * (l.End.Y - l.Start.Y)) / len;
                return Math.Min(Math.Max(t, 0), len);
            }
            if (entity is Arc a)
            {
                if (p.Equals(a.Start))
                    return 0;
                double sa = AngleOf(a, a.Start), pa = AngleOf(a, p);
                return a.Radius * MyMath.DegToRad(a.ClockWise ? MyMath.GetAngleDiffDegr(pa, sa) : MyMath.GetAngleDiffDegr(sa, pa));
            }
            double pos;
            EntityBase ent;
            entity.HasPoint(p, out pos, out ent);
            return pos;
        }

        /// <summary>
        /// The point at position dist of a line or arc.
        /// </summary>
        private static Point PointAt(EntityBase entity, double dist)
        {
            if (entity is Line l)
            {
                double len = l.Length();
                return len == 0 ? l.Start.Clone() : new Point(l.Start.X + (l.End.X - l.Start.X) * dist / len, l.Start.Y + (l.End.Y - l.Start.Y) * dist / len, l.Start.Z);
            }
            Arc a = entity as Arc;
            return a.Start.Rotate(MyMath.RadToDeg(dist / a.Radius) * (a.ClockWise ? -1 : 1), a.Center);
        }

        /// <summary>
        /// The point of the entity nearest to p.
        /// </summary>
        private static Point Closest(EntityBase entity, Point p)
        {
            if (entity is Line l)
            {
                double len = l.Length();
                if (len == 0)
                    return l.Start.Clone();
                double t = ((p.X - l.Start.X) * (l.End.X - l.Start.X) + (p.Y - l.Start.Y) * (l.End.Y - l.Start.Y)) / (len * len);
                return PointAt(l, Math.Min(Math.Max(t, 0), 1) * len);
            }
            if (entity is Arc a)
            {
                double d = a.Center.DistanceTo(p);
                Point onCircle = d == 0 ? a.Start.Clone() : new Point(a.Center.X + (p.X - a.Center.X) * a.Radius / d, a.Center.Y + (p.Y - a.Center.Y) * a.Radius / d);
                if (a.Circle || Position(a, onCircle) <= a.Length() + Tol)
                    return onCircle;
                return a.Start.DistanceTo(p) < a.End.DistanceTo(p) ? a.Start.Clone() : a.End.Clone();
            }
            return (entity as Figure).ClosestPoint(p);
        }

        /// <summary>
        /// The part of a line or arc between positions from and to.
        /// </summary>
        private static T Part<T>(T entity, double from, double to) where T : EntityBase
        {
            if (entity is Line l)
                return Copy(l, PointAt(l, from), PointAt(l, to)) as T;
            Arc a = (entity as Arc).Clone();
            a.Start = PointAt(entity, from);
            a.End = PointAt(entity, to);
            a.Circle = a.Circle && to - from >= entity.Length() - Tol;
            return a as T;
        }

        private static List<T> Split<T>(T entity, double dist) where T : EntityBase
        {
            if (entity is Figure)
                return new List<T>() { entity };
            double len = entity.Length();
            dist = Math.Min(Math.Max(dist, 0), len);
            return new List<T>() { Part(entity, 0, dist), Part(entity, dist, len) };
        }

        /// <summary>
        /// The part of the figure between positions from and to (to may run past the end of a
        /// closed figure, continuing from its start).
        /// </summary>
        private static Figure Piece(Figure fig, double from, double to)
        {
            Figure result = new Figure() { Layer = fig.Layer, Color = fig.Color, mode = fig.mode, Z = fig.Z };
            double length = fig.Length();
            for (int round = 0; round < 2; round++)
            {
                double offset = round * length;
                foreach (EntityBase e in fig.Entities)
                {
                    double len = e.Length();
                    double lo = Math.Max(from, offset), hi = Math.Min(to, offset + len);
                    if (hi - lo > Tol)
                        result.Entities.Add(Part(e, lo - offset, hi - offset));
                    offset += len;
                }
            }
            return result.Update();
        }

        /// <summary>
        /// A line from start to end with the other data of line (works also without licence).
        /// </summary>
        private static Line Copy(Line line, Point start, Point end)
        {
            return new Line() { Start = start, End = end, Id = line.Id, Color = line.Color, LineType = line.LineType, Tag = line.Tag };
        }
        #endregion
    }
}
