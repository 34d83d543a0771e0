/*
 * Extension methods on Figure work on a figure's ordered entities (lines and arcs) to offset it,
 * find its direction, find points at a distance along it, move its start point, close small gaps,
 * round its corners and build milling paths. Offset shifts each entity to one side, trims
 * neighbours at their intersections, then can split the result where it crosses itself and drop
 * pieces whose direction or extreme entities do not match the source. MillContour offsets inward
 * again and again and chains the rings with ConnectFigures. MillRectangular offsets once, sweeps
 * vertical passes across each region and joins them the same way. GetFigureDirection and
 * PointIsInsideFigure are the geometric tests these steps rely on. SetStartPoint, Simplify, Fillet
 * and ConnectFigures change the figure passed to them in place.
 */
using CommonToolsLibrary;
using DXFConversion.Entities.Classes;
using DXFConversion.Entities.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using TLC;

namespace DXFConversion.Entities.Extensions
{
    public static class FigureExtensions
    {
        #region OFFSET

        /// <summary>
        /// Offsets with flat pieces rejected and inverted pieces removed, by way of the
        /// four-argument overload.
        /// </summary>
        public static List<Figure> Offset(this Figure fig, double dist)
        {
            return Offset(fig, dist, false);
        }

        /// <summary>
        /// Same as the full overload with removeInvertedParts set to true.
        /// </summary>
        public static List<Figure> Offset(this Figure fig, double dist, bool allowFlats)
        {
            return Offset(fig, dist, allowFlats, true);
        }

