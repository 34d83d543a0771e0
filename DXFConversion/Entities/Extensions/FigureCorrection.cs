/*
 * Moves each non-circle arc's center so that it agrees with the arc's start point, end point and
 * radius.
 */
using System;
using CommonToolsLibrary;

namespace DXFConversion.Entities.Extensions {
	public static class FigureCorrection {

		public static bool Correct (this Figure figure) {
			for (int i = 0; i < figure.Entities.Count; i++) {
				EntityBase outEnt = figure.Entities[i];
				if (outEnt is Arc) {
					Arc a = outEnt as Arc;
					if (!a.Circle) {
						// The candidates pass through both endpoints with the same radius. The one
						// whose center lies nearest the stored center in XY wins; if none come
						// back, the arc stays unchanged.
						Arc[] arcs = Functions.GetCircle2PointsAndRadius(a.Start, a.End, a.Radius);
						double dist = Double.PositiveInfinity;
						Arc correctArc = null;
						foreach (var arc in arcs) {
							double d = MyMath.Distance2ptn(arc.Center.X, arc.Center.Y, a.Center.X, a.Center.Y);
							if (d < dist) {
								dist = d;
								correctArc = arc;
							}
						}
						if (correctArc != null) {
							a.Center = correctArc.Center;
						}
					}
				}
			}
			// Returns true in every case.
			return true;
		}

	}
}
