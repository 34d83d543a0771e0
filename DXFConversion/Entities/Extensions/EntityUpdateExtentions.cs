/*
 * Extension methods that recompute the axis-aligned bounding boxes (Minimum and Maximum points) of
 * lines, arcs and figures. Figure.Update resets its own box to infinities and refreshes each Line
 * and Arc child through the matching Update. It numbers any child whose Id is 0 from the figure's
 * entityId counter, then widens its box to enclose each child's box.
 */
using System;
using CommonToolsLibrary;
using System.Linq;
using System.Windows.Forms;

namespace DXFConversion.Entities.Extensions {

	public static class EntityUpdateExtentions {

		/// <summary>
		/// Setting minimum to +infinity and maximum to -infinity lets the first Math.Min or
		/// Math.Max against any real coordinate replace them.
		/// </summary>
		private static void InitMaxima(ref Point minimum, ref Point maximum) {
			minimum.X = double.PositiveInfinity;
			minimum.Y = double.PositiveInfinity;
			minimum.Z = double.PositiveInfinity;
			maximum.X = double.NegativeInfinity;
			maximum.Y = double.NegativeInfinity;
			maximum.Z = double.NegativeInfinity;
		}

		public static Line Update(this Line line) {
			if (line != null) {
				// All six coordinates are assigned right after the reset, so the box ends as the
				// per-axis minimum and maximum of Start and End.
				InitMaxima(ref line.Minimum, ref line.Maximum);
				line.Minimum.X = Math.Min(line.Start.X, line.End.X);
				line.Minimum.Y = Math.Min(line.Start.Y, line.End.Y);
				line.Minimum.Z = Math.Min(line.Start.Z, line.End.Z);
				line.Maximum.X = Math.Max(line.Start.X, line.End.X);
				line.Maximum.Y = Math.Max(line.Start.Y, line.End.Y);
				line.Maximum.Z = Math.Max(line.Start.Z, line.End.Z);
			}
			return line;
		}

		public static Arc Update(this Arc arc) {
			if (arc != null) {
				if (!arc.Circle) {
					arc.Minimum.X = Math.Min(arc.Start.X, arc.End.X);
					arc.Minimum.Y = Math.Min(arc.Start.Y, arc.End.Y);
					arc.Minimum.Z = Math.Min(arc.Start.Z, arc.End.Z);
					arc.Maximum.X = Math.Max(arc.Start.X, arc.End.X);
					arc.Maximum.Y = Math.Max(arc.Start.Y, arc.End.Y);
					arc.Maximum.Z = Math.Max(arc.Start.Z, arc.End.Z);
					double start = arc.StartAngle, end = arc.EndAngle;
					// Swapping the angles of a clockwise arc lets the axis tests below check the
					// span in one direction only.
					if (arc.ClockWise) MyMath.Swap(ref start, ref end);
					// The endpoints alone can miss the arc's bulge, so each axis direction the
					// span reaches pushes the box out to center ± radius. For example, center
					// (0,0), radius 5, angles 30 to 120: the endpoints give a maximum Y of about
					// 4.33, and because 90 falls in the span it becomes 5.
					if (MyMath.AngleWithing2AnglesDegr(0, start, end)) arc.Maximum.X = Math.Max(arc.Maximum.X, arc.Center.X + arc.Radius);
					if (MyMath.AngleWithing2AnglesDegr(90, start, end)) arc.Maximum.Y = Math.Max(arc.Maximum.Y, arc.Center.Y + arc.Radius);
					if (MyMath.AngleWithing2AnglesDegr(180, start, end)) arc.Minimum.X = Math.Min(arc.Minimum.X, arc.Center.X - arc.Radius);
					if (MyMath.AngleWithing2AnglesDegr(270, start, end)) arc.Minimum.Y = Math.Min(arc.Minimum.Y, arc.Center.Y - arc.Radius);
				} else {
					// A full circle reaches all four extreme points, so its box is center ± radius
					// in X and Y and flat at the center's Z.
					arc.Minimum.X = arc.Center.X - arc.Radius;
					arc.Minimum.Y = arc.Center.Y - arc.Radius;
					arc.Maximum.X = arc.Center.X + arc.Radius;
					arc.Maximum.Y = arc.Center.Y + arc.Radius;
					arc.Minimum.Z = arc.Center.Z;
					arc.Maximum.Z = arc.Center.Z;
				}
			}
			return arc;
		}

		public static Figure Update(this Figure figure) {
			if (figure == null) return null;
			// If Entities is empty, these infinities are what the figure keeps.
			figure.Minimum.X = double.PositiveInfinity;
			figure.Minimum.Y = double.PositiveInfinity;
			figure.Minimum.Z = double.PositiveInfinity;
			figure.Maximum.X = double.NegativeInfinity;
			figure.Maximum.Y = double.NegativeInfinity;
			figure.Maximum.Z = double.NegativeInfinity;
			// Entities that are neither Line nor Arc are skipped and do not affect the box.
			foreach (EntityBase entity in figure.Entities) {
				if (entity is Line) {
					Line l = entity as Line;
					Update(l);
					// An Id of 0 marks an unnumbered entity; the pre-increment gives the first
					// such entity entityId + 1 and stores the new counter back on the figure.
					if (l.Id == 0) l.Id = ++figure.entityId;
					figure.Maximum.X = Math.Max(figure.Maximum.X, l.Maximum.X);
					figure.Maximum.Y = Math.Max(figure.Maximum.Y, l.Maximum.Y);
					figure.Maximum.Z = Math.Max(figure.Maximum.Z, l.Maximum.Z);
					figure.Minimum.X = Math.Min(figure.Minimum.X, l.Minimum.X);
					figure.Minimum.Y = Math.Min(figure.Minimum.Y, l.Minimum.Y);
					figure.Minimum.Z = Math.Min(figure.Minimum.Z, l.Minimum.Z);
				}
				if (entity is Arc) {
					Arc a = entity as Arc;
					Update(a);
					if (a.Id == 0) a.Id = ++figure.entityId;
					figure.Maximum.X = Math.Max(figure.Maximum.X, a.Maximum.X);
					figure.Maximum.Y = Math.Max(figure.Maximum.Y, a.Maximum.Y);
					figure.Maximum.Z = Math.Max(figure.Maximum.Z, a.Maximum.Z);
					figure.Minimum.X = Math.Min(figure.Minimum.X, a.Minimum.X);
					figure.Minimum.Y = Math.Min(figure.Minimum.Y, a.Minimum.Y);
					figure.Minimum.Z = Math.Min(figure.Minimum.Z, a.Minimum.Z);
				}
			}
			return figure;
		}

	}

}