        /// <summary>
        /// Returns the figures made by moving every line and arc of fig by dist: a positive dist
        /// goes to the side outside the figure and a negative dist to the side inside. A zero dist
        /// returns one clone. Null is returned when, for some entity, neither side's probe point is
        /// on the wanted side. allowFlats keeps pieces whose direction test gives 2.
        /// removeInvertedParts splits the result at crossings and drops pieces that do not match
        /// fig. fig itself is only updated; the work is done on a clone.
        /// </summary>
        public static List<Figure> Offset(this Figure fig, double dist, bool allowFlats, bool removeInvertedParts)
        {
            List<Figure> figures = new List<Figure>();

            Figure newFig = new Figure();
            // fig is updated before it is cloned here, and before GetFigureDirection reads it
            // further down.
            fig.Update();
            if (MyMath.Equals(dist, 0))
            {
                figures.Add(fig.Clone());
                return figures;
            }
            // Work is done on a clone simplified with tolerance 1, which can drop entities shorter
            // than 1 once their neighbours are joined, so the caller's figure keeps all its
            // entities.
            Figure prevFig = fig.Clone();
            prevFig.Simplify(1);
            // Closedness is read from the simplified clone, and it decides below whether the last
            // offset entity is trimmed against the first.
            bool isClosed = prevFig.IsClosed();
            bool invert = dist < 0;

            foreach (EntityBase ent in prevFig.Entities)
            {
                // Zero-length entities give no side to test and are skipped, so newFig can hold
                // fewer entities than prevFig.
                if (MyMath.Equals(ent.Length(), 0))
                    continue;
                // sgn is +1 or -1; dist cannot be zero here because that case returned above.
                double sgn = dist / Math.Abs(dist);
                int factor = 1;
                // The probe is one unit from the middle of the entity, on the side that sgn*factor
                // selects. For dist = 3 it must be outside the figure, and for dist = -3 inside.
                // If the first side is wrong, factor flips and the other side is tried. If that
                // fails too, the whole offset returns null.
                Point clpt = GetPointCloseToEntity(ent, sgn * factor);
                if (prevFig.PointIsInsideFigure(clpt) != invert)
                {
                    factor *= -1;
                    clpt = GetPointCloseToEntity(ent, sgn * factor);
                    if (prevFig.PointIsInsideFigure(clpt) != invert)
                        return null;
                }

                if (ent is Line)
                {
                    Line l = ent as Line;
                    // ParallelLine gets the signed distance dist*factor, so factor carries the
                    // side that passed the probe test.
                    newFig.Entities.Add(l.ParallelLine(dist * factor));
                }
                if (ent is Arc)
                {
                    Arc a = ent as Arc;
                    // An arc whose radius would reach zero or less is left out of newFig. For
                    // example, radius 2 with dist*factor = -3 gives -1, so the arc is not added.
                    if (a.Radius + dist * factor > 0)
                    {
                        Arc newArc = a.Clone() as Arc;
                        newArc.Radius += dist * factor;
                        newFig.Entities.Add(newArc);
                    }
                }
            }

            // Trims each offset entity against the next one, because shifted neighbours overlap or
            // leave a gap at a corner. For an open figure the last entity is not paired with the
            // first.
            for (int i = 0; i < newFig.Entities.Count; i++)
            {
                int ni = i + 1;
                if (ni == newFig.Entities.Count())
                {
                    ni = 0;
                    if (!isClosed)
                        break;
                }
                List<Point> intersections = newFig.Entities[i].Intersection(newFig.Entities[ni]);
                if (intersections.Count > 0)
                {
                    // Takes the intersection closest to both entities at once. A point replaces
                    // the current choice only when both of its distances are below the current
                    // best, and the best then becomes the larger of the two distances.
                    double minDist = double.PositiveInfinity;
                    Point cutPoint = null;
                    foreach (Point p in intersections)
                    {
                        double dist1 = newFig.Entities[i].DistanceTo(p);
                        double dist2 = newFig.Entities[ni].DistanceTo(p);
                        if (dist1 < minDist && dist2 < minDist)
                        {
                            cutPoint = p;
                            minDist = Math.Max(dist1, dist2);
                        }
                    }
                    if (cutPoint != null)
                    {
                        // Both entities must expose start and end points. Only lines have their
                        // end, or later their start, moved to the corner; arcs keep their
                        // endpoints here.
                        if (newFig.Entities[i] is EntityStartStopInterface)
                            if (newFig.Entities[ni] is EntityStartStopInterface)
                            {
                                EntityStartStopInterface essi1 = newFig.Entities[i] as EntityStartStopInterface;
                                EntityStartStopInterface essi2 = newFig.Entities[ni] as EntityStartStopInterface;

                                if (essi1 is Line)
                                    (essi1 as Line).End = cutPoint;

                                // Unless the next entity is the wrap-around first one, a next line
                                // whose end already sits on the corner is first given an end 10
                                // units from the corner along its old angle. Without this, setting
                                // its start to the corner below would make it zero length.
                                if (i < newFig.Entities.Count - 1)
                                {
                                    if (essi2.End.Equals(cutPoint))
                                    {
                                        if (newFig.Entities[ni] is Line)
                                        {
                                            Line l = (newFig.Entities[ni] as Line);
                                            double angle = l.Angle();
                                            l.End.X = cutPoint.X + 10 * Math.Cos(MyMath.DegToRad(angle));
                                            l.End.Y = cutPoint.Y + 10 * Math.Sin(MyMath.DegToRad(angle));
                                        }
                                    }
                                }
                                if (essi2 is Line)
                                    (essi2 as Line).Start = cutPoint;
                            }
                    }
                }
            }

            // Gaps and pieces shorter than 0.001 left by trimming are cleaned. An empty result is
            // not added, so figures can be empty when this method returns.
            newFig.Simplify(0.001);
            if (newFig.Entities.Count > 0)
            {
                newFig.Update();
                figures.Add(newFig);
            }


            #region RemoveInvertedParts

            // Splits the trimmed offset at every point where it meets itself, then keeps only the
            // pieces that match fig in direction and in where their extreme entities lie.
            if (removeInvertedParts)
            {
                int orientation = fig.GetFigureDirection();
                // A direction of 0 (null or empty figure, a full circle first, or no test decided)
                // skips this cleanup and returns the trimmed figure unchanged.
                if (orientation != 0)
                {
                    List<Point> hii = new List<Point>();
                    foreach (EntityBase ent in newFig.Entities)
                    {
                        // Collects the points where each entity meets the rest of newFig, copied
                        // into new Point objects with the same X, Y and Z.
                        List<Point> cuts = newFig.Intersection(ent).PointsOf(ent);
                        foreach (Point p in cuts)
                        {
                            Point p1 = new Point();
                            p1.X = p.X;
                            p1.Y = p.Y;
                            p1.Z = p.Z;
                            hii.Add(p1);
                        }
                    }

                    // Repeated points are removed from the list before splitting.
                    hii.RemoveEquals();

                    // Each figure is split at each point. When the split gives more than one
                    // piece, the figure is replaced at its index by gg[1] followed by gg[0].
                    // Walking the indices downward means the growing list does not move the lower
                    // indices still to be visited.
                    foreach (Point p in hii)
                    {
                        int fignr = figures.Count - 1;
                        while (fignr >= 0)
                        {
                            List<Figure> gg = figures[fignr].Split(p);

                            if (gg.Count > 1)
                            {
                                figures.RemoveAt(fignr);
                                figures.Insert(fignr, gg[0]);
                                figures.Insert(fignr, gg[1]);
                            }
                            fignr--;
                        }
                    }

                    // Pieces are filtered from the end backwards, so RemoveAt does not shift
                    // pieces not yet checked. With allowFlats, a flat piece (direction 2) is kept.
                    // Any other piece stays only if its direction equals fig's and its orientation
                    // data passes the check.
                    int figNr = figures.Count - 1;
                    while (figNr >= 0)
                    {
                        int tmpOrientation = figures[figNr].GetFigureDirection();

                        if (tmpOrientation == 2 && allowFlats) { }
                        else
                        {
                            if (tmpOrientation != orientation)
                                figures.RemoveAt(figNr);
                            else
                            {
                                // The entity ids recorded for the piece's extremes are looked up
                                // in fig. A piece whose extreme ids have no matching entity in fig
                                // is removed.
                                FigOrientationData figureOrientationData = figures[figNr].GetFigureOrientationData();

                                if (!fig.CheckFigureOrientationData(figureOrientationData))
                                    figures.RemoveAt(figNr);
                            }
                        }
                        figNr--;
                    }
                }
            }

            #endregion

            return figures;
        }
        /// <summary>
        /// Updates fig, then for each of min X, min Y, max X and max Y records the Id of the entity
        /// reaching the most extreme value. Each entity's Minimum and Maximum are compared in both
        /// orders, so either corner order works. On a tie the earlier entity stays, because only a
        /// strictly smaller or larger value replaces it.
        /// </summary>
        private static FigOrientationData GetFigureOrientationData(this Figure fig)
        {
            fig.Update();
            FigOrientationData d = new FigOrientationData();
            Point minMin = new Point(double.PositiveInfinity, double.PositiveInfinity);
            Point maxMax = new Point(double.NegativeInfinity, double.NegativeInfinity);
            foreach (EntityBase eb in fig.Entities)
            {
                EntityBase ent = eb;
                double mn;
                mn = Math.Min(ent.Minimum.X, ent.Maximum.X);
                if (mn < minMin.X)
                {
                    minMin.X = mn;
                    d.MinX = ent.Id;
                }
                mn = Math.Min(ent.Minimum.Y, ent.Maximum.Y);
                if (mn < minMin.Y)
                {
                    minMin.Y = mn;
                    d.MinY = ent.Id;
                }
                mn = Math.Max(ent.Minimum.X, ent.Maximum.X);
                if (mn > maxMax.X)
                {
                    maxMax.X = mn;
                    d.MaxX = ent.Id;
                }
                mn = Math.Max(ent.Minimum.Y, ent.Maximum.Y);
                if (mn > maxMax.Y)
                {
                    maxMax.Y = mn;
                    d.MaxY = ent.Id;
                }
            }
            return d;
        }
        /// <summary>
        /// Finds in fig the entities whose ids GetFigureOrientationData recorded and returns false
        /// if any is missing. When the min-X and max-X entities differ, the low edge of the min-X
        /// entity must not lie to the right of the high edge of the max-X entity, and the same
        /// holds for Y. For example, a min-X entity spanning 5..8 and a max-X entity spanning 1..4
        /// give 5 &gt; 4, so the result is false.
        /// </summary>
        private static bool CheckFigureOrientationData(this Figure fig, FigOrientationData orientationData)
        {
            fig.Update();
            // The null-conditional x?.Id lets null entries in the list be passed over instead of
            // throwing.
            EntityBase minX = fig.Entities.FirstOrDefault(x => x?.Id == orientationData.MinX);
            EntityBase maxX = fig.Entities.FirstOrDefault(x => x?.Id == orientationData.MaxX);
            EntityBase minY = fig.Entities.FirstOrDefault(x => x?.Id == orientationData.MinY);
            EntityBase maxY = fig.Entities.FirstOrDefault(x => x?.Id == orientationData.MaxY);
            if (minX == null)
                return false;
            if (maxY == null)
                return false;
            if (maxX == null)
                return false;
            if (minY == null)
                return false;


            if (orientationData.MinX != orientationData.MaxX)
            {
                double maxX1 = Math.Min(minX.Minimum.X, minX.Maximum.X);
                double minX1 = Math.Max(maxX.Minimum.X, maxX.Maximum.X);
                if (maxX1 > minX1)
                    return false;
            }

            if (orientationData.MinY != orientationData.MaxY)
            {
                double maxY1 = Math.Min(minY.Minimum.Y, minY.Maximum.Y);
                double minY1 = Math.Max(maxY.Minimum.Y, maxY.Maximum.Y);
                if (maxY1 > minY1)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Holds one end of a milling path: its distance from the start of the source contour, the
        /// path's index, and whether it is the start or the end. MillRectangular uses these to pair
        /// nearby ends.
        /// </summary>
        private struct stFigDistances
        {
            public double Dist;
            public int FigNr;
            public bool IsStartPoint;
        }
        private class FigPoints : Point
        {
            public double position;

            public FigPoints()
            {
            }
        }
        #endregion OFFSET

        #region Helping

        /// <summary>
        /// Returns a point one dist from the middle of a line or arc; Offset uses it to test which
        /// side of an entity is inside. Any other entity type gives null. For a line the midpoint
        /// is shifted along the line angle minus 90 degrees, so a positive dist lands to the right
        /// when walking from Start to End. For example, a line heading along +X gets a probe at -Y.
        /// </summary>
        private static Point GetPointCloseToEntity(object entity, double dist)
        {
            Point retVal = new Point();
            if (entity is Line)
            {
                Line l = entity as Line;
                double phi = MyMath.DegToRad(l.Angle()) - MyMath.pi / 2;
                retVal.X = (l.Start.X + l.End.X) / 2 + dist * Math.Cos(phi);
                retVal.Y = (l.Start.Y + l.End.Y) / 2 + dist * Math.Sin(phi);
                return retVal;
            }
            else if (entity is Arc)
            {
                Arc a = entity as Arc;
                double phi = 0;
                // A full circle has no start or end, so a fixed direction of 1.75 pi radians (315
                // degrees) is used.
                if (a.Circle)
                {
                    phi = 1.75 * MyMath.pi;
                }
                else
                {
                    // The span from GetAngleDiffDegr is replaced by 360 minus it for a clockwise
                    // arc, halved, and then added to StartAngle (counter-clockwise) or subtracted
                    // from it (clockwise). A span of 90 therefore puts the probe 45 degrees from
                    // the start counter-clockwise, or 135 degrees clockwise.
                    phi = MyMath.GetAngleDiffDegr(a.StartAngle, a.EndAngle);
                    if (a.ClockWise)
                        phi = 360 - phi;
                    phi /= 2;
                    if (a.ClockWise)
                        phi = a.StartAngle - phi;
                    else
                        phi = a.StartAngle + phi;
                    phi = MyMath.DegToRad(phi);
                }

                // dist is added to the radius, so a positive dist moves away from the center and a
                // negative dist toward it.
                retVal.X = a.Center.X + (a.Radius + dist) * Math.Cos(phi);
                retVal.Y = a.Center.Y + (a.Radius + dist) * Math.Sin(phi);
                return retVal;
            }
            else
                return null;
        }

        /// <summary>
        /// Casts a ray from point about 1e8 units long, perpendicular to the figure's bounding-box
        /// diagonal, and counts where the figure crosses it. An odd count means inside.
        /// </summary>
        public static bool PointIsInsideFigure(this Figure fig, Point point)
        {
            double phi = MyMath.GetAngle(fig.Minimum.X, fig.Minimum.Y,
                                         fig.Maximum.X, fig.Maximum.Y) + MyMath.pi / 2;
            Point be = new Point()
            {
                X = point.X + 0.99999999e8 * Math.Cos(phi),
                Y = point.Y + 0.99999999e8 * Math.Sin(phi)
            };
            Line bl = new Line(point, be);
            List<Point> intersections = fig.Intersection(bl);

            // Intersections for which bl.HasPoint is false are dropped before counting. The i--
            // keeps the element that moves into slot i from being skipped.
            for (int i = 0; i < intersections.Count; i++)
            {
                if (!bl.HasPoint(intersections[i]))
                {
                    intersections.RemoveAt(i);
                    i--;
                }
            }

            return ((intersections.Count % 2) == 1);
        }

        #endregion Helping

        #region SELECTION

        /// <summary>
        /// Marks every figure in the list, and all their entities, as selected.
        /// </summary>
        public static void SelectAll(this List<Figure> figures)
        {
            foreach (Figure f in figures)
                f.SelectAll();
        }

        /// <summary>
        /// Sets the selected flag on the figure and on each of its entities.
        /// </summary>
        public static void SelectAll(this Figure figure)
        {
            figure.Selected = true;
            foreach (EntityBase ent in figure.Entities)
            {
                ent.Selected = true;
            }
        }


        /// <summary>
        /// Clears the selected flag on every figure in the list and on their entities.
        /// </summary>
        public static void ClearSelection(this List<Figure> figures)
        {
            foreach (Figure f in figures)
                f.ClearSelection();
        }
        /// <summary>
        /// Clears the selected flag on the figure and on each of its entities.
        /// </summary>
        public static void ClearSelection(this Figure figure)
        {
            figure.Selected = false;
            foreach (EntityBase ent in figure.Entities)
            {
                ent.Selected = false;
            }
        }

        #endregion SELECTION

        #region GET Point on Fig

        /// <summary>
        /// Returns point with specified distance from from the given start-point. If startPoint is null, the first point of the figure is taken.
        /// </summary>
        /// <param name="fig"></param>
        /// <param name="startPoint">if startPoint is null, the first point of the figure is taken.</param>
        /// <param name="distance">negative distances are also possible. the startpoint will be the last point of the figure</param>
        /// <returns>Point or null</returns>
        public static Point GetPointOnFigure(this Figure fig, Point startPoint, double distance)
        {
            EntityBase ent = null;
            return GetPointOnFigure(fig, startPoint, distance, out ent);
        }
        /// <summary>
        /// Returns point with specified distance from from the given start-point. If startPoint is null, the first point of the figure is taken.
        /// </summary>
        /// <param name="fig"></param>
        /// <param name="startPoint">if startPoint is null, the first point of the figure is taken.</param>
        /// <param name="distance">negative distances are also possible. the startpoint will be the last point of the figure</param>
        /// <param name="ent">the entity on that the found point should be, is also returned when startPoint was not found</param>
        /// <returns>Point or null</returns>
        public static Point GetPointOnFigure(this Figure fig, Point startPoint, double distance, out EntityBase ent)
        {
            double pt = 0;
            ent = null;
            if (!fig.HasPoint(startPoint, out pt, out ent))
                return null;

            if (ent == null)
                return null;


            int entNr = fig.Entities.IndexOf(ent);
            EntityBase tmpent = null;
            ent.HasPoint(startPoint, out pt, out tmpent);
            // entDist is the entity length minus the position pt that HasPoint reported; for a
            // 10-long entity and pt = 4 it is 6.
            double entDist = ent.Length() - pt;

            // A negative distance becomes the matching forward distance by adding the figure
            // length until it is not negative; on a figure of length 100, -30 becomes 70.
            if (distance < 0)
            {
                double l = fig.Length();
                while (distance < 0)
                    distance += l;
            }

            while (true)
            {
                // The point lies on this entity once its remaining length covers the distance.
                // Equality counts, so a point exactly at the entity's end is found here.
                if (entDist >= distance)
                {
                    if (ent is Line)
                    {
                        List<Line> newEnts;
                        if (startPoint != null)
                        {
                            // Splitting at the start point leaves the part after it last in the
                            // list, and only that part is split again at distance.
                            newEnts = (ent as Line).Split(startPoint);
                            if (newEnts == null)
                                return null;
                        }
                        else
                        {
                            // After moving past the first entity, startPoint is null and the whole
                            // entity is used as the single piece.
                            newEnts = new List<Line>();
                            newEnts.Add(ent as Line);
                        }
                        if (newEnts.Count < 1)
                            return null;
                        List<Line> newLines2 = newEnts.Last().Split(distance);
                        if (newLines2 == null)
                            return null;
                        if (newLines2.Count < 1)
                            return null;
                        return (newLines2.Last() as Line).Start.Clone();
                    }
                    if (ent is Arc)
                    {
                        List<Arc> newEnts;
                        if (startPoint != null)
                        {
                            newEnts = (ent as Arc).Split(startPoint);
                            if (newEnts == null)
                                return null;
                        }
                        else
                        {
                            newEnts = new List<Arc>();
                            newEnts.Add(ent as Arc);
                        }
                        if (newEnts.Count < 1)
                            return null;
                        List<Arc> newArcs2 = newEnts.Last().Split(distance);
                        if (newArcs2 == null)
                            return null;
                        if (newArcs2.Count < 1)
                            return null;
                        return (newArcs2.Last() as Arc).Start.Clone();
                    }
                }
                else
                {
                    // Subtracts what was left of this entity and moves to the next one. From then
                    // on each entity counts with its full length and there is no start point
                    // inside it.
                    distance -= entDist;
                    entNr++;
                    if (entNr >= fig.Entities.Count)
                    {
                        if (fig.IsClosed())
                            entNr = 0;
                        else
                            return null;
                    }
                    ent = fig.Entities[entNr];
                    entDist = ent.Length();
                    startPoint = null;
                }
            }
        }

        #endregion GET Point on Fig

        #region SetStartPoint

        /// <summary>
        /// Returns 1 or -1 for the figure's running direction, 2 for a flat result, and 0 when no
        /// answer is found (null, empty, a full circle first, or no test decides). Each test starts
        /// at an extreme point taken from Maxima, walks the same distance forward on fig and on
        /// fig.Reverse(), and compares the two points reached. At the (MaximumX, MaximumX_MaximumY)
        /// point, the reversed walk ending higher gives 1 and lower gives -1. If the Ys there are
        /// equal, the other three points are tried in turn with their own comparisons.
        /// </summary>
        public static int GetFigureDirection(this Figure fig)
        {
            if (fig == null)
                return 0;
            if (fig.Entities.Count == 0)
                return 0;
            if (fig.Entities.First() is Arc)
            {
                Arc a = fig.Entities.First() as Arc;
                if (a == null)
                    return 0;
                if (a.Circle)
                    return 0;
            }


            Maxima maxima = new Maxima(fig);
            Point startPoint = new Point(maxima.MaximumX, maxima.MaximumX_MaximumY);
            // The walk is at most 25 and at most a quarter of the length, so the two walks stay on
            // different sides of the start point. A length of 40 gives 10, and a length of 400
            // gives 25.
            double dist = Math.Min(25, fig.Length() / 4);
            Point p11 = fig.GetPointOnFigure(startPoint, dist);
            Point p12 = fig.Reverse().GetPointOnFigure(startPoint, dist);
            // The non-short-circuit & evaluates both sides; if either point is null, this test is
            // skipped.
            if (p11 != null & p12 != null)
                if (!MyMath.Equals(p11.Y, p12.Y))
                {
                    if (p12.Y > p11.Y)
                        return 1;
                    if (p12.Y < p11.Y)
                        return -1;
                }

            Point startPoint2 = new Point(maxima.MinimumX, maxima.MinimumX_MaximumY);
            dist = Math.Min(25, fig.Length() / 4);
            Point p21 = fig.GetPointOnFigure(startPoint2, dist);
            Point p22 = fig.Reverse().GetPointOnFigure(startPoint2, dist);
            if (p21 != null & p22 != null)
                if (!MyMath.Equals(p21.Y, p22.Y))
                {
                    if (p22.Y > p21.Y)
                        return -1;
                    if (p22.Y < p21.Y)
                        return 1;
                }

            Point startPoint3 = new Point(maxima.MaximumY_MaximumX, maxima.MaximumY);
            dist = Math.Min(25, fig.Length() / 4);
            Point p31 = fig.GetPointOnFigure(startPoint3, dist);
            Point p32 = fig.Reverse().GetPointOnFigure(startPoint3, dist);
            if (p31 != null & p32 != null)
                if (!MyMath.Equals(p31.Y, p32.Y))
                {
                    if (p32.X > p31.X)
                        return -1;
                    if (p32.X < p31.X)
                        return 1;
                }

            Point startPoint4 = new Point(maxima.MinimumY_MaximumX, maxima.MinimumY);
            dist = Math.Min(25, fig.Length() / 4);
            Point p41 = fig.GetPointOnFigure(startPoint4, dist);
            Point p42 = fig.Reverse().GetPointOnFigure(startPoint4, dist);
            if (p41 != null & p42 != null)
                if (!MyMath.Equals(p41.Y, p42.Y))
                {
                    if (p42.X > p41.X)
                        return 1;
                    if (p42.X < p41.X)
                        return -1;
                }

            // Only after all four tests are undecided does the last pair decide: a missing point
            // gives 0, and equal Ys give 2.
            if (p41 == null) return 0;
            if (p42 == null) return 0;
            if (MyMath.Equals(p41.Y, p42.Y))
                return 2;
            return 0;
        }

        /// <summary>
        /// Builds a full circle whose center lies on fig's perpendicular line at p0, the point of
        /// fig closest to pointOnFigure. Its radius is the distance from that center to p0, so the
        /// circle passes through p0. Fillet uses it for the corner arc between two trimmed
        /// entities. Returns null when the closest point, the perpendicular, or the intersection
        /// that fixes the center is missing.
        /// </summary>
        public static Arc GetTangentCircle(this Figure fig, Point pointOnFigure, Point externalPoint)
        {
            Point p0 = fig.ClosestPoint(pointOnFigure);
            if (p0 == null)
                return null;
            Line ptl = fig.PerpendicularLine(p0);
            if (ptl != null)
            {
                Line contactLine = new Line()
                {
                    Start = externalPoint,
                    End = p0
                };
                // pangle is the perpendicular's angle minus 90 degrees. The contact line from
                // externalPoint to p0 is rotated about externalPoint by the difference of angles,
                // and the line perpendicular to the result through externalPoint is intersected
                // with ptl to get the center.
                double pangle = ptl.Angle() - 90;
                double angle = contactLine.Angle() - pangle;
                Line line1 = contactLine.Clone().Rotate(angle, externalPoint);
                Line perp = line1.PerpendicularLine(externalPoint);
                if (perp != null)
                {
                    List<Point> intersection = perp.Intersection(ptl);
                    if (intersection.Count > 0)
                    {
                        Point center = intersection.First();
                        if (center != null)
                        {
                            Arc arc = new Arc()
                            {
                                Center = center,
                                Radius = MyMath.Distance2ptn(center.X, center.Y, p0.X, p0.Y),
                                Circle = true
                            };
                            return arc;
                        }
                    }
                }
            }
            return null;
        }

        #endregion SetStartPoint

        #region ShapeMilling

        /// <summary>
        /// Builds a zigzag pocketing path. The figure is offset inward by dist, vertical search
        /// lines at X steps of dist cut each region, and the cut segments are joined along the
        /// region boundary into one path per region. Regions where a search line meets the boundary
        /// four or more times are split, and the extra pieces are queued. The region paths are then
        /// chained with ConnectFigures, and parts of the offset contour are put in front of the
        /// result.
        /// </summary>
        public static List<Figure> MillRectangular(this Figure fig, double dist)
        {
            if (fig == null)
                return null;
            List<Figure> lines = new List<Figure>();
            List<Figure> figures = new List<Figure>();

            // A null or empty result from Offset gives an empty result here.
            List<Figure> offset = fig.Clone().Offset(-dist);
            if (offset == null || offset.Count == 0)
                return figures;

            // Only the first figure returned by Offset seeds the regions.
            Figure startFigure = offset.First().Clone() as Figure;

            figures.Add(startFigure);
            int tmpi = 0;
            // figures grows while it is walked: split-off regions are appended and handled by
            // later passes of this loop.
            while (tmpi < figures.Count)
            {
                Figure line = new Figure();
                Figure fig1 = figures[tmpi];

                // cX starts at the region's left edge and passes stop 0.0001 before its right
                // edge. lastdir flips the Y sort after each pass, so passes run alternately up and
                // down.
                double cX = fig1.Minimum.X;
                bool lastdir = true;
                while (cX < fig1.Maximum.X - 0.0001)
                {
                    // The search line reaches 100 beyond the region's Y range at both ends.
                    Line search = new Line(cX, fig1.Minimum.Y - 100, cX, fig1.Maximum.Y + 100);
                    List<Point> intersections = fig1.Intersection(search);
                    if (intersections.Count > 1)
                    {
                        // With three hits the middle one is dropped and the outer two form the
                        // pass. With four or more, the slice at this X has several parts, so the
                        // region is split along the search line.
                        if (intersections.Count == 3)
                            intersections.RemoveAt(1);
                        if (intersections.Count > 2)
                        {
                            List<Figure> splittedFigures = fig1.Split(search);
                            // With no passes yet, the region continues with the first piece and
                            // the rest are queued. Otherwise the piece containing the current
                            // path's end replaces the region and the others are queued. cX is not
                            // advanced, so the same X is searched again on the smaller region.
                            if (line.Entities.Count == 0)
                            {
                                fig1 = splittedFigures[0];
                                for (int y = 1; y < splittedFigures.Count; y++)
                                    figures.Add(splittedFigures[y]);
                            }
                            else
                            {
                                EntityStartStopInterface ess = line.Entities.Last() as EntityStartStopInterface;
                                foreach (Figure f in splittedFigures)
                                {
                                    if (f.HasPoint(ess.End))
                                    {
                                        figures[tmpi] = f;
                                        fig1 = figures[tmpi];
                                    }
                                    else
                                        figures.Add(f);
                                }
                            }
                        }
                        else
                        {
                            if (lastdir)
                                intersections.Sort(SortPoints.YAscending);
                            else
                                intersections.Sort(SortPoints.YDescending);
                            lastdir = !lastdir;

                            // From the second pass on, the path follows the region boundary from
                            // the previous pass's end to this pass's first point. It takes the
                            // shorter of the two Cut results and reverses it if it does not start
                            // at the previous end.
                            if (line.Entities.Count > 0)
                            {
                                EntityStartStopInterface ess = line.Entities.Last() as EntityStartStopInterface;
                                Figure f1 = fig1.Cut(ess.End, intersections[0]);
                                Figure f0 = fig1.Cut(intersections[0], ess.End);
                                if (f1.Length() > f0.Length())
                                    MyMath.Swap(ref f1, ref f0);
                                if (!f1.Start.Equals(ess.End))
                                    f1 = f1.Reverse();
                                line.Entities.AddRange(f1.Entities);
                            }
                            Line newLine = new Line();
                            newLine.Start = intersections[0] as Point;
                            newLine.End = intersections[1] as Point;
                            line.Entities.Add(newLine);

                            cX += dist;
                        }
                    }
                    else if (intersections.Count == 1)
                    {
                        cX += dist;
                    }
                    else
                    {
                        break;
                    }
                }
                if (line.Entities.Count > 0)
                    lines.Add(line);

                tmpi++;
            }

            // Joins the region paths until one remains. Each end of each path gets its distance
            // from fig's start along fig, and the closest pair of ends from different paths is
            // chosen. The way around the contour (len minus the difference) is also tried when the
            // difference exceeds half of len. For example, with len 100, distances 5 and 95 differ
            // by 90, which becomes 10 going around, and reverseN2 is set.
            while (lines.Count > 1)
            {
                List<stFigDistances> startEndPointsDistanceToStart = new List<stFigDistances>();
                for (int i = 0; i < lines.Count; i++)
                {
                    stFigDistances fd;
                    fd.Dist = fig.DistanceFromStart(lines[i].Start);
                    fd.FigNr = i;
                    fd.IsStartPoint = true;
                    startEndPointsDistanceToStart.Add(fd);

                    fd.Dist = fig.DistanceFromStart(lines[i].End);
                    fd.FigNr = i;
                    fd.IsStartPoint = false;
                    startEndPointsDistanceToStart.Add(fd);
                }
                double len = fig.Length();
                double minDist = double.PositiveInfinity;
                int n1 = 0, n2 = 0;
                bool reverseN2 = false;
                for (int i = 0; i < startEndPointsDistanceToStart.Count - 1; i++)
                {
                    for (int j = i + 1; j < startEndPointsDistanceToStart.Count; j++)
                    {
                        if (startEndPointsDistanceToStart[i].FigNr != startEndPointsDistanceToStart[j].FigNr)
                        {
                            double newDist = Math.Abs(startEndPointsDistanceToStart[i].Dist -
                                           startEndPointsDistanceToStart[j].Dist);
                            if (newDist < minDist)
                            {
                                minDist = newDist;
                                n1 = i;
                                n2 = j;
                                reverseN2 = false;
                            }
                            if (newDist > len / 2)
                            {
                                newDist = len - newDist;
                                if (newDist < minDist)
                                {
                                    minDist = newDist;
                                    n1 = i;
                                    n2 = j;
                                    reverseN2 = true;
                                }
                            }
                        }
                    }
                }
                // The n1 path is turned so its chosen end is its End, and the n2 path so its
                // chosen end is its Start. n2 is reversed once more when the short way wraps
                // around. ConnectFigures then appends n2 to n1, and n2 is removed from the list.
                if (startEndPointsDistanceToStart[n1].IsStartPoint)
                    lines[startEndPointsDistanceToStart[n1].FigNr] = lines[startEndPointsDistanceToStart[n1].FigNr].Reverse();
                if (!startEndPointsDistanceToStart[n2].IsStartPoint)
                    lines[startEndPointsDistanceToStart[n2].FigNr] = lines[startEndPointsDistanceToStart[n2].FigNr].Reverse();
                if (reverseN2)
                    lines[startEndPointsDistanceToStart[n2].FigNr] = lines[startEndPointsDistanceToStart[n2].FigNr].Reverse();

                ConnectFigures(lines[startEndPointsDistanceToStart[n1].FigNr],
                               lines[startEndPointsDistanceToStart[n2].FigNr], fig);
                lines.RemoveAt(startEndPointsDistanceToStart[n2].FigNr);
            }

            // When no pass was made in any region, the offset contour alone is returned.
            if (lines.Count == 0)
            {
                lines.Add(startFigure);
                return lines;
            }
            Figure f2 = lines.First();
            // The offset contour is rotated to start at the path's start, and its entities are put
            // in front of the path.
            SetStartPoint(startFigure, f2.Start);
            for (int i = startFigure.Entities.Count - 1; i >= 0; i--)
                f2.Entities.Insert(0, startFigure.Entities[i]);

            // A second copy goes in front as well: the whole contour when 2*|dist| exceeds its
            // length, otherwise only its last 2*|dist| length. For a contour of length 100 and
            // dist 3, the piece from 94 to the end comes first.
            double len1 = startFigure.Length();
            double len2 = Math.Abs(2 * dist);

            if (len2 > len1)
            {
                for (int i = startFigure.Entities.Count - 1; i >= 0; i--)
                    f2.Entities.Insert(0, startFigure.Entities[i]);
            }
            else
            {
                Point p1 = startFigure.GetPointOnFigure(startFigure.Start, len1 - len2);
                Figure f0 = startFigure.Cut(p1, startFigure.End);
                if (f0 != null)
                {
                    for (int i = f0.Entities.Count - 1; i >= 0; i--)
                        f2.Entities.Insert(0, f0.Entities[i]);
                }
            }


            return lines;
        }

        /// <summary>
        /// Appends figure2's entities to figure1, joining figure1.End to figure2.Start. A straight
        /// line is used when that line does not cross connectionPath. Otherwise short lines run
        /// from an end that is off the path to the nearest crossing point, and the link in between
        /// follows connectionPath. figure2 itself gains a lead-in line in that case.
        /// </summary>
        private static void ConnectFigures(this Figure figure1, Figure figure2, Figure connectionPath)
        {
            Line l = new Line();
            l.Start = figure1.End;
            l.End = figure2.Start;
            List<Point> p0 = connectionPath.Intersection(l).PointsOf(l);
            if (p0.Count == 0)
            {
                figure1.Entities.Add(l);
            }
            else
            {
                if (!connectionPath.HasPoint(figure1.End))
                {
                    Point p1 = p0.ClosestPoint(figure1.End);
                    Line l1 = new Line();
                    l1.Start = figure1.End;
                    l1.End = p1;
                    figure1.Entities.Add(l1);
                }

                if (!connectionPath.HasPoint(figure2.Start))
                {
                    Point p1 = p0.ClosestPoint(figure2.Start);
                    Line l1 = new Line();
                    l1.Start = p1;
                    l1.End = figure2.Start;
                    figure2.Entities.Insert(0, l1);
                }

                Figure f1 = connectionPath.Cut(figure1.End, figure2.Start);
                Figure f2 = connectionPath.Cut(figure2.Start, figure1.End);

                // Of the two Cut directions along the path, the shorter one is kept and reversed
                // if needed so it starts at figure1's end.
                if (f1.Length() > f2.Length())
                    MyMath.Swap(ref f1, ref f2);
                if (!f1.Start.Equals(figure1.End))
                    f1 = f1.Reverse();
                figure1.Entities.AddRange(f1.Entities);
            }

            figure1.Entities.AddRange(figure2.Entities);
        }

        /// <summary>
        /// Builds concentric rings by offsetting inward by |dist| again and again until an offset
        /// gives nothing or an open figure. Extra pieces of a split offset are queued and ringed
        /// the same way. The rings are then chained in order, each next ring rotated to start at
        /// its point nearest the current end and joined with ConnectFigures along fig. The input
        /// figure itself is not one of the rings.
        /// </summary>
        public static List<Figure> MillContour(this Figure fig, double dist)
        {
            if (fig == null)
                return null;
            List<Figure> fig3 = new List<Figure>();
            List<Figure> figList = new List<Figure>();
            Figure f1 = fig.Clone();

            figList.Add(f1);
            // dist is forced negative so Offset always moves inward.
            dist = -Math.Abs(dist);
            int i = 0;
            while (i < figList.Count)
            {
                Figure fig0 = figList[i];

                // Queued pieces (i > 0) are already rings and are added before being offset
                // further; the figure at index 0 is not added.
                if (i > 0)
                    fig3.Add(fig0.Clone());

                while (fig0.Entities.Count > 0)
                {
                    // allowFlats is passed as true, so flat pieces pass the direction filter. A
                    // null or empty result ends this chain by clearing fig0's entities.
                    List<Figure> newFigs = fig0.Offset(dist, true);
                    if (newFigs == null)
                        fig0.Entities.Clear();
                    else
                        if (newFigs.Count == 0)
                        fig0.Entities.Clear();
                    else
                    {
                        // Only the first offset piece continues this chain; the others are
                        // appended to figList for their own chains.
                        fig0 = newFigs.First();
                        fig0.Simplify(0.001);
                        if (fig0.Entities.Count > 0)
                            fig3.Add(fig0.Clone());
                        if (newFigs.Count > 1)
                        {
                            for (int j = 1; j < newFigs.Count; j++)
                                figList.Add(newFigs[j]);
                        }
                    }

                    // The chain stops at an open result.
                    if (!fig0.IsClosed())
                        break;
                }

                i++;
            }

            bool first = true;
            i = 0;
            // Merges all rings into fig3[0]. After each ConnectFigures the next ring is removed
            // and i stays 0, so the loop ends when one path is left.
            while (i < fig3.Count - 1)
            {
                Point p1 = fig3[i].End;
                Point p2 = fig3[i + 1].ClosestPoint(p1);
                // For the first pair, the outer ring is also rotated so its start and end sit at
                // the point nearest the next ring. Later pairs only rotate the inner ring.
                if (first)
                {
                    p1 = fig3[i].ClosestPoint(p2);
                    if (!fig3[i].End.Equals(p1))
                        fig3[i].SetStartPoint(p1);
                    p2 = fig3[i + 1].ClosestPoint(p1);
                    first = false;
                }
                fig3[i + 1].SetStartPoint(p2);
                fig3[i].ConnectFigures(fig3[i + 1], fig);
                fig3.RemoveAt(i + 1);
            }

            return fig3;
        }

        #endregion ShapeMilling

        /// <summary>
        /// sets the start point of the contour. the start point will be on a line or an arc.
        /// </summary>
        /// <param name="fig"></param>
        /// <param name="newStartPoint"></param>
        public static bool SetStartPoint(this Figure fig, Point newStartPoint)
        {
            if (fig == null)
                return false;
            if (fig.Entities.Count <= 0)
                return false;

            int n = fig.Entities.Count;
            n = 0;
            while (n < fig.Entities.Count)
            {
                // When the point is on entity n and also on the next one (wrapping to 0), the next
                // one is chosen. For example, a corner shared by entities 2 and 3 selects 3.
                if (fig.Entities[n].HasPoint(newStartPoint))
                {
                    int m = n + 1;
                    if (m > fig.Entities.Count - 1)
                        m = 0;
                    if (fig.Entities[m].HasPoint(newStartPoint))
                    {
                        n = m;
                        break;
                    }
                    break;
                }
                n++;
            }

            if (n >= fig.Entities.Count)
                return false;

            EntityStartStopInterface ess = fig.Entities[n] as EntityStartStopInterface;

            // n ends as the number of entities moved from the front to the back. For a point
            // halfway along entity 1 of 4, that entity is split, the second half is inserted at 2,
            // and the list is rotated by 2 so that half comes first.
            if (ess.Start.Equals(newStartPoint))
            { }
            else if (ess.End.Equals(newStartPoint))
                n++;
            else
            {
                if (fig.Entities[n] is Line)
                {
                    List<Line> lines = (fig.Entities[n] as Line).Split(newStartPoint);
                    if (lines.Count == 2)
                    {
                        fig.Entities[n] = lines[0] as EntityBase;
                        fig.Entities.Insert(n + 1, lines[1] as EntityBase);
                        n++;
                    }
                    else
                        return false;
                }
                if (fig.Entities[n] is Arc)
                {
                    List<Arc> arcs = (fig.Entities[n] as Arc).Split(newStartPoint);
                    if (arcs.Count == 2)
                    {
                        // Pieces split from a full circle are marked as ordinary arcs.
                        foreach (Arc a in arcs)
                            a.Circle = false;
                        fig.Entities[n] = arcs[0] as EntityBase;
                        fig.Entities.Insert(n + 1, arcs[1] as EntityBase);
                        n++;
                    }
                    else
                        return false;
                }
            }
            // Moves entities from the front to the back one at a time.
            for (int i = 0; i < n; i++)
            {
                fig.Entities.Add(fig.Entities[0]);
                fig.Entities.RemoveAt(0);
            }
            return true;
        }

        /// <summary>
        /// checks a figure if all start point, endpoint relationships are alright.)
        /// </summary>
        /// <param name="fig"></param>
        public static void Simplify(this Figure fig, double tolerance)
        {
            // Walks from the last entity to the first and removes an entity shorter than tolerance
            // only after its neighbours are joined. The join moves a line end, moves both ends to
            // an intersection within tolerance, or replaces the previous entity with an arc
            // through the two points. A short entity is kept when its neighbours already meet or
            // when it has no neighbour on one side of an open figure.
            bool isClosed = fig.IsClosed();
            bool hasNeighbour = false;
            for (int i = fig.Entities.Count - 1; i >= 0; i--)
            {
                int i1 = -1;
                int i2 = -1;
                EntityBase e0 = fig.Entities[i];
                bool remove = false;
                // Entities at least tolerance long are left alone.
                if (e0.Length() < tolerance)
                {
                    // i1 is the following entity and i2 the preceding one. On a closed figure they
                    // wrap around; on an open figure the last entity has no i1 and the first has
                    // no i2.
                    if (i == fig.Entities.Count - 1)
                    {
                        if (isClosed)
                            i1 = 0;
                    }
                    else
                        i1 = i + 1;
                    remove = true;
                }
                else
                    continue;
                if (i == 0)
                {
                    if (isClosed)
                        i2 = fig.Entities.Count - 1;
                }
                else
                    i2 = i - 1;

                bool modified = false;
                if ((i1 >= 0) && (i2 >= 0))
                {
                    EntityStartStopInterface ess1 = fig.Entities[i1] as EntityStartStopInterface;
                    EntityStartStopInterface ess2 = fig.Entities[i2] as EntityStartStopInterface;
                    if (!ess1.Start.Equals(ess2.End))
                    {
                        // First choice: stretch the following line back to the previous entity's
                        // end. This is refused when both it and the short entity are lines whose
                        // angles differ by more than 20 degrees. Once this move is made,
                        // hasNeighbour blocks both line moves for later entities until another
                        // branch clears it.
                        if (fig.Entities[i1] is Line)
                            if (!hasNeighbour)
                            {
                                modified = true;
                                if ((fig.Entities[i1] is Line) && (fig.Entities[i] is Line))
                                {
                                    Line l1 = fig.Entities[i1] as Line;
                                    Line l2 = fig.Entities[i] as Line;
                                    double a1 = l1.Angle();
                                    double a2 = l2.Angle();
                                    if (MyMath.GetAngleDiffDegr(l1.Angle(), l2.Angle()) > 20)
                                        modified = false;
                                }
                                if (modified)
                                {
                                    Line l = fig.Entities[i1] as Line;
                                    l.Start = ess2.End.Clone() as Point;
                                    hasNeighbour = true;
                                }
                            }
                        // Second choice: move the previous line's end to the following entity's
                        // start, under the same 20-degree rule.
                        if (!modified)
                            if (fig.Entities[i2] is Line)
                                if (!hasNeighbour)
                                {
                                    modified = true;
                                    if ((fig.Entities[i] is Line) && (fig.Entities[i2] is Line))
                                    {
                                        Line l1 = fig.Entities[i] as Line;
                                        Line l2 = fig.Entities[i2] as Line;
                                        double a1 = l1.Angle();
                                        double a2 = l2.Angle();
                                        if (MyMath.GetAngleDiffDegr(l1.Angle(), l2.Angle()) > 20)
                                            modified = false;
                                    }
                                    if (modified)
                                    {
                                        Line l = fig.Entities[i2] as Line;
                                        l.End = ess1.Start.Clone() as Point;
                                        hasNeighbour = false;
                                    }
                                }
                        // Two arcs: take the intersection nearer a1.End, falling back to whichever
                        // intersection lies on both arcs. Use it only if it is within tolerance of
                        // both a1.Start and a2.End.
                        if ((!modified) && (fig.Entities[i1] is Arc) && (fig.Entities[i2] is Arc))
                        {
                            Arc a1 = fig.Entities[i1] as Arc;
                            Arc a2 = fig.Entities[i2] as Arc;

                            List<Point> iPoints = a1.Intersection(a2);
                            if (iPoints != null)
                                if (iPoints.Count >= 2)
                                {
                                    Point iPoint = null;
                                    if (MyMath.Distance2ptn(iPoints[0].X, iPoints[0].Y, a1.End.X, a1.End.Y) <
                                        MyMath.Distance2ptn(iPoints[1].X, iPoints[1].Y, a1.End.X, a1.End.Y))
                                        iPoint = iPoints[0];
                                    else
                                        iPoint = iPoints[1];

                                    if (a1.HasPoint(iPoint) && a2.HasPoint(iPoint))
                                    {
                                    }
                                    else if (a1.HasPoint(iPoints[0]) && a2.HasPoint(iPoints[0]))
                                        iPoint = iPoints[0];
                                    else if (a1.HasPoint(iPoints[1]) && a2.HasPoint(iPoints[1]))
                                        iPoint = iPoints[1];
                                    else
                                        iPoint = null;

                                    if (iPoint != null)
                                    {
                                        double d1 = MyMath.Distance2ptn(iPoint.X, iPoint.Y, a1.Start.X, a1.Start.Y);
                                        double d2 = MyMath.Distance2ptn(iPoint.X, iPoint.Y, a2.End.X, a2.End.Y);
                                        if ((d1 > tolerance) || (d2 > tolerance))
                                        {
                                        }
                                        else
                                        {
                                            a1.Start.X = iPoint.X;
                                            a1.Start.Y = iPoint.Y;
                                            a2.End.X = iPoint.X;
                                            a2.End.Y = iPoint.Y;
                                            hasNeighbour = false;
                                            modified = true;
                                        }
                                    }
                                }
                            // Otherwise a2 is replaced by an arc of a2's radius from a2.Start to
                            // a1.Start. The center nearer a2's old center is used, and the
                            // direction is chosen to give the shorter arc.
                            if (!modified)
                            {
                                Arc[] arcs = Functions.GetCircle2PointsAndRadius(a2.Start, a1.Start, a2.Radius);
                                if (arcs != null)
                                {
                                    Arc arc = null;
                                    if (MyMath.Distance2ptn(arcs[0].Center.X, arcs[0].Center.Y, a2.Center.X, a2.Center.Y) <
                                        MyMath.Distance2ptn(arcs[1].Center.X, arcs[1].Center.Y, a2.Center.X, a2.Center.Y))
                                        arc = arcs[0];
                                    else
                                        arc = arcs[1];

                                    arc.Circle = false;
                                    arc.Start = a2.Start.Clone();
                                    arc.End = a1.Start.Clone();
                                    arc.ClockWise = true;
                                    double l1 = arc.Length();
                                    arc.ClockWise = false;
                                    double l2 = arc.Length();
                                    if (l1 < l2)
                                        arc.ClockWise = true;

                                    fig.Entities[i2] = arc;
                                    hasNeighbour = false;
                                    modified = true;
                                }
                                else
                                { }
                            }
                        }
                        // Arc after a line: the same intersection test on line and arc. The
                        // fallback replaces the line with an arc of a1's radius from the line's
                        // start to a1.Start.
                        if ((!modified) && (fig.Entities[i1] is Arc) && (fig.Entities[i2] is Line))
                        {
                            Arc a1 = fig.Entities[i1] as Arc;
                            Line l1 = fig.Entities[i2] as Line;

                            List<Point> iPoints = l1.Intersection(a1);
                            if (iPoints != null)
                                if (iPoints.Count >= 2)
                                {
                                    Point iPoint = null;
                                    if (MyMath.Distance2ptn(iPoints[0].X, iPoints[0].Y, a1.End.X, a1.End.Y) <
                                        MyMath.Distance2ptn(iPoints[1].X, iPoints[1].Y, a1.End.X, a1.End.Y))
                                        iPoint = iPoints[0];
                                    else
                                        iPoint = iPoints[1];

                                    if (a1.HasPoint(iPoint) && l1.HasPoint(iPoint))
                                    { }
                                    else if (a1.HasPoint(iPoints[0]) && l1.HasPoint(iPoints[0]))
                                        iPoint = iPoints[0];
                                    else
                                        if (a1.HasPoint(iPoints[1]) && l1.HasPoint(iPoints[1]))
                                        iPoint = iPoints[1];
                                    else
                                        iPoint = null;

                                    if (iPoint != null)
                                    {
                                        double d1 = MyMath.Distance2ptn(iPoint.X, iPoint.Y, a1.Start.X, a1.Start.Y);
                                        double d2 = MyMath.Distance2ptn(iPoint.X, iPoint.Y, l1.End.X, l1.End.Y);
                                        if ((d1 > tolerance) || (d2 > tolerance))
                                        {
                                        }
                                        else
                                        {
                                            a1.Start.X = iPoint.X;
                                            a1.Start.Y = iPoint.Y;
                                            l1.End.X = iPoint.X;
                                            l1.End.Y = iPoint.Y;
                                            hasNeighbour = false;
                                            modified = true;
                                        }
                                    }
                                }
                            if (!modified)
                            {
                                Arc[] arcs = Functions.GetCircle2PointsAndRadius(l1.Start, a1.Start, a1.Radius);
                                if (arcs != null)
                                {
                                    Arc arc = null;
                                    if (MyMath.Distance2ptn(arcs[0].Center.X, arcs[0].Center.Y, a1.Center.X, a1.Center.Y) <
                                        MyMath.Distance2ptn(arcs[1].Center.X, arcs[1].Center.Y, a1.Center.X, a1.Center.Y))
                                        arc = arcs[0];
                                    else
                                        arc = arcs[1];

                                    arc.Circle = false;
                                    arc.Start = l1.Start.Clone();
                                    arc.End = a1.Start.Clone();
                                    arc.ClockWise = true;
                                    double l11 = arc.Length();
                                    arc.ClockWise = false;
                                    double l2 = arc.Length();
                                    if (l11 < l2)
                                        arc.ClockWise = true;

                                    fig.Entities[i2] = arc;
                                    hasNeighbour = false;
                                    modified = true;
                                }
                                else
                                { }
                            }
                        }

                        // Line after an arc: the same intersection test. The fallback replaces the
                        // arc with one of its own radius from its start to the line's start.
                        if ((!modified) && (fig.Entities[i1] is Line) && (fig.Entities[i2] is Arc))
                        {
                            Line l1 = fig.Entities[i1] as Line;
                            Arc a1 = fig.Entities[i2] as Arc;

                            List<Point> iPoints = l1.Intersection(a1);
                            if (iPoints != null)
                                if (iPoints.Count >= 2)
                                {
                                    Point iPoint = null;
                                    if (MyMath.Distance2ptn(iPoints[0].X, iPoints[0].Y, l1.End.X, l1.End.Y) <
                                        MyMath.Distance2ptn(iPoints[1].X, iPoints[1].Y, l1.End.X, l1.End.Y))
                                        iPoint = iPoints[0];
                                    else
                                        iPoint = iPoints[1];

                                    if (a1.HasPoint(iPoint) && l1.HasPoint(iPoint))
                                    { }
                                    else if (a1.HasPoint(iPoints[0]) && l1.HasPoint(iPoints[0]))
                                        iPoint = iPoints[0];
                                    else
                                        if (a1.HasPoint(iPoints[1]) && l1.HasPoint(iPoints[1]))
                                        iPoint = iPoints[1];
                                    else
                                        iPoint = null;

                                    if (iPoint != null)
                                    {
                                        double d1 = MyMath.Distance2ptn(iPoint.X, iPoint.Y, l1.Start.X, l1.Start.Y);
                                        double d2 = MyMath.Distance2ptn(iPoint.X, iPoint.Y, a1.End.X, a1.End.Y);
                                        if ((d1 > tolerance) || (d2 > tolerance))
                                        {
                                        }
                                        else
                                        {
                                            l1.Start.X = iPoint.X;
                                            l1.Start.Y = iPoint.Y;
                                            a1.End.X = iPoint.X;
                                            a1.End.Y = iPoint.Y;
                                            hasNeighbour = false;
                                            modified = true;
                                        }
                                    }
                                }
                            if (!modified)
                            {
                                Arc[] arcs = Functions.GetCircle2PointsAndRadius(a1.Start, l1.Start, a1.Radius);
                                if (arcs != null)
                                {
                                    Arc arc = null;
                                    if (MyMath.Distance2ptn(arcs[0].Center.X, arcs[0].Center.Y, a1.Center.X, a1.Center.Y) <
                                        MyMath.Distance2ptn(arcs[1].Center.X, arcs[1].Center.Y, a1.Center.X, a1.Center.Y))
                                        arc = arcs[0];
                                    else
                                        arc = arcs[1];

                                    arc.Circle = false;
                                    arc.Start = a1.Start.Clone();
                                    arc.End = l1.Start.Clone();
                                    arc.ClockWise = true;
                                    double l11 = arc.Length();
                                    arc.ClockWise = false;
                                    double l2 = arc.Length();
                                    if (l11 < l2)
                                        arc.ClockWise = true;

                                    fig.Entities[i2] = arc;
                                    hasNeighbour = false;
                                    modified = true;
                                }
                                else
                                { }
                            }
                        }
                    }
                }
                // A short entity is removed only when one of the joins above succeeded.
                if (!modified)
                    remove = false;

                if (remove)
                {
                    fig.Entities.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns false at the first pair of neighbouring lines or arcs whose End and Start are
        /// not Equal. The last entity is not compared with the first.
        /// </summary>
        public static bool Check(this Figure fig)
        {
            for (int i = 0; i < fig.Entities.Count - 1; i++)
            {
                Point p1 = null;
                Point p2 = null;
                EntityBase e1 = fig.Entities[i];
                if (e1 is Line)
                    p1 = (e1 as Line).End;
                if (e1 is Arc)
                    p1 = (e1 as Arc).End;
                EntityBase e2 = fig.Entities[i + 1];
                if (e2 is Line)
                    p2 = (e2 as Line).Start;
                if (e2 is Arc)
                    p2 = (e2 as Arc).Start;
                if (!p1.Equals(p2))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rounds each corner between neighbouring entities with an arc of at most radius, in
        /// place. The cap is the shorter entity length minus 0.1; caps under 0.01 become 0, and
        /// when radius is at least 1, caps under 1 also become 0. Corners with a cap of 0.001 or
        /// less stay sharp. For lengths 10 and 4 with radius 5, the cap is min(3.9, 5) = 3.9.
        /// </summary>
        public static void Fillet(this Figure fig, double radius)
        {
            if (!fig.Entities.Any())
                return;
            bool isClosed = fig.IsClosed();
            // Direction is measured on a closed shape: an open figure is cloned and closed with a
            // line from its end to its start, and fig is not changed by this.
            Figure f = isClosed ? fig : fig.Clone();

            if (!isClosed)
                f.Entities.Add(new Line(fig.End, fig.Start));

            int direction = f.GetFigureDirection();
            // fig.Entities grows as arcs are inserted, and Count is read again on every pass. On a
            // closed figure the last corner pairs with entity 0.
            for (int i = 0; i < fig.Entities.Count; i++)
            {
                int j = i + 1;
                if (j >= fig.Entities.Count)
                {
                    if (!isClosed)
                        break;
                    j -= fig.Entities.Count;
                }

                double l1 = fig.Entities[i].Length();
                double l2 = fig.Entities[j].Length();
                double maxRadius = Math.Min(l1, l2) - 0.1;
                if (maxRadius < 0.01)
                    maxRadius = 0;
                maxRadius = Math.Min(maxRadius, radius);
                if (radius >= 1 && maxRadius < 1)
                    maxRadius = 0;
                if (maxRadius > 0.001)
                {
                    // The first piece of entity i ends maxRadius before the corner, and the last
                    // piece from Split2(maxRadius) of entity j is used after it.
                    List<EntityBase> ents1 = fig.Entities[i].Split(l1 - maxRadius);
                    List<EntityBase> ents2 = fig.Entities[j].Split2(maxRadius);
                    EntityStartStopInterface lastEnt1 = ents1.First() as EntityStartStopInterface;
                    EntityStartStopInterface lastEnt2 = ents2.Last() as EntityStartStopInterface;
                    Figure f0 = new Figure();
                    f0.Entities.Add(fig.Entities[j]);
                    // The circle is computed against entity j alone, at the start of its trimmed
                    // piece, with the end of entity i's trimmed piece as the external point.
                    Arc tanCircle = GetTangentCircle(f0, lastEnt2.Start, lastEnt1.End);
                    if (tanCircle != null)
                    {
                        fig.Entities[i] = ents1.First();
                        fig.Entities[j] = ents2.Last();
                        tanCircle.Start = lastEnt1.End.Clone();
                        tanCircle.End = lastEnt2.Start.Clone();
                        tanCircle.Circle = false;
                        // With direction 1 the shorter of the two arc directions is kept; with any
                        // other direction the arc stays counter-clockwise.
                        tanCircle.ClockWise = (direction == 1) ? true : false;
                        double l0 = tanCircle.Length();
                        tanCircle.ClockWise = false;
                        if (tanCircle.Length() > l0)
                            tanCircle.ClockWise = true;
                        fig.Entities.Insert(j, tanCircle);
                        // Skips the arc just inserted so it is not filleted itself.
                        i++;
                    }
                    else
                    {
                    }
                }
            }
        }
    }


}
