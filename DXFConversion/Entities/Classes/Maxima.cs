/*
 * Computes the axis-aligned extremes of lines, arcs and figures, and for each extreme also the
 * span of the other coordinate among the points that reach it. Every public GetMaxima overload
 * first resets the twelve fields to infinities through InitMaxima, then feeds points to
 * CheckPoint, which updates them in place. The object constructor dispatches on the runtime type
 * of its argument. Lines contribute their two endpoints; arcs contribute their endpoints plus any
 * quadrant point the sweep passes; figures contribute each of their Line and Arc entities, and
 * other entity types are skipped.
 */
using System;
using System.Collections.Generic;
using DXFConversion.UserControls;
using DXFConversion.Entities;
using CommonToolsLibrary;

namespace DXFConversion.Entities.Classes
{
	public class Maxima
	{
        /// <summary>
        /// Smallest X seen; the two paired fields hold the lowest and highest Y among points whose
        /// X MyMath.Equals judges equal to it. MaximumX, MinimumY and MaximumY follow the same
        /// pattern, each with a span over the other coordinate.
        /// </summary>
        public double MinimumX;
        public double MinimumX_MinimumY, MinimumX_MaximumY;
        public double MaximumX;
        public double MaximumX_MinimumY, MaximumX_MaximumY;
        public double MinimumY;
        public double MinimumY_MinimumX, MinimumY_MaximumX;
        public double MaximumY;
        public double MaximumY_MinimumX, MaximumY_MaximumX;

        public Maxima()
        {
        }

        /// <summary>
        /// The checks are separate ifs, not else-if. An argument that matches no case, including
        /// null, leaves every field at its default of zero, because no reset runs.
        /// </summary>
        public Maxima(object obj):this()
        {
            if (obj is Line)
                GetMaxima(obj as Line);

            if (obj is Arc)
                GetMaxima(obj as Arc);

            if (obj is Figure)
                GetMaxima(obj as Figure);

            if (obj is List<Figure>)
                GetMaxima(obj as List<Figure>);

            if (obj is IStandardFigureInformation)
                GetMaxima(obj as IStandardFigureInformation);

            if (obj is List<IStandardFigureInformation>)
                GetMaxima(obj as List<IStandardFigureInformation>);
        }

        public void GetMaxima(Line line)
        {
            InitMaxima();
            internGetMaxima(line);
        }

        public void GetMaxima(Arc arc)
        {
            InitMaxima();
            internGetMaxima(arc);
        }

        public void GetMaxima(Figure fig)
        {
            InitMaxima();
            _privateGetMaxima(fig);
        }

        /// <summary>
        /// Delegates to the Figure overload, which performs the reset.
        /// </summary>
        public void GetMaxima(IStandardFigureInformation figureInformation)
        {
            GetMaxima(figureInformation.Figure);
        }

        /// <summary>
        /// The reset happens once, before the loop, so extremes accumulate over all figures. An
        /// empty list leaves the fields at their initial infinities.
        /// </summary>
        public void GetMaxima(List<IStandardFigureInformation> figureInformation)
        {
            InitMaxima();
            foreach (IStandardFigureInformation sfi in figureInformation)
                _privateGetMaxima(sfi.Figure);
        }

        public void GetMaxima(List<Figure> figures)
        {
            InitMaxima();
            foreach (Figure fig in figures)
                _privateGetMaxima(fig);

        }

        /// <summary>
        /// Minimums start at positive infinity and maximums at negative infinity, so the first
        /// checked point replaces them. The companion span fields start inverted for the same
        /// reason, so Math.Min and Math.Max adopt the first tied value.
        /// </summary>
        private void InitMaxima()
        {
            MinimumX = double.PositiveInfinity;
            MinimumX_MinimumY = double.PositiveInfinity;
            MinimumX_MaximumY = double.NegativeInfinity;

            MaximumX = double.NegativeInfinity;
            MaximumX_MinimumY = double.PositiveInfinity;
            MaximumX_MaximumY = double.NegativeInfinity;

            MinimumY = double.PositiveInfinity;
            MinimumY_MinimumX = double.PositiveInfinity;
            MinimumY_MaximumX = double.NegativeInfinity;

            MaximumY = double.NegativeInfinity;
            MaximumY_MinimumX = double.PositiveInfinity;
            MaximumY_MaximumX = double.NegativeInfinity;
        }

        private void CheckPoint(Point point)
        {
            CheckPoint(point.X, point.Y);
        }

        private void CheckPoint(double X, double Y)
        {
            // A new strict minimum restarts the Y span at this point, and a tie widens it instead.
            // Example: (1,5) sets MinimumX=1 with a span of 5..5; then (1,2) is not smaller but
            // equal, so the span becomes 2..5.
            if (X < MinimumX)
            {
                MinimumX = X;
                MinimumX_MinimumY = Y;
                MinimumX_MaximumY = Y;
            }
            else
                if (MyMath.Equals(X, MinimumX))
            {
                MinimumX_MinimumY = Math.Min(MinimumX_MinimumY, Y);
                MinimumX_MaximumY = Math.Max(MinimumX_MaximumY, Y);
            }

            // This is not chained to the minimum test, so the first point sets MinimumX and
            // MaximumX alike, along with both Y extremes below.
            if (X > MaximumX)
            {
                MaximumX = X;
                MaximumX_MinimumY = Y;
                MaximumX_MaximumY = Y;
            }
            else
                if (MyMath.Equals(X, MaximumX))
            {
                MaximumX_MinimumY = Math.Min(MaximumX_MinimumY, Y);
                MaximumX_MaximumY = Math.Max(MaximumX_MaximumY, Y);
            }

            if (Y < MinimumY)
            {
                MinimumY = Y;
                MinimumY_MinimumX = X;
                MinimumY_MaximumX = X; ;
            }
            else
                if (MyMath.Equals(Y, MinimumY))
            {
                MinimumY_MinimumX = Math.Min(MinimumY_MinimumX, X);
                MinimumY_MaximumX = Math.Max(MinimumY_MaximumX, X);
            }

            if (Y > MaximumY)
            {
                MaximumY = Y;
                MaximumY_MinimumX = X;
                MaximumY_MaximumX = X; ;
            }
            else
                if (MyMath.Equals(Y, MaximumY))
            {
                MaximumY_MinimumX = Math.Min(MaximumY_MinimumX, X);
                MaximumY_MaximumX = Math.Max(MaximumY_MaximumX, X);
            }


        }

        private void internGetMaxima(Line line)
        {
            CheckPoint(line.Start);
            CheckPoint(line.End);
        }

        private void internGetMaxima(Arc arc)
        {
            // A full circle contributes only its four axis points at Radius from Center; its start
            // and end are not checked.
            if (arc.Circle)
            {
                CheckPoint(arc.Center.Translate(arc.Radius, 0));
                CheckPoint(arc.Center.Translate(-arc.Radius, 0));
                CheckPoint(arc.Center.Translate(0, arc.Radius));
                CheckPoint(arc.Center.Translate(0, -arc.Radius));
            }
            else
            {
                CheckPoint(arc.Start);
                CheckPoint(arc.End);
                // For clockwise arcs the two angles are swapped before being handed to
                // AngleWithing2AnglesDegr, so the pair is tested in reversed order.
                double start = (double)arc.StartAngle;
                double stop = (double)arc.EndAngle;
                if (arc.ClockWise)
                    CommonToolsLibrary.MyMath.Swap<double>(ref start, ref stop);

                // Each quadrant point the range includes can lie beyond both endpoints. Example:
                // an arc through 90 degrees adds Center.Y+Radius as a candidate MaximumY.
                if ((MyMath.AngleWithing2AnglesDegr(0.0, start, stop)))
                    CheckPoint(arc.Center.X + arc.Radius, arc.Center.Y);

                if ((MyMath.AngleWithing2AnglesDegr(90.0, start, stop)))
                    CheckPoint(arc.Center.X, arc.Center.Y + arc.Radius);

                if ((MyMath.AngleWithing2AnglesDegr(180.0, start, stop)))
                    CheckPoint(arc.Center.X - arc.Radius, arc.Center.Y);

                if ((MyMath.AngleWithing2AnglesDegr(270.0, start, stop)))
                    CheckPoint(arc.Center.X, arc.Center.Y - arc.Radius);
            }
        }

        /// <summary>
        /// Only Line and Arc entities contribute; the figure's own Minimum and Maximum properties
        /// are not read here.
        /// </summary>
        private void _privateGetMaxima(Figure fig)
        {

            foreach (EntityBase entity in fig.Entities)
            {
                if (entity is Line)
                    internGetMaxima(entity as Line);
                if (entity is Arc)
                    internGetMaxima(entity as Arc);
            }
        }

    }
}
