/*
 * Converts DXF and G-code files into Figures, which are chains of connected Line and Arc entities
 * of one layer and colour, and exports them as text lines. Load passes each DXFLib entity to
 * AnalyseDXFEntity, which turns lines, arcs, circles, polylines, splines, ellipses and block
 * inserts into Lines and Arcs. LoadGCode feeds moves parsed by GCodeToEntity into the same path.
 * AddTofigures and AddToFigure append or prepend each entity to a figure whose end or start it
 * touches, or else start a new figure. Optional passes then merge touching figures, and Update
 * recomputes the bounding box, Width and Height. Set the joining flags before loading, because
 * they are read while loading.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommonToolsLibrary;
using ExportFileLibrary;
using DXFConversion.Entities;
using DXFConversion.Entities.Extensions;
using DXFConversion.Entities.Interfaces;
using DXFLib;

namespace DXFConversion
{
    /// <summary>
    /// Holds the loaded figures and their overall bounds. Minimum and Maximum, which Update fills,
    /// are not declared here, so they come from EntityBase.
    /// </summary>
    public class DXFdata : EntityBase
    {
        /// <summary>
        /// Width of the bounding box over all figures in drawing units. Only Update sets it,
        /// rounding through Convert.ToInt32, so a span of 10.7 gives 11.
        /// </summary>
        public int Width
        {
            get;
            private set;
        }
        /// <summary>
        /// Height of the bounding box, set by Update in the same way as Width.
        /// </summary>
        public int Height
        {
            get;
            private set;
        }
        /// <summary>
        /// The figures built by the last load. Load and LoadGCode clear the list first, so nothing
        /// is kept between loads. It is a public field, so callers can also fill it directly before
        /// ExportFile.
        /// </summary>
        public List<Figure> Figures;
        /// <summary>
        /// When false, AddToFigure adds nothing more to a closed figure, and a full circle stays
        /// out of existing figures unless AllowCirclesInFigures is set.
        /// </summary>
        public bool ContinuousFigures { get; set; }
        /// <summary>
        /// When true, an entity is only tried against the figure built last and only at its end, so
        /// figures follow the file order. When false, every figure is tried, and entities may also
        /// be put in front of a figure's start.
        /// </summary>
        public bool RespectEntityOrder { get; set; }
        /// <summary>
        /// Lets a full circle that touches a figure's end, or its start, be cut into two half arcs
        /// at the touching point and chained into that figure.
        /// </summary>
        public bool AllowCirclesInFigures { get; set; }
        /// <summary>
        /// Controls the merge pass after DXF loading and in ToFigures. G-code loading uses
        /// GCodeConfiguration.Optimize instead.
        /// </summary>
        public bool Optimize { get; set; }
        /// <summary>
        /// Maps DXF colour numbers to export modes. ExportFile reads it only for figures whose own
        /// mode is 0.
        /// </summary>
        public ColorModeConversion ColorMode;

        /// <summary>
        /// initialising instance
        /// </summary>
        public DXFdata()
        {
            Figures = new List<Figure>();
            ColorMode = new ColorModeConversion();
            // Merging of touching figures is on by default for DXF loading.
            Optimize = true;
        }
        /// <summary>
        /// loading the content of a dxf file
        /// </summary>
        /// <param name="filename">filename to load</param>
        /// <returns>if dxf file successfully loaded</returns>
        public bool Load(string filename)
        {
            // Cleared before the checks below, so a failed load leaves an empty list rather than
            // the previous drawing.
            Figures.Clear();
            // A failed license check ends the load with false before the file is touched.
            if (!License.CheckLicense())
                return false;
            if (!File.Exists(filename))
                return false;
            DXFDocument dxfFile = new DXFDocument();

            dxfFile.Load(filename);
            // A drawing with no top-level entities counts as a failed load, and Figures stays
            // empty.
            if (dxfFile.Entities.Count == 0)
                return false;
            // Figures must be built before Update runs, or the bounds would describe the old,
            // empty list.
            DXF_to_Figure(dxfFile);
            Update();
            return true;
        }
        /// <summary>
        /// loading the content of a gcode file with standart decoding configuration
        /// </summary>
        /// <param name="filename">filename to load</param>
        /// <returns>if gcode successfully loaded</returns>
        public bool LoadGCode(string filename)
        {
            // A fresh configuration has every flag off and no mode codes, so every line stays in
            // the starting mode 1.
            GCodeConfiguration configdummy = new GCodeConfiguration();
            return LoadGCode(filename, configdummy);
        }
        /// <summary>
        /// loading the content of a gcode file with standart decoding configuration
        /// </summary>
        /// <param name="filename">filename to load</param>
        /// <param name="configuration">decoding configuration</param>
        /// <returns>if gcode successfully loaded</returns>
        public bool LoadGCode(string filename, GCodeConfiguration configuration)
        {
            // The axis limits are collected but not passed on by this overload.
            Limits[] limits;
            return LoadGCode(filename, configuration, out limits);
        }
        /// <summary>
        /// loading the content of a gcode file with standart decoding configuration
        /// </summary>
        /// <param name="filename">filename to load</param>
        /// <param name="configuration">decoding configuration</param>
        /// <param name="limits">output Limits for all axes (XYZI,XYZJ...)</param>
        /// <returns>if gcode successfully loaded</returns>
        public bool LoadGCode(string filename, GCodeConfiguration configuration, out Limits[] limits)
        {
            // The out parameter is set to an empty array first, so it is assigned even when the
            // file is missing. On success AnalyseGCodeFile replaces it with six entries.
            limits = new Limits[0];
            Figures.Clear();
            if (!File.Exists(filename))
                return false;
            // The result is true whenever the file exists, even if no movement was decoded and
            // Figures stays empty.
            AnalyseGCodeFile(filename, configuration, out limits);
            Update();
            return true;
        }
        /// <summary>
        /// exporting content to a file
        /// </summary>
        /// <param name="filename">filename to export</param>
        /// <returns>if export was successfully done</returns>
        public bool ExportFile(string filename)
        {
            // FileMode.Create creates the file or empties an existing one before writing.
            FileStream oFS = File.Open(filename, FileMode.Create);
            bool erg = ExportFile(oFS);
            oFS.Close();
            return erg;
        }
        /// <summary>
        /// exporting content to a stream
        /// </summary>
        /// <param name="stream">stream to export</param>
        /// <returns>if export was successfully done</returns>
        public bool ExportFile(Stream stream)
        {
            // A null stream is the only case that returns false.
            if (stream == null)
                return false;
            // Closing a StreamWriter also closes the stream under it. After this call the caller's
            // stream cannot be used again.
            StreamWriter oSW = new StreamWriter(stream);
            foreach (Figure figure in Figures)
            {
                foreach (EntityBase entitybase in figure.Entities)
                {
                    // The mode is chosen in order: the figure's own mode, which G-code loading
                    // sets; then ColorMode for the entity's colour; then 1. For example, a figure
                    // with mode 0 and colour 7 mapped to 3 exports as 3, and with colour 7
                    // unmapped it exports as 1.
                    byte mode = figure.mode;
                    if (mode == (byte)0)
                        mode = ColorMode[entitybase.Color];
                    if (mode == (byte)0)
                        mode = 1;
                    oSW.WriteLine(CodeEntity(entitybase, mode));
                }
            }
            oSW.Close();
            return true;
        }
        /// <summary>
        /// converting a entity to standard .txt export format
        /// </summary>
        /// <param name="entity">entity to convert</param>
        /// <returns>command line for standard .txt export format</returns>
        public string CodeEntity(object entity, byte mode)
        {
            // Only Line and Arc produce output. Any other object, a nested Figure included, gives
            // an empty string, which ExportFile writes as an empty line.
            if (entity is Line)
            {
                Line line = entity as Line;
                // Z coordinates are not used: every entity is written in the XY plane.
                Line_Data linedata = new Line_Data() { X1 = line.Start.X, Y1 = line.Start.Y, X2 = line.End.X, Y2 = line.End.Y, plane = ET_Plane.xy, mode = mode };
                return ExportFileFunctions.CodeEntity(linedata);
            }
            else if (entity is Arc)
            {
                Arc arc = entity as Arc;
                Arc_Data arcdata = new Arc_Data()
                {
                    X1 = arc.Start.X,
                    Y1 = arc.Start.Y,
                    X2 = arc.End.X,
                    Y2 = arc.End.Y,
                    CX = arc.Center.X,
                    CY = arc.Center.Y,
                    clockwise = arc.ClockWise,
                    plane = ET_Plane.xy,
                    mode = mode
                };
                // A normal arc fits in one export line with its start, end, centre and direction.
                if (!arc.Circle)
                {
                    return ExportFileFunctions.CodeEntity(arcdata);
                }
                else
                {
                    // A full circle has equal start and end, so it is written as two half circles.
                    // The second point is placed opposite the start: for centre (0,0), radius 5
                    // and start (5,0), the angle 0 plus pi gives (-5,0).
                    double angle = MyMath.GetAngle(arcdata.CX, arcdata.CY, arcdata.X1, arcdata.Y1);
                    angle += MyMath.pi;
                    arcdata.X2 = arcdata.CX + arc.Radius * Math.Cos(angle);
                    arcdata.Y2 = arcdata.CY + arc.Radius * Math.Sin(angle);

                    string result1 = ExportFileFunctions.CodeEntity(arcdata);
                    // Swapping start and end gives the second half, from (-5,0) back to (5,0) in
                    // the example, with the same direction. The two halves are joined by CRLF, so
                    // they become separate lines in the file.
                    MyMath.Swap(ref arcdata.X1, ref arcdata.X2);
                    MyMath.Swap(ref arcdata.Y1, ref arcdata.Y2);
                    string result2 = ExportFileFunctions.CodeEntity(arcdata);
                    return result1 + "\r\n" + result2;
                }
            }
            else
                return "";
        }
        #region approximate an ellipse
        /// <summary>
        /// defintion of all ellipse relevant data
        /// </summary>
        public class EllipseData
        {
            /// <summary>
            /// Centre of the ellipse in drawing coordinates.
            /// </summary>
            public double X;
            public double Y;
            /// <summary>
            /// Vector from the centre to one end of the main axis. Its length is the main
            /// semi-axis, and its direction is the tilt of the ellipse.
            /// </summary>
            public double dX1;
            public double dY1;
            /// <summary>
            /// Ratio of the minor axis to the main axis. With a main vector of (3,4) and a ratio of
            /// 0.5, the semi-axes are 5 and 2.5.
            /// </summary>
            public double r12;
            /// <summary>
            /// Start and stop angles in degrees. When they are equal or differ by 360, the whole
            /// ellipse is built.
            /// </summary>
            public double startAngle;
            public double stopAngle;
        }
        /// <summary>
        /// converting an ellipse to several arcs
        /// </summary>
        /// <param name="ellipse">EllipseData with all definition parameters</param>
        /// <returns>result list of arcs</returns>
        public Figure EllipseToArcs(EllipseData ellipse)
        {
            // The five-centre construction gives an empty figure whenever one of its geometric
            // steps fails or no arc contains the start angle. The code then falls back to the
            // general approximation.
            Figure result = EllipseToArcs_5CenterMethod(ellipse);
            if (result != null)
                if (result.Entities.Count > 0)
                    return result;

            // Semi-axes for the fallback: the length of the main vector and that length times the
            // ratio, for example 5 and 2.5.
            double MainAxis = MyMath.Distance2ptn(0, 0, ellipse.dX1, ellipse.dY1);
            double CoAxis = MainAxis * ellipse.r12;
            // The fallback always builds the full closed outline, so startAngle and stopAngle play
            // no part on this path.
            result = ApproximateEllipseByArcs(MainAxis, CoAxis, 12);
            if (result != null)
            {
                // movement for the main axis to x
                double deg = MyMath.RadToDeg(MyMath.GetAngle(0, 0, ellipse.dX1, ellipse.dY1));
                // The arcs are built around the origin with the main axis on x. They must be
                // rotated about the origin before they are moved to the centre, or they would turn
                // about the wrong point.
                result = result.Rotate(deg, new Point(0, 0));
                result = result.Translate(ellipse.X, ellipse.Y);
            }
            return result;
        }

        /// <summary>
        /// Builds the ellipse from arcs with different centres, worked out in a frame where the
        /// main axis lies on the x axis. The arcs are rotated and moved into place, and then cut
        /// down to the requested angle range.
        /// </summary>
        private Figure EllipseToArcs_5CenterMethod(EllipseData ellipse)
        {
            double currentDegree;
            double m;
            double wZ4;
            // Ten slots, of which only indices 1 to 9 are filled. Slot 0 stays null, and all loops
            // below run from 1 to 9.
            Arc[] NewArc = new Arc[2 * 5];
            Figure result = new Figure();
            // Returned by every failed geometric step. Its empty entity list makes EllipseToArcs
            // use the fallback.
            Figure emptyresult = new Figure();

            const int Arc3 = 3;
            const int Arc4 = 4;
            const int Arc5 = 5;
            const int Arc6 = 6;
            const int Arc7 = 7;
            const int Arc8 = 8;
            const int Arc9 = 9;
            const int ArcUpLeft = 1;
            const int ArcUpRight = 2;

            // find rotation
            Point R = new Point(0, 0);
            // Z4 starts as the end of the main axis relative to the centre.
            Point Z4 = new Point(ellipse.dX1, ellipse.dY1);

            // deg is the direction, in degrees, between Z4 and the origin. Turning Z4 by -deg
            // brings the main axis onto the x axis, so the rest of the construction is
            // axis-aligned. The same deg later turns the arcs back.
            double deg = MyMath.GetAngle(Z4.X, Z4.Y, R.X, R.Y) * 180 / MyMath.pi;
            Z4 = Z4.Rotate(-deg, new Point(0, 0));

            // Z0 is the co-vertex on the y axis, at the minor semi-axis distance |Z4.X| times r12.
            // Z1 is the corner of the bounding rectangle next to Z4 and Z0.
            Point Z0 = new Point(0, Math.Abs(Z4.X * ellipse.r12));
            Point Z1 = new Point(Z4.X, Z0.Y);

            // wZ4 is the direction of the chord from Z4 to Z0. The 1000-unit offset, made in a
            // frame turned by that angle, only supplies a second point, so that g2 runs through Z1
            // at a direction fixed by the chord.
            wZ4 = MyMath.GetAngle(Z4.X, Z4.Y, Z0.X, Z0.Y) * 180 / MyMath.pi;
            Point P32 = new Point(Z1.X, Z1.Y);
            P32 = P32.Rotate(-wZ4, Z4);
            Point P34 = new Point(P32.X, P32.Y - 1000);
            P34 = P34.Rotate(wZ4, Z4);

            Line g1 = new Line(Z0, R);
            Line g2 = new Line(Z1, P34);
            // Where g2 crosses the y axis (g1) is Zm, the centre of the arc through the co-vertex.
            // Parallel lines give no crossing, and the construction is abandoned.
            List<Point> s = g1.Intersection(g2);
            if (s.Count == 0)
                return emptyresult;
            Point Zm = s.First();

            // ZR lies on the x axis at the minor semi-axis distance, and kr1 has its diameter on
            // the x axis between Z4.X and ZR.X.
            Point ZR = new Point(Z0.Y, 0);

            Arc kr1 = new Arc((Z4.X + ZR.X) / 2, 0, (ZR.X - Z4.X) / 2);
            Line g3 = new Line(R, Z0);
            // The circle can cross the y axis twice. The crossing with the larger Y is kept as Zz.
            List<Point> c3 = kr1.Intersection(g3);
            if (c3.Count == 0)
                return emptyresult;
            Point Zz = new Point();
            if (c3.Count == 1)
            {
                Zz = c3.First();
            }
            else
            {
                if (c3[0].Y > c3[1].Y)
                {
                    Zz = c3[0];
                }
                else
                {
                    Zz = c3[1];
                }
            }

            // Z2 lies on the negative y axis at the distance from Zz to Z0. ZQ lies on the x axis,
            // shortened from |Z4.X| by the distance from the origin to Zz. ZM, midway between Z4
            // and ZQ, becomes the centre of the arc through the main vertex.
            Point Z2 = new Point(0, -(MyMath.Distance2ptn(Zz.X, Zz.Y, Z0.X, Z0.Y)));
            Point ZQ = new Point(-(Math.Abs(Z4.X) - MyMath.Distance2ptn(R.X, R.Y, Zz.X, Zz.Y)), 0);
            Point ZM = new Point((Z4.X + ZQ.X) / 2, 0);
            Arc kr2 = new Arc(ZM.X, ZM.Y, MyMath.Distance2ptn(ZM.X, ZM.Y, ZQ.X, ZQ.Y));
            Arc kr3 = new Arc(Zm.X, Zm.Y, MyMath.Distance2ptn(Zm.X, Zm.Y, Z2.X, Z2.Y));
            // The fourth centre Z6 must lie on both kr2 and kr3. Fewer than two crossings abandon
            // the construction.
            List<Point> c9 = kr2.Intersection(kr3);
            if (c9.Count < 2)
                return emptyresult;
            // Of the two crossings, Z6 is the one whose direction seen from Zm lies between pi/2
            // and the direction towards ZM. If neither does, the construction fails.
            double wZZmZM = MyMath.GetAngle(Zm.X, Zm.Y, ZM.X, ZM.Y);
            double wZZmZ6 = MyMath.GetAngle(Zm.X, Zm.Y, c9[0].X, c9[0].Y);
            double wZZmZ7 = MyMath.GetAngle(Zm.X, Zm.Y, c9[1].X, c9[1].Y);
            Point Z6 = null;
            if (wZZmZ6 > MyMath.pi / 2 && wZZmZ6 < wZZmZM)
                Z6 = c9[0];
            else if (wZZmZ7 > MyMath.pi / 2 && wZZmZ7 < wZZmZM)
                Z6 = c9[1];
            else
                return emptyresult;


            // Arc5 runs around the main vertex and is symmetric about the x axis: its end angle is
            // 360 minus its start, so a start of 150 gives an end of 210.
            NewArc[Arc5] = new Arc();
            NewArc[Arc5].Center = ZM;
            NewArc[Arc5].Radius = MyMath.Distance2ptn(ZM.X, ZM.Y, Z4.X, Z4.Y);
            NewArc[Arc5].StartAngle = MyMath.GetAngle(Z6.X, Z6.Y, ZM.X, ZM.Y) * 180 / MyMath.pi;
            NewArc[Arc5].EndAngle = 360 - NewArc[Arc5].StartAngle;
            NewArc[Arc5].ClockWise = false;

            // Arc3 runs around the co-vertex and is symmetric about the y axis, with start = 180 -
            // end. For example, an end of 60 gives a start of 120.
            NewArc[Arc3] = new Arc();
            NewArc[Arc3].Center = Zm;
            NewArc[Arc3].Radius = MyMath.Distance2ptn(Zm.X, Zm.Y, Z0.X, Z0.Y);
            NewArc[Arc3].EndAngle = MyMath.GetAngle(Zm.X, Zm.Y, Z6.X, Z6.Y) * 180 / MyMath.pi;
            NewArc[Arc3].StartAngle = 180 - NewArc[Arc3].EndAngle;
            NewArc[Arc3].ClockWise = false;

            // Arc4, centred at Z6, is the blending arc from the end of Arc3 to the start of Arc5.
            // Its radius is measured to Arc5's start.
            NewArc[Arc4] = new Arc();
            NewArc[Arc4].Center = Z6;
            NewArc[Arc4].Radius = MyMath.Distance2ptn(Z6.X, Z6.Y, NewArc[Arc5].Start.X, NewArc[Arc5].Start.Y);
            NewArc[Arc4].StartAngle = MyMath.GetAngle(Z6.X, Z6.Y, NewArc[Arc3].End.X, NewArc[Arc3].End.Y) * 180 / MyMath.pi;
            NewArc[Arc4].EndAngle = MyMath.GetAngle(Z6.X, Z6.Y, NewArc[Arc5].Start.X, NewArc[Arc5].Start.Y) * 180 / MyMath.pi;
            NewArc[Arc4].ClockWise = false;

            // The other arcs are mirror copies that reuse radii. Arc7 is Arc3 with its centre
            // reflected across the x axis and both angles turned by 180 degrees. ArcUpLeft does
            // the same for Arc5 with its centre reflected across the y axis.
            NewArc[Arc7] = new Arc();
            NewArc[Arc7].Center.X = NewArc[Arc3].Center.X;
            NewArc[Arc7].Center.Y = -NewArc[Arc3].Center.Y;
            NewArc[Arc7].Radius = NewArc[Arc3].Radius;
            NewArc[Arc7].StartAngle = NewArc[Arc3].StartAngle + 180;
            NewArc[Arc7].EndAngle = NewArc[Arc3].EndAngle + 180;
            NewArc[Arc7].ClockWise = false;

            NewArc[ArcUpLeft] = new Arc();
            NewArc[ArcUpLeft].Center.X = -NewArc[Arc5].Center.X;
            NewArc[ArcUpLeft].Center.Y = NewArc[Arc5].Center.Y;
            NewArc[ArcUpLeft].Radius = NewArc[Arc5].Radius;
            NewArc[ArcUpLeft].StartAngle = NewArc[Arc5].StartAngle + 180;
            NewArc[ArcUpLeft].EndAngle = NewArc[Arc5].EndAngle + 180;
            NewArc[ArcUpLeft].ClockWise = false;

            // The three remaining blending arcs reuse Arc4's radius with reflected centres. Each
            // takes its start and end angles from its neighbours, so the ring closes: Arc6 runs
            // from Arc5 to Arc7, Arc8 from Arc7 to ArcUpLeft, and ArcUpRight from ArcUpLeft to
            // Arc3.
            NewArc[Arc6] = new Arc();
            NewArc[Arc6].Center.X = NewArc[Arc4].Center.X;
            NewArc[Arc6].Center.Y = -NewArc[Arc4].Center.Y;
            NewArc[Arc6].Radius = NewArc[Arc4].Radius;
            NewArc[Arc6].StartAngle = NewArc[Arc5].EndAngle;
            NewArc[Arc6].EndAngle = NewArc[Arc7].StartAngle;
            NewArc[Arc6].ClockWise = false;

            NewArc[Arc8] = new Arc();
            NewArc[Arc8].Center.X = -NewArc[Arc6].Center.X;
            NewArc[Arc8].Center.Y = NewArc[Arc6].Center.Y;
            NewArc[Arc8].Radius = NewArc[Arc6].Radius;
            NewArc[Arc8].StartAngle = NewArc[Arc7].EndAngle;
            NewArc[Arc8].EndAngle = NewArc[ArcUpLeft].StartAngle;
            NewArc[Arc8].ClockWise = false;

            NewArc[ArcUpRight] = new Arc();
            NewArc[ArcUpRight].Center.X = NewArc[Arc8].Center.X;
            NewArc[ArcUpRight].Center.Y = -NewArc[Arc8].Center.Y;
            NewArc[ArcUpRight].Radius = NewArc[Arc8].Radius;
            NewArc[ArcUpRight].StartAngle = NewArc[ArcUpLeft].EndAngle;
            NewArc[ArcUpRight].EndAngle = NewArc[Arc3].StartAngle;
            NewArc[ArcUpRight].ClockWise = false;

            // ArcUpLeft, as a turned copy of Arc5, straddles the 0-degree mark. It is split there
            // into ArcUpLeft, starting at 0, and Arc9, ending at 0, which gives the nine arcs used
            // below.
            NewArc[Arc9] = NewArc[ArcUpLeft].Clone();
            NewArc[ArcUpLeft].StartAngle = 0;
            NewArc[Arc9].EndAngle = 0;

            // rotating and moving ellipse to its position
            for (int i = 1; i <= 9; i++)
            {
                // Rotate and Translate return new arcs, so each slot is replaced with the result.
                Arc id = NewArc[i].Rotate(deg, new Point(0, 0)).Translate(ellipse.X, ellipse.Y);
                NewArc[i] = id;
            }

            // The requested angles are shifted by the same rotation and wrapped. For example, 300
            // plus a deg of 90 gives 390, which becomes 30. Only values above 360 are reduced.
            double WinkelNeu = ellipse.startAngle + deg;
            while (WinkelNeu > 360)
                WinkelNeu = WinkelNeu - 360;
            double Winkelende = ellipse.stopAngle + deg;
            while (Winkelende > 360)
                Winkelende = Winkelende - 360;


            // deg is recomputed as the direction of the main vector. For directions from 0 to 90
            // or from 180 to 270 degrees, both angles get another 180 degrees before wrapping, so
            // a main vector at 45 degrees shifts them by 180.
            deg = MyMath.GetAngle(0, 0, ellipse.dX1, ellipse.dY1) * 180 / MyMath.pi;
            if (deg <= 90 || (deg >= 180 && deg <= 270))
            {
                WinkelNeu += 180;
                Winkelende += 180;
            }

            while (WinkelNeu > 360)
                WinkelNeu = WinkelNeu - 360;
            while (Winkelende > 360)
                Winkelende = Winkelende - 360;

            //  creating ellipse sections
            if (MyMath.EqualAngleDegr(WinkelNeu, Winkelende) || MyMath.EqualAngleDegr(Math.Abs(WinkelNeu - Winkelende), 360))
            {
                for (int i = 1; i <= 9; i++)
                    result.Entities.Add(NewArc[i]);
            }
            else
            {
                bool found = false;
                int i;
                // Finds the first arc whose span holds the start angle. If StartAngle < EndAngle,
                // the angle must lie between them. Otherwise the span wraps past 0, and lying
                // above the start or below the end is enough. The arc found is trimmed to begin at
                // the start angle.
                for (i = 1; i <= 9; i++)
                {
                    if (NewArc[i].StartAngle < NewArc[i].EndAngle)
                        found = (MyMath.EqualAngleDegr(WinkelNeu, NewArc[i].StartAngle) || WinkelNeu >= NewArc[i].StartAngle) && (MyMath.EqualAngleDegr(WinkelNeu, NewArc[i].EndAngle) || WinkelNeu <= NewArc[i].EndAngle);
                    else
                        found = MyMath.EqualAngleDegr(WinkelNeu, NewArc[i].StartAngle) || WinkelNeu >= NewArc[i].StartAngle || MyMath.EqualAngleDegr(WinkelNeu, NewArc[i].EndAngle) || WinkelNeu <= NewArc[i].EndAngle;
                    if (found)
                    {
                        NewArc[i].StartAngle = WinkelNeu;
                        result.Entities.Add(NewArc[i]);
                        break;
                    }
                }

                // No arc holds the start angle, so the result stays empty, which sends
                // EllipseToArcs to the fallback.
                if (i > 9)
                    return result;


                // Walks forward around the ring from the arc found, wrapping from 9 back to 1, and
                // adds arcs until the current one holds the stop angle. The last arc added is then
                // cut off there. The walk covers at most nine steps.
                for (int j = 1; j <= 9; j++)
                {
                    if (NewArc[i].StartAngle < NewArc[i].EndAngle)
                        found = (MyMath.EqualAngleDegr(Winkelende, NewArc[i].StartAngle) || Winkelende >= NewArc[i].StartAngle) && (MyMath.EqualAngleDegr(Winkelende, NewArc[i].EndAngle) || Winkelende <= NewArc[i].EndAngle);
                    else
                        found = MyMath.EqualAngleDegr(Winkelende, NewArc[i].StartAngle) || Winkelende >= NewArc[i].StartAngle || MyMath.EqualAngleDegr(Winkelende, NewArc[i].EndAngle) || Winkelende <= NewArc[i].EndAngle;
                    if (found)
                    {
                        Arc lastArc = result.Entities.Last() as Arc;
                        lastArc.EndAngle = Winkelende;
                        break;
                    }
                    if (j == 9)
                        break;
                    i++;
                    if (i > 9)
                        i = 1;

                    result.Entities.Add(NewArc[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Approximates an axis-aligned ellipse with semi-axes a along x and b along y. Arcs are
        /// built through points in the first quadrant, and the quadrant is then mirrored to the
        /// full outline.
        /// </summary>
        private Figure ApproximateEllipseByArcs(double a, double b, int numArcs)
        {
            Figure result = new Figure();

            double a2 = a * a;
            double b2 = b * b;
            double ab = a * b;
            // otrz is the shared factor 1/(b² - a²) used to get the coordinates back from zz
            // below.
            double otrz = 1.0 / (b2 - a2);

            Point[] A0 = new Point[numArcs + 1];
            Point[] Ac = new Point[numArcs + 1];

            double[] angle = new double[numArcs + 1];

            for (int i = 0; i < numArcs + 1; i++)
            {
                A0[i] = new Point();
                Ac[i] = new Point();
            }

            // The quadrant runs from the vertex (a,0) to the co-vertex (0,b). The numArcs - 1
            // points between them are filled in by the loop.
            A0[0] = new Point(a, 0);
            A0[numArcs] = new Point(0, b);

            // sa and sb are the curvatures of the ellipse at (a,0) and (0,b). Each inner point is
            // placed where the curvature equals a linear blend of the two, with the weight
            // stepping by 1/numArcs. With 12 arcs, j = 6 blends them half and half.
            double sa = a / b2;
            double sb = b / a2;
            double lambda = 1.0 / ((double)(numArcs));

            for (int j = 1; j < numArcs; j++)
            {
                double lam = j * lambda;
                double lam1 = 1 - lam;

                double rad = lam1 * sa + lam * sb;
                // From the blended curvature, zz = (ab/κ)^(2/3). The two square roots then give
                // the point's x and y on the ellipse. Abs guards against small negative values
                // from rounding.
                double zz = Math.Pow((ab / rad), 2.0 / 3.0);
                A0[j].X = a * Math.Sqrt(System.Math.Abs((zz - a2) * otrz));
                A0[j].Y = b * Math.Sqrt(System.Math.Abs((zz - b2) * otrz));
            }


            // The first arc passes through A0[1], through its mirror image across the x axis, and
            // through the vertex, so its centre lies on the x axis and the arc meets the axis at a
            // right angle.
            Point point1 = A0[0];
            Point point2 = A0[1];
            Point point3 = new Point(point2.X, -point2.Y);
            result.Entities.AddRange(Circumscribe(point1, point3, point2, Ac[0], angle[0]));

            // The middle arcs each pass through three neighbouring points and run from the first
            // to the third. For 12 arcs this loop adds arcs for j1 = 1 to 10.
            for (int j = 0, j1 = 1, j2 = 2; j1 < numArcs - 1; j++, j1++, j2++)
            {
                result.Entities.AddRange(Circumscribe(A0[j], A0[j1], A0[j2], Ac[j1], angle[j1]));
            }
            // The last arc uses the mirror image of A0[numArcs - 1] across the y axis, so its
            // centre lies on the y axis at the co-vertex.
            Point point4 = A0[numArcs - 1];
            Point point5 = A0[numArcs];
            Point point6 = new Point(-point4.X, point4.Y);
            result.Entities.AddRange(Circumscribe(point4, point6, point5, Ac[numArcs - 1], angle[numArcs - 1]));

            // Mirroring across the y axis and then across the x axis gives the full outline. The
            // second mirror also copies what the first one added, so 12 quadrant arcs become 48.
            result.Entities.AddRange(result.Mirror(new Point(0, 0), new Point(0, 1000)).Entities);
            result.Entities.AddRange(result.Mirror(new Point(0, 0), new Point(1000, 0)).Entities);
            return result;
        }

        /// <summary>
        /// Returns a list with at most one arc: the circle through p0, p1 and p2, running from p0
        /// to p2. When GetCircle3Points gives null, the list is empty and the figure just gets no
        /// arc there.
        /// </summary>
        private List<EntityBase> Circumscribe(Point p0, Point p1, Point p2, Point center, double rad)
        {
            List<EntityBase> result = new List<EntityBase>();
            Arc anbogen = Functions.GetCircle3Points(p0, p1, p2);
            if (anbogen != null)
            {
                // The angles are turned from radians to degrees, the unit used by the other Arc
                // angles here. Circle is cleared so the arc is treated as a partial arc.
                anbogen.StartAngle = MyMath.RadToDeg(MyMath.GetAngle(anbogen.Center.X, anbogen.Center.Y, p0.X, p0.Y));
                anbogen.EndAngle = MyMath.RadToDeg(MyMath.GetAngle(anbogen.Center.X, anbogen.Center.Y, p2.X, p2.Y));
                anbogen.Circle = false;
                result.Add(anbogen);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// offset all entites with a factor
        /// </summary>
        /// <param name="x">offset x axis</param>
        /// <param name="y">offset y axis</param>
        public void Offset(double x, double y)
        {
            // Translate returns a moved copy, so each list slot is replaced. Update is not called,
            // so the bounds, Width and Height keep their old values until the caller runs it.
            for (int i = 0; i < Figures.Count(); i++)
            {
                Figure fig = Figures[i];
                fig = fig.Translate(x, y);
                Figures[i] = fig;
            }
        }
        /// <summary>
        /// LastFigure is carried from one entity to the next, so consecutive touching entities are
        /// tried against the figure just built before any others. Top-level entities use a zero
        /// offset.
        /// </summary>
        private void DXF_to_Figure(DXFDocument dxfDocument)
        {
            Figure LastFigure = null;
            DXFPoint offset = new DXFPoint() { X = 0, Y = 0, Z = 0 };

            foreach (DXFEntity docEntity in dxfDocument.Entities)
            {
                AnalyseDXFEntity(ref LastFigure, dxfDocument, docEntity, offset);
            }
            // The merge pass runs after all entities are placed. It joins figures that only met
            // once later entities had been added.
            if (Optimize)
                AddToFigure_Optimize(Figures, offset);
        }

        /// <summary>
        /// Each matching type turns the DXF entity into Line or Arc entities and passes them to
        /// AddTofigures. LastFigure is passed by reference, so entities found inside block inserts
        /// still chain with those around them. offset is the insertion point of an enclosing
        /// insert, or zero.
        /// </summary>
        private void AnalyseDXFEntity(ref Figure LastFigure, DXFDocument dxfDocument, DXFEntity docEntity, DXFPoint offset)
        {
            if (docEntity is DXFLib.DXFLine)
            {
                DXFLine s = docEntity as DXFLine;
                Line c = new Line();
                // GetValue turns a missing coordinate into 0.
                c.Start = new Point(GetValue(s.Start.X), GetValue(s.Start.Y), GetValue(s.Start.Z));
                c.End = new Point(GetValue(s.End.X), GetValue(s.End.Y), GetValue(s.End.Z));
                c.Color = s.ColorNumber;
                LastFigure = AddTofigures(Figures, LastFigure, c, s.LayerName, s.ColorNumber, offset);
            }
            if (docEntity is DXFLib.DXFArc)
            {
                DXFArc d = docEntity as DXFArc;
                var arc = new Arc();
                var Radius = d.Radius;
                // DXF arc angles are in degrees. The end points come from centre + radius·(cos,
                // sin): centre (10,0), radius 5 and start angle 90 give the start point (10,5).
                var StartAngle = MyMath.DegToRad(d.StartAngle);
                var EndAngle = MyMath.DegToRad(d.EndAngle);

                arc.Start = new Point()
                {
                    X = GetValue(d.Center.X) + Radius * Math.Cos(StartAngle),
                    Y = GetValue(d.Center.Y) + Radius * Math.Sin(StartAngle),
                    Z = GetValue(d.Center.Z)
                };
                arc.End = new Point()
                {
                    X = GetValue(d.Center.X) + Radius * Math.Cos(EndAngle),
                    Y = GetValue(d.Center.Y) + Radius * Math.Sin(EndAngle),
                    Z = GetValue(d.Center.Z)
                };
                arc.Center = new Point()
                {
                    X = GetValue(d.Center.X),
                    Y = GetValue(d.Center.Y),
                    Z = GetValue(d.Center.Z)
                };
                // A negative Z in the extrusion direction marks the arc as seen from below, so it
                // is flagged clockwise.
                arc.ClockWise = d.ExtrusionDirection.Z < 0;
                // The Arc keeps its angles in degrees, as read from the file.
                arc.StartAngle = d.StartAngle;
                arc.EndAngle = d.EndAngle;
                arc.Radius = d.Radius;
                arc.Color = d.ColorNumber;
                LastFigure = AddTofigures(Figures, LastFigure, arc, d.LayerName, d.ColorNumber, offset);
            }
            if (docEntity is DXFLib.DXFCircle)
            {
                DXFCircle e = docEntity as DXFCircle;
                var arc = new Arc();
                var Radius = e.Radius;
                // A circle is stored as an Arc with Circle set. Its start is at 0 degrees and its
                // end at 180 degrees, so centre (0,0) and radius 2 give (2,0) and (-2,0). Joining
                // code later splits it at a touching point.
                var StartAngle = MyMath.DegToRad(0);
                var EndAngle = MyMath.DegToRad(180);

                arc.Start = new Point()
                {
                    X = GetValue(e.Center.X) + Radius * Math.Cos(StartAngle),
                    Y = GetValue(e.Center.Y) + Radius * Math.Sin(StartAngle),
                    Z = GetValue(e.Center.Z)
                };
                arc.End = new Point()
                {
                    X = GetValue(e.Center.X) + Radius * Math.Cos(EndAngle),
                    Y = GetValue(e.Center.Y) + Radius * Math.Sin(EndAngle),
                    Z = GetValue(e.Center.Z)
                };
                arc.Center = new Point()
                {
                    X = GetValue(e.Center.X),
                    Y = GetValue(e.Center.Y),
                    Z = GetValue(e.Center.Z)
                };
                arc.ClockWise = true;
                arc.StartAngle = 0;
                arc.EndAngle = 180;
                arc.Radius = e.Radius;
                arc.Circle = true;
                arc.Color = e.ColorNumber;
                LastFigure = AddTofigures(Figures, LastFigure, arc, e.LayerName, e.ColorNumber, offset);
            }
            if (docEntity is DXFLib.DXFPolyLine)
            {
                DXFPolyLine pl = docEntity as DXFPolyLine;
                // Segments join neighbouring vertices, so n vertices give n - 1 segments. A Flags
                // value exactly equal to Closed adds one more: four closed vertices give count 5,
                // and the loop's i = 4 joins vertex 3 back to vertex 0.
                int count = pl.Children.Count();
                if (pl.Flags == DXFPolyLine.FlagsEnum.Closed)
                    count++;
                DXFVertex v_last = null;
                DXFVertex v_act = null;
                for (int i = 1; i < count; i++)
                {
                    if (i < pl.Children.Count())
                    {
                        v_last = pl.Children[i - 1] as DXFVertex;
                        v_act = pl.Children[i] as DXFVertex;
                    }
                    else
                    {
                        v_last = pl.Children[i - 1] as DXFVertex;
                        v_act = pl.Children[0] as DXFVertex;
                    }
                    // Children that are not DXFVertex become null, and their segment is skipped.
                    if (v_last != null && v_act != null)
                    {
                        // A bulge below 1e-7 in size is a straight segment. Otherwise the bulge is
                        // tan(θ/4) of the included angle θ, and the segment is an arc.
                        if (Math.Abs(v_last.Buldge) < 1e-7)
                        {
                            Line t = new Line();
                            // Coordinates missing in the vertex are left as the new Line's own
                            // values.
                            if (v_last.Location.X.HasValue) t.Start.X = GetValue(v_last.Location.X); if (v_last.Location.Y.HasValue) t.Start.Y = GetValue(v_last.Location.Y); if (v_last.Location.Z.HasValue) t.Start.Z = GetValue(v_last.Location.Z);
                            if (v_act.Location.X.HasValue) t.End.X = GetValue(v_act.Location.X); if (v_act.Location.Y.HasValue) t.End.Y = GetValue(v_act.Location.Y); if (v_act.Location.Z.HasValue) t.End.Z = GetValue(v_act.Location.Z);
                            t.Color = pl.ColorNumber;
                            LastFigure = AddTofigures(Figures, LastFigure, t, pl.LayerName, pl.ColorNumber, offset);
                        }
                        else
                        {
                            Arc t = new Arc();
                            if (v_last.Location.X.HasValue) t.Start.X = GetValue(v_last.Location.X); if (v_last.Location.Y.HasValue) t.Start.Y = GetValue(v_last.Location.Y); if (v_last.Location.Z.HasValue) t.Start.Z = GetValue(v_last.Location.Z);
                            if (v_act.Location.X.HasValue) t.End.X = GetValue(v_act.Location.X); if (v_act.Location.Y.HasValue) t.End.Y = GetValue(v_act.Location.Y); if (v_act.Location.Z.HasValue) t.End.Z = GetValue(v_act.Location.Z);
                            // sn is the chord length, length the sagitta (sn/2 · bulge), and
                            // distance the radius ((sn/2)² + sagitta²)/(2·sagitta). The centre
                            // lies on the chord's perpendicular through its midpoint, at radius
                            // minus sagitta. For example, (0,0) to (2,0) with bulge 1 gives
                            // sagitta 1, radius 1 and centre (1,0).
                            double sn = Math.Sqrt(Math.Pow(t.Start.X - t.End.X, 2) + Math.Pow(t.Start.Y - t.End.Y, 2));
                            double length = sn / 2 * v_last.Buldge;
                            double distance = (Math.Pow(sn / 2, 2) + Math.Pow(length, 2)) / (2 * length);
                            double an = Math.Atan(v_last.Buldge) * 4;
                            Point MP = new Point() { X = (t.Start.X + t.End.X) / 2, Y = (t.Start.Y + t.End.Y) / 2 };
                            double an1 = MyMath.GetAngle(t.Start.X, t.Start.Y, t.End.X, t.End.Y);
                            double an2 = an1 + (MyMath.pi / 2);
                            Point P = new Point() { X = MP.X + (distance - length) * Math.Cos(an2), Y = MP.Y + (distance - length) * Math.Sin(an2) };
                            t.Center = P;
                            t.Radius = MyMath.Distance2ptn(t.Center.X, t.Center.Y, t.Start.X, t.Start.Y);
                            // A negative bulge bends the other way. That flips the signs of
                            // sagitta and radius, which puts the centre on the other side, and
                            // marks the arc clockwise.
                            t.ClockWise = v_last.Buldge < 0;
                            t.Color = pl.ColorNumber;
                            LastFigure = AddTofigures(Figures, LastFigure, t, pl.LayerName, pl.ColorNumber, offset);
                        }
                    }
                }
            }
            if (docEntity is DXFLib.DXFLWPolyLine)
            {
                DXFLWPolyLine pl = docEntity as DXFLWPolyLine;
                // Same segment count rule as for DXFPolyLine: one more segment when Flags equals
                // Closed.
                int count = pl.Elements.Count();
                if (pl.Flags == DXFLWPolyLine.FlagsEnum.Closed)
                    count++;
                DXFPoint v_last = null;
                DXFPoint v_act = null;
                for (int i = 1; i < count; i++)
                {
                    if (i < pl.Elements.Count())
                    {
                        v_last = pl.Elements[i - 1].Vertex;
                        v_act = pl.Elements[i].Vertex;
                    }
                    else
                    {
                        v_last = pl.Elements[i - 1].Vertex;
                        v_act = pl.Elements[0].Vertex;
                    }
                    // A segment's bulge belongs to its starting vertex, so the bulge of element i
                    // - 1 shapes the segment from vertex i - 1 to vertex i.
                    double dbl = pl.Elements[i - 1].Bulge;
                    if (v_last != null && v_act != null)
                    {
                        if ((Math.Abs(dbl) < 1e-7))
                        {
                            Line t = new Line();
                            if (v_last.X.HasValue) t.Start.X = GetValue(v_last.X); if (v_last.Y.HasValue) t.Start.Y = GetValue(v_last.Y); if (v_last.Z.HasValue) t.Start.Z = GetValue(v_last.Z);
                            if (v_act.X.HasValue) t.End.X = GetValue(v_act.X); if (v_act.Y.HasValue) t.End.Y = GetValue(v_act.Y); if (v_act.Z.HasValue) t.End.Z = GetValue(v_act.Z);
                            t.Color = pl.ColorNumber;
                            LastFigure = AddTofigures(Figures, LastFigure, t, pl.LayerName, pl.ColorNumber, offset);
                        }
                        else
                        {
                            Arc t = new Arc();
                            t.Start = new Point();
                            if (v_last.X.HasValue) t.Start.X = GetValue(v_last.X); if (v_last.Y.HasValue) t.Start.Y = GetValue(v_last.Y); if (v_last.Z.HasValue) t.Start.Z = GetValue(v_last.Z);
                            if (v_act.X.HasValue) t.End.X = GetValue(v_act.X); if (v_act.Y.HasValue) t.End.Y = GetValue(v_act.Y); if (v_act.Z.HasValue) t.End.Z = GetValue(v_act.Z);
                            // Same chord, sagitta and radius construction as for DXFPolyLine. The
                            // radius is taken from the centre to the start point.
                            double sn = Math.Sqrt(Math.Pow(t.Start.X - t.End.X, 2) + Math.Pow(t.Start.Y - t.End.Y, 2));
                            double length = sn / 2 * dbl;
                            double distance = (Math.Pow(sn / 2, 2) + Math.Pow(length, 2)) / (2 * length);
                            double an = Math.Atan(dbl) * 4;
                            Point MP = new Point() { X = (t.Start.X + t.End.X) / 2, Y = (t.Start.Y + t.End.Y) / 2 };
                            double an1 = MyMath.GetAngle(t.Start.X, t.Start.Y, t.End.X, t.End.Y);
                            double an2 = an1 + (MyMath.pi / 2);
                            Point P = new Point() { X = MP.X + (distance - length) * Math.Cos(an2), Y = MP.Y + (distance - length) * Math.Sin(an2) };
                            t.Center = P;
                            double radiusA = MyMath.Distance2ptn(t.Center.X, t.Center.Y, t.Start.X, t.Start.Y);
                            double radiusB = MyMath.Distance2ptn(t.Center.X, t.Center.Y, t.End.X, t.End.Y);
                            t.Radius = MyMath.Distance2ptn(t.Center.X, t.Center.Y, t.Start.X, t.Start.Y);
                            t.ClockWise = dbl < 0;
                            t.Color = pl.ColorNumber;
                            LastFigure = AddTofigures(Figures, LastFigure, t, pl.LayerName, pl.ColorNumber, offset);
                        }
                    }
                }
            }
            if (docEntity is DXFLib.DXFSpline)
            {
                DXFSpline s = docEntity as DXFSpline;
                // A spline is drawn as straight lines between neighbouring control points, not
                // along the curve. Four control points give three lines when open and four when
                // bit 1 of Flags marks the spline as closed.
                for (int i = 1; i <= s.ControlPointCount; i++)
                {
                    int first = i - 1;
                    int second = i;
                    if (i == s.ControlPointCount)
                    {
                        if (((int)s.Flags & 1) == 0)
                        {
                            break;
                        }
                        // For a closed spline the last segment goes back to control point 0.
                        second = 0;
                    }
                    Line l = new Line();
                    if (s.ControlPoints[first].X.HasValue) l.Start.X = GetValue(s.ControlPoints[first].X); if (s.ControlPoints[first].Y.HasValue) l.Start.Y = GetValue(s.ControlPoints[first].Y); if (s.ControlPoints[first].Z.HasValue) l.Start.Z = GetValue(s.ControlPoints[first].Z);
                    if (s.ControlPoints[second].X.HasValue) l.End.X = GetValue(s.ControlPoints[second].X); if (s.ControlPoints[second].Y.HasValue) l.End.Y = GetValue(s.ControlPoints[second].Y); if (s.ControlPoints[second].Z.HasValue) l.End.Z = GetValue(s.ControlPoints[second].Z);
                    l.Color = s.ColorNumber;
                    LastFigure = AddTofigures(Figures, LastFigure, l, s.LayerName, s.ColorNumber, offset);
                }
            }
            if (docEntity is DXFLib.DXFEllipse)
            {
                DXFEllipse s = docEntity as DXFEllipse;
                // The start and end parameters are turned from radians into the degrees that
                // EllipseData expects.
                EllipseData ellipse = new EllipseData()
                {
                    X = GetValue(s.Center.X),
                    Y = GetValue(s.Center.Y),
                    dX1 = GetValue(s.MainAxis.X),
                    dY1 = GetValue(s.MainAxis.Y),
                    r12 = s.AxisRatio,
                    startAngle = s.StartParam * 180 / MyMath.pi,
                    stopAngle = s.EndParam * 180 / MyMath.pi
                };
                // The whole ellipse becomes one Figure, which AddTofigures handles as one entity.
                // AddToEntities then copies its arcs into the target figure.
                Figure difig = EllipseToArcs(ellipse);
                LastFigure = AddTofigures(Figures, LastFigure, difig, s.LayerName, s.ColorNumber, offset);
            }
            if (docEntity is DXFLib.DXFInsert)
            {
                DXFInsert s = docEntity as DXFInsert;
                string blockname = s.BlockName;
                // All blocks with the insert's name are expanded. Each child is analysed with this
                // insert's insertion point as the offset. A nested insert passes its own insertion
                // point, and only the insertion point is used.
                var blocks = dxfDocument.Blocks.Where(x => x.BlockName == blockname);
                foreach (DXFBlock block in blocks)
                {
                    foreach (DXFEntity ent in block.Children)
                        AnalyseDXFEntity(ref LastFigure, dxfDocument, ent, s.InsertionPoint);
                }
            }
        }

        /// <summary>
        /// Missing DXF coordinates and offsets count as 0.
        /// </summary>
        private double GetValue(double? doubleValue)
        {
            if (!doubleValue.HasValue)
                return 0;
            return doubleValue.Value;
        }

        /// <summary>
        /// Adds without an offset. ToFigures and G-code loading use this overload.
        /// </summary>
        private Figure AddTofigures(List<Figure> Figures, Figure lastfig, EntityBase entity, string layername, int color)
        {
            return AddTofigures(Figures, lastfig, entity, layername, color, new DXFPoint() { X = 0, Y = 0, Z = 0 });
        }
        /// <summary>
        /// Returns the figure that the next entity should try first. lastfig is tried first; then,
        /// unless RespectEntityOrder is set, every figure in list order, and the first one that
        /// accepts the entity wins.
        /// </summary>
        private Figure AddTofigures(List<Figure> Figures, Figure lastfig, EntityBase entity, string layername, int color, DXFPoint offset)
        {
            bool found = false;
            if (lastfig != null)
            {
                found = AddToFigure(Figures, lastfig, entity, layername, color, offset);
                if (found)
                    return lastfig;
            }
            if (!RespectEntityOrder && !found)
            {
                foreach (Figure fig in Figures)
                {
                    found = AddToFigure(Figures, fig, entity, layername, color, offset);
                    if (found)
                        return fig;
                }
            }
            if (!found)
            {
                // No figure accepted the entity, so it starts a new visible figure with its own
                // layer and colour.
                Figure newfig = new Figure() { Visible = true };
                newfig.Layer = layername;
                newfig.Color = color;
                AddToEntities(newfig, entity, false, offset);
                // When AddToEntities dropped the entity for being shorter than
                // Settings.MinimumGapDistance, no figure is created and the previous chain stays
                // current.
                if (newfig.Entities.Count == 0)
                    return lastfig;
                Figures.Add(newfig);
                // A new figure holding a full circle is kept, but lastfig is returned, so the next
                // entity still continues the chain before the circle.
                if ((entity as Arc)?.Circle ?? false)
                    return lastfig;
                return newfig;
            }
            return null;
        }

        /// <summary>
        /// Joins with a zero offset, as the G-code merge pass does.
        /// </summary>
        private bool AddToFigure<T>(List<Figure> Figures, Figure fig, T entity, string layername, int color)
        {
            return AddToFigure(Figures, fig, entity, layername, color, new DXFPoint() { X = 0, Y = 0, Z = 0 });
        }
        /// <summary>
        /// Returns true when the entity was added to fig. Layer and colour must match exactly. The
        /// entity may be appended at fig.End or, unless RespectEntityOrder is set, put in front at
        /// fig.Start; it is reversed first when needed.
        /// </summary>
        private bool AddToFigure<T>(List<Figure> Figures, Figure fig, T entity, string layername, int color, DXFPoint offset)
        {
            if (fig.Layer != layername)
                return false;
            if (fig.Color != color)
                return false;
            // Without continuous figures, a closed figure takes nothing more; when
            // AllowCirclesInFigures is set, the type of the figure's last entity also decides.
            if (!ContinuousFigures)
            {
                if (fig.IsClosed())
                    if (AllowCirclesInFigures ? ((fig.Entities.Last() as Arc)?.Circle == false) : true)
                        return false;
                // Without AllowCirclesInFigures, a full circle never joins an existing figure, so
                // it always gets its own.
                if (!AllowCirclesInFigures? ((entity as Arc)?.Circle ?? false) : false)
                    return false;
            }

            if ((AllowCirclesInFigures ? ((entity as Arc)?.Circle ?? false) : false))
            {
                // einkreisen in einem FiguresPolyline
                Arc temp = ((entity as Arc).Clone());
                // A circle through the figure's end is cut there into two halves. For a circle at
                // (0,0) with radius 1 and a figure ending at (1,0), the halves run (1,0)→(-1,0)
                // and (-1,0)→(1,0), and both are appended.
                if (temp.HasPoint(fig.End))
                {
                    temp.Circle = false;
                    temp.Start = fig.End;
                    temp.End = temp.Start.Rotate(180, temp.Center);
                    AddToEntities(fig, temp, false, offset);
                    Arc arc2 = temp.Clone();
                    arc2.Start = temp.End;
                    arc2.End = temp.Start;
                    AddToEntities(fig, arc2, false, offset);
                    return true;
                }
                else if (!RespectEntityOrder && temp.HasPoint(fig.Start))
                {
                    temp.Circle = false;
                    temp.Start = fig.Start;
                    temp.End = temp.Start.Rotate(180, temp.Center);
                    AddToEntities(fig, temp, true, offset);
                    Arc arc2 = temp.Clone();
                    arc2.Start = temp.End;
                    arc2.End = temp.Start;
                    AddToEntities(fig, arc2, true, offset);
                    return true;
                }
            }

            // Entities without start and end points cannot be chained and are refused.
            EntityStartStopInterface entityLine = entity as EntityStartStopInterface;

            if (entityLine == null)
                return false;

            // If the figure ends in a stored full circle that the new entity touches, the circle
            // is turned into a half arc starting at the touching point, and its other half is
            // appended. The normal end matching below still runs afterwards.
            if (AllowCirclesInFigures ? ((fig.Entities.Last() as Arc)?.Circle?? false):false)
            {
                if ((fig.Entities.Last() as Arc)?.Circle ?? false)
                {
                    Arc lastArc = fig.Entities.Last() as Arc;
                    if (lastArc.HasPoint(entityLine.End))
                    {
                        lastArc.Circle = false;
                        lastArc.Start = entityLine.End;
                        lastArc.End = lastArc.Start.Rotate(180, lastArc.Center);
                        Arc arc2 = lastArc.Clone();
                        arc2.Start = lastArc.End;
                        arc2.End = lastArc.Start;
                        fig.Entities.Add(arc2);
                    }
                    else if (lastArc.HasPoint(entityLine.Start))
                    {
                        lastArc.Circle = false;
                        lastArc.Start = entityLine.Start;
                        lastArc.End = lastArc.Start.Rotate(180, lastArc.Center);
                        Arc arc2 = lastArc.Clone();
                        arc2.Start = lastArc.End;
                        arc2.End = lastArc.Start;
                        fig.Entities.Add(arc2);
                    }
                }
            }

            // Four ways to join a figure running from A to B. A line B→C is appended. A line C→B
            // is reversed to B→C and then appended. With free ordering, a line C→A is put in
            // front, and a line A→C is reversed and put in front.
            if (entityLine.Start.Equals(fig.End))
            {
                AddToEntities(fig, entity, false, offset);
                return true;
            }

            if (entityLine.End.Equals(fig.End))
            {
                EntityBase entity1 = null;
                if (entity is Line)
                    entity1 = (entity as Line).Reverse();
                else if (entity is Arc)
                    entity1 = (entity as Arc).Reverse();
                else if (entity is Figure)
                {
                    entity1 = (entity as Figure).Reverse();
                }
                else
                    return false;
                AddToEntities(fig, entity1, false, offset);
                return true;
            }

            if (!RespectEntityOrder)
            {
                if (entityLine.End.Equals(fig.Start))
                {
                    AddToEntities(fig, entity, true, offset);
                    return true;
                }

                if (entityLine.Start.Equals(fig.Start))
                {
                    EntityBase entity1 = null;
                    if (entity is Line)
                        entity1 = (entity as Line).Reverse();
                    else if (entity is Arc)
                        entity1 = (entity as Arc).Reverse();
                    else if (entity is Figure)
                    {
                        entity1 = (entity as Figure).Reverse();
                    }
                    else
                        return false;
                    AddToEntities(fig, entity1, true, offset);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds entity to fig at the end, or at the front when Insert is true, after moving it by
        /// offset.
        /// </summary>
        private void AddToEntities<T>(Figure fig, T entity, bool Insert, DXFPoint offset)
        {

            double x = GetValue(offset.X);
            double y = GetValue(offset.Y);
            // The offset is applied when X or Y differs from zero; an insert at (5,0) is moved too.
            bool offsetpos = Math.Abs(x) > 1e-6 || Math.Abs(y) > 1e-6;
            // The entity added is the translated one.
            EntityBase item = entity as EntityBase;
            // A Figure's entities are moved and copied in as a block. Their order is kept even
            // when they are put in front, and the length filter below does not apply to them.
            if (entity is Figure)
            {
                Figure entity1 = entity as Figure;
                if (offsetpos)
                    entity1 = entity1.Translate(x, y);
                if (!Insert)
                    fig.Entities.AddRange(entity1.Entities);
                else
                {
                    fig.Entities.InsertRange(0, entity1.Entities);
                }
                return;
            }

            if (entity is Line)
            {
                Line entity1 = entity as Line;
                if (offsetpos)
                    item = entity1 = entity1.Translate(x, y);
                // Lines shorter than Settings.MinimumGapDistance are dropped without notice.
                if (entity1.Length() < Settings.MinimumGapDistance)
                    return;
            }

            if (entity is Arc)
            {
                Arc entity1 = entity as Arc;
                if (offsetpos)
                    item = entity1 = entity1.Translate(x, y);
                // Full circles are kept whatever their size. Other arcs face the same minimum
                // length as lines.
                if (!entity1.Circle)
                {
                    if (entity1.Length() < Settings.MinimumGapDistance)
                        return;
                }
            }

            if (item != null)
            {
                if (!Insert)
                    fig.Entities.Add(item);
                else
                {
                    fig.Entities.Insert(0, item);
                }
            }
        }
        /// <summary>
        /// Merges figures until nothing changes. Each figure tries to take in every later one; a
        /// merged figure is removed, and i2 is stepped back so the next one is not skipped. For
        /// example, A (0→1), B (2→3), C (1→2): the first pass joins C to A, giving 0→2; the second
        /// pass then joins B.
        /// </summary>
        private void AddToFigure_Optimize(List<Figure> Figures, DXFPoint offset)
        {
            int i = 0;

            bool found = true;
            while (found)
            {
                found = false;
                i = 0;
                while (i < Figures.Count())
                {
                    Figure fig = Figures[i];
                    int i2 = i + 1;
                    while (i2 < Figures.Count())
                    {
                        Figure fig2 = Figures[i2];
                        if (AddToFigure(Figures, fig, fig2, fig2.Layer, fig2.Color, offset))
                        {
                            Figures.RemoveAt(i2);
                            i2--;
                            found = true;
                        }
                        i2++;
                    }
                    i++;
                }
            }
        }
      
        /// <summary>
        /// converting an entity list to an figure list
        /// </summary>
        /// <param name="entities">entity list</param>
        /// <returns>result of figure list</returns>
        public List<Figure> ToFigures(Figure.EntityList entities)
        {
            // Every entity gets layer "" and colour 0, so only geometry decides the joining. The
            // result is a new list, and Figures is not touched.
            List<Figure> result = new List<Figure>();
            Figure lastfig = null;
            foreach (EntityBase entity in entities)
            {
                lastfig = AddTofigures(result, lastfig, entity, "", 0);
            }
            if (Optimize)
                AddToFigure_Optimize(result, new DXFPoint());
            return result;
        }
        /// <summary>
        /// updating the overall minimum and maximum points.
        /// </summary>
        public void Update()
        {
            // With no figures, the X and Y bounds are set to zero. Z keeps its earlier values.
            if (Figures.Count == 0)
            {
                Minimum.X = 0;
                Minimum.Y = 0;
                Maximum.X = 0;
                Maximum.Y = 0;
            }
            else
            {
                // Starting from the infinities makes the first figure's bounds win each Min and
                // Max.
                Minimum.X = double.PositiveInfinity;
                Minimum.Y = double.PositiveInfinity;
                Minimum.Z = double.PositiveInfinity;
                Maximum.X = double.NegativeInfinity;
                Maximum.Y = double.NegativeInfinity;
                Maximum.Z = double.NegativeInfinity;
                foreach (Figure fig in Figures)
                {
                    // Each figure's own bounds are refreshed before being merged, so figures
                    // changed since the last call are measured again.
                    fig.Update();
                    Maximum.X = Math.Max(Maximum.X, fig.Maximum.X);
                    Maximum.Y = Math.Max(Maximum.Y, fig.Maximum.Y);
                    Maximum.Z = Math.Max(Maximum.Z, fig.Maximum.Z);

                    Minimum.X = Math.Min(Minimum.X, fig.Minimum.X);
                    Minimum.Y = Math.Min(Minimum.Y, fig.Minimum.Y);
                    Minimum.Z = Math.Min(Minimum.Z, fig.Minimum.Z);

                }
            }
            Width = Convert.ToInt32(Maximum.X - Minimum.X);
            Height = Convert.ToInt32(Maximum.Y - Minimum.Y);
        }


        /// <summary>
        /// Lookup of an export mode for each DXF colour number 0 to 255. Every entry starts at 0,
        /// which ExportFile reads as unset.
        /// </summary>
        public class ColorModeConversion
        {
            private byte[] mode;
            public ColorModeConversion()
            {
                mode = new byte[256];
            }
            /// <summary>
            /// A read outside 0 to 255 gives 0. A write outside that range, or with a value above
            /// 20, is ignored. So ColorMode[7] = 3 is stored, while ColorMode[7] = 25 leaves the
            /// entry as it was.
            /// </summary>
            public byte this[int index]
            {
                get
                {
                    if (index < 0)
                        return 0;
                    if (index > 255)
                        return 0;
                    return mode[index];
                }
                set
                {
                    if (index < 0)
                        return;
                    if (index > 255)
                        return;
                    if (value < 0)
                        return;
                    if (value > 20)
                        return;
                    mode[index] = value;
                }
            }
        }
        /// <summary>
        /// gcode decoding mode.
        /// </summary>
        /// <remarks>
        /// mode need to be between 0 and 20!
        /// </remarks>
        public class GCodeModeDecoding
        {
            /// <summary>
            /// Text searched for in each G-code line, followed by a space. Matching is done after
            /// the line is turned to upper case, and it can match anywhere in the line.
            /// </summary>
            public string code;
            /// <summary>
            /// Mode set while the code matches. AnalyseGCodeFile skips entries above 20.
            /// </summary>
            public byte mode;
            public GCodeModeDecoding(string Code, byte Mode)
            {
                code = Code;
                mode = Mode;
            }
        }
        /// <summary>
        /// configuration while decoding a gcode file
        /// </summary>
        public class GCodeConfiguration
        {
            /// <summary>
            /// optimizing connected entities to figures
            /// </summary>
            public bool Optimize = false;
            /// <summary>
            /// settings for usage of gcode modes (1..20) 
            /// </summary>
            public List<GCodeModeDecoding> modeDecoding;
            /// <summary>
            /// settings if figures are allowed contain multi-mode-entities
            /// </summary>
            public bool AllowMultiMode = false;
            /// <summary>
            /// settings if postioning movements with lifting tool are ignored
            /// </summary>
            public bool IgnoreMode1 = false;
            /// <summary>
            /// settings if entities with mode higher than 20 will be tagged to the next entity
            /// </summary>
            public bool InfoToTag = false;
            /// <summary>
            /// settings if lines starting with an "N" will analysed
            /// </summary>
            public bool Check_N = false;
            public GCodeConfiguration()
            {
                // Starts with no mode codes, so the mode stays at 1 unless entries are added.
                modeDecoding = new List<GCodeModeDecoding>();
            }
        }

        /// <summary>
        /// offset and limit information of an axis.
        /// </summary>
        /// <remarks>
        /// Minimum and Maximum is equal with 0 when failed to decode axis information.
        /// </remarks>
        public class Limits
        {
            /// <summary>
            /// The smallest and largest value seen on one axis. AnalyseGCodeFile fills index 0 for
            /// X, 1 for Y and 2 for Z, and sets 3 to 5 to zero.
            /// </summary>
            public double Minimum;
            public double Maximum;
        }
        
        /// <summary>
        /// analysing the gcode file and converting it to the intenal figure structure
        /// </summary>
        /// <param name="filename">GCode filename</param>
        /// <param name="configuration">decoding configuration</param>
        /// <param name="limits">output Limits for all axes (XYZIJ...)</param>
        private void AnalyseGCodeFile(string filename, GCodeConfiguration configuration, out Limits[] limits)
        {
            // Reads the file once. Each line may set the mode, update Z and yield one Line or Arc
            // that is chained into Figures. Z placeholders are then filled in, figures may be
            // merged, and the limits are taken from the final bounds.
            Figure lastfig = null;
            int Counter = 0;
            int piecenumber = 0;
            bool RelativeAxis = false;
            List<String> tagTxt = new List<string>();

            // Six axis entries start at +∞ for the minimum and -∞ for the maximum, so the first
            // value seen sets both.
            limits = new Limits[6];
            for (int i = 0; i < limits.Length; i++)
            {
                limits[i] = new Limits() { Minimum = double.PositiveInfinity, Maximum = double.NegativeInfinity };
            }
            // Negative infinity means the position is not known yet. GCodeToEntity makes no entity
            // until both X and Y are known. Any Z still at -∞ is filled in after reading.
            double LastX = double.NegativeInfinity;
            double LastY = double.NegativeInfinity;
            double LastZ = double.NegativeInfinity;
            // The mode carries over from line to line until another mode code matches.
            byte mode = 1;
            using (StreamReader sr = new StreamReader(filename))
            {
                while (!sr.EndOfStream)
                {
                    Counter++;
                    // The line is turned to upper case, with '*' treated as a space. The added
                    // space lets a code or value at the very end still be followed by a space.
                    string line = sr.ReadLine().ToUpper().Replace('*', ' ').Trim() + " ";
                    if (line.Length > 0)
                    {
                        // Everything from the first ';' or '(' on is a comment and is dropped.
                        int idx = line.IndexOf(';');
                        if (idx >= 0)
                            line = line.Substring(0, idx).Trim();
                        idx = line.IndexOf('(');
                        if (idx >= 0)
                            line = line.Substring(0, idx).Trim();
                        bool found = line.Length > 0;
                        // With Check_N, only lines that start with N are decoded.
                        if (configuration.Check_N)
                            found = found && (line.Substring(0, 1) == "N");
                        if (found)
                        {
                            found = false;
                            int[] actions;
                            double localdouble;
                            if (configuration.modeDecoding != null)
                                foreach (GCodeModeDecoding modeSearch in configuration.modeDecoding)
                                {
                                    if (modeSearch.mode < 0)
                                        continue;
                                    if (modeSearch.mode > 20)
                                        continue;
                                    // The first matching entry wins. For example, with code "M3",
                                    // the line "N10 M3 S1000 " switches to that entry's mode,
                                    // while "M30 " does not match.
                                    if (line.Contains(modeSearch.code + " "))
                                    {
                                        mode = modeSearch.mode;
                                        found = true;
                                        break;
                                    }
                                }
                            // Every number after an N is collected; the first becomes the entity
                            // Id below.
                            GetGCodeIntValue(line, "N", out actions);
                            // Z is read before the move is decoded, so both ends of a move on this
                            // line get the new height. Every Z also widens the Z limits, even on
                            // lines without a move.
                            if (GetGCodeDoubleValue(line, "Z", out localdouble))
                            {
                                LastZ = localdouble;
                                limits[2].Minimum = Math.Min(limits[2].Minimum, LastZ);
                                limits[2].Maximum = Math.Max(limits[2].Maximum, LastZ);
                            }
                            EntityBase entity = GCodeToEntity(line, ref RelativeAxis, ref LastX, ref LastY, ref LastZ);
                            // GCodeToEntity returns null for lines without a movement; Length of
                            // null is 0, so no entity is kept for them.
                            if (entity.Length() < Settings.MinimumGapDistance)
                                entity = null;

                            // With IgnoreMode1, every line in mode 1 is skipped entirely. No
                            // entity is kept, and only lines that set no mode and made no move are
                            // kept for tagging.
                            if (configuration.IgnoreMode1)
                            {
                                if (mode == 1)
                                {
                                    if (entity != null)
                                        found = true;
                                    if (configuration.InfoToTag)
                                        if (!found)
                                            tagTxt.Add(line);
                                    continue;
                                }
                            }

                            if (entity != null)
                            {
                                found = true;
                                if (actions != null)
                                    if (actions.Length > 0)
                                        entity.Id = actions[0];
                                // Entities in mode 0 are never stored in a figure.
                                if (mode > 0)
                                {
                                    Figure lastfigold = lastfig;
                                    // When the mode changes and AllowMultiMode is off, an empty
                                    // Figure is passed in place of lastfig. The new entity is then
                                    // not tried against the previous figure first.
                                    if (lastfig == null)
                                        lastfig = AddTofigures(Figures, lastfig, entity, "0", 0);
                                    else if ((lastfig.mode == mode)
                                            || (configuration.AllowMultiMode))
                                        lastfig = AddTofigures(Figures, lastfig, entity, "0", 0);
                                    else
                                        lastfig = AddTofigures(Figures, new Figure(), entity, "0", 0);
                                    // With AllowMultiMode, each entity keeps its own mode in Tag.
                                    // Otherwise the mode is stored on the figure, where ExportFile
                                    // reads it.
                                    if (configuration.AllowMultiMode)
                                        entity.Tag = mode;
                                    else if (lastfig != null)
                                        lastfig.mode = mode;
                                    // Lines collected since the last entity are attached to the
                                    // current figure's Tag list, or added to its existing list.
                                    // The collection then starts over.
                                    if (configuration.InfoToTag)
                                    {
                                        if (lastfigold == null)
                                            lastfigold = lastfig;
                                        List<string> temp = null;
                                        if (lastfig != null)
                                            temp = lastfig.Tag as List<string>;
                                        if (temp == null)
                                            temp = tagTxt;
                                        else
                                            temp.AddRange(tagTxt);
                                        lastfig.Tag = temp;
                                        tagTxt = new List<string>();
                                    }
                                }
                            }
                            // Lines that set no mode and made no move are kept for the next
                            // entity's figure.
                            if (configuration.InfoToTag)
                                if (!found)
                                    tagTxt.Add(line);
                        }
                    }
                }
                sr.Close();

                // When the file has no Z at all, the fill-in height is 0.
                if (double.IsNegativeInfinity(limits[2].Maximum))
                    limits[2].Maximum = 0;

                // Moves made before the first Z word still have Z = -∞. They get the highest Z
                // seen in the file.
                foreach (Figure fig in Figures)
                {
                    foreach (EntityBase entity in fig.Entities)
                    {
                        if (entity is Line)
                        {
                            Line l = entity as Line;
                            if (double.IsNegativeInfinity(l.Start.Z))
                                l.Start.Z = limits[2].Maximum;
                            if (double.IsNegativeInfinity(l.End.Z))
                                l.End.Z = limits[2].Maximum;
                        }
                        if (entity is Arc)
                        {
                            Arc a = entity as Arc;
                            if (double.IsNegativeInfinity(a.Start.Z))
                                a.Start.Z = limits[2].Maximum;
                            if (double.IsNegativeInfinity(a.End.Z))
                                a.End.Z = limits[2].Maximum;
                            if (double.IsNegativeInfinity(a.Center.Z))
                                a.Center.Z = limits[2].Maximum;
                        }
                    }
                }

                // This merge depends on the configuration's Optimize flag, not on the Optimize
                // property.
                if (configuration.Optimize)
                {
                    int i = 0;

                    bool found = true;
                    while (found)
                    {
                        found = false;
                        i = 0;
                        while (i < Figures.Count())
                        {
                            Figure fig = Figures[i];
                            int i2 = i + 1;
                            while (i2 < Figures.Count())
                            {
                                Figure fig2 = Figures[i2];
                                // Joining here uses a zero offset and fig2's own layer and colour,
                                // which must match fig's; as above, a joined figure is removed and
                                // i2 stays on the same index.
                                if (AddToFigure(Figures, fig, fig2, fig2.Layer, fig2.Color))
                                {
                                    Figures.RemoveAt(i2);
                                    i2--;
                                    found = true;
                                }
                                i2++;
                            }
                            i++;
                        }
                    }
                }
                // X and Y limits come straight from the final bounding box. Z combines the
                // figures' bounds with every Z value read, so heights on lines without a move
                // count too.
                Update();
                limits[0].Minimum = Minimum.X;
                limits[0].Maximum = Maximum.X;
                limits[1].Minimum = Minimum.Y;
                limits[1].Maximum = Maximum.Y;
                limits[2].Minimum = Math.Min(Minimum.Z, limits[2].Minimum);
                limits[2].Maximum = Math.Max(Maximum.Z, limits[2].Maximum);
                // Only X, Y and Z are measured; the other three entries are set to zero.
                for (int i = 3; i < limits.Length; i++)
                {
                    limits[i].Minimum = 0;
                    limits[i].Maximum = 0;
                }
            }
        }
        /// <summary>
        /// converting a Line with gcode format to a entity class (Line, Arc, Figure)
        /// </summary>
        /// <param name="textline">one line </param>
        /// <param name="relative">is relative moving</param>
        /// <param name="LastX">last X Position</param>
        /// <param name="LastY">last Y Position</param>
        /// <param name="LastZ">last Z Position</param>
        /// <returns>decoded entity</returns>
        protected EntityBase GCodeToEntity(string textline, ref bool relative, ref double LastX, ref double LastY, ref double LastZ)
        {
            // Goes through the G numbers in order. G90 and G91 switch between absolute and
            // relative moves and go on to the next number, and unknown numbers are skipped. The
            // first G0 to G3 returns. For example, in "G91 G1 X5 " with LastX = 10, relative mode
            // is set first, so X becomes 15.
            int[] GNumber;

            if (GetGCodeIntValue(textline, "G", out GNumber))
            {
                double LocalValue = 0;
                double X = LastX;
                double Y = LastY;
                double I = 0;
                double J = 0;
                foreach (int Item in GNumber)
                {
                    switch (Item)
                    {
                        case 0:
                        case 1:
                            // linear interpolation
                            if (GetGCodeDoubleValue(textline, "X", out LocalValue))
                            {
                                if (relative)
                                    X = LastX + LocalValue;
                                else
                                    X = LocalValue;
                            }
                            if (GetGCodeDoubleValue(textline, "Y", out LocalValue))
                            {
                                if (relative)
                                    Y = LastY + LocalValue;
                                else
                                    Y = LocalValue;
                            }
                            // G0 and G1 both become lines, and both ends use the current Z. When
                            // the start is not yet known, null is returned, but the position is
                            // still recorded for the next move.
                            Line mLine = null;
                            if (LastX > double.NegativeInfinity && LastY > double.NegativeInfinity)
                            {
                                mLine = new Line();
                                mLine.Start = new Point(LastX, LastY, LastZ);
                                mLine.End = new Point(X, Y, LastZ);
                            }
                            LastX = X;
                            LastY = Y;
                            return mLine;
                        case 2:
                        case 3:
                            // circular interpolation
                            if (GetGCodeDoubleValue(textline, "X", out LocalValue))
                            {
                                if (relative)
                                    X = LastX + LocalValue;
                                else
                                    X = LocalValue;
                            }
                            if (GetGCodeDoubleValue(textline, "Y", out LocalValue))
                            {
                                if (relative)
                                    Y = LastY + LocalValue;
                                else
                                    Y = LocalValue;
                            }
                            Arc Arc = null;
                            if (LastX > double.NegativeInfinity && LastY > double.NegativeInfinity)
                            {
                                // With an R word, GetCircle2PointsAndRadius supplies two candidate
                                // arcs through start and end, and the one with the smaller Length
                                // is kept. A null result moves on to the next G number without
                                // advancing the position.
                                if (GetGCodeDoubleValue(textline, "R", out LocalValue))
                                {
                                    Point StartPoint = new Point(LastX, LastY, LastZ);
                                    Point EndPoint = new Point(X, Y, LastZ);
                                    Arc[] result = Functions.GetCircle2PointsAndRadius(StartPoint, EndPoint, LocalValue);
                                    if (result == null)
                                        continue;
                                    foreach (Arc temp in result)
                                    {
                                        temp.Start = StartPoint;
                                        temp.End = EndPoint;
                                        temp.ClockWise = Item == 2;
                                        temp.Circle = temp.Start.Equals(temp.End);
                                        temp.Update();
                                    }
                                    if (result[0].Length() < result[1].Length())
                                        Arc = result[0];
                                    else
                                        Arc = result[1];
                                }
                                else
                                {
                                    double LocalValue2;
                                    if (!GetGCodeDoubleValue(textline, "I", out LocalValue))
                                        continue;
                                    I = LocalValue;
                                    if (!GetGCodeDoubleValue(textline, "J", out LocalValue2))
                                        continue;
                                    J = LocalValue2;
                                    Arc = new Arc();
                                    Arc.Start = new Point() { X = LastX, Y = LastY, Z = LastZ };
                                    Arc.End = new Point() { X = X, Y = Y, Z = LastZ };
                                    Arc.Center = new Point() { X = LastX + I, Y = LastY + J, Z = LastZ };
                                    Arc.ClockWise = Item == 2;
                                    // Equal start and end points mean a full circle.
                                    Arc.Circle = Arc.Start.Equals(Arc.End);
                                }
                            }
                            LastX = X;
                            LastY = Y;
                            return Arc;
                        case 90:
                            relative = false;
                            continue;
                        case 91:
                            relative = true;
                            continue;
                        default:
                            continue;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// searching a double value behind a defined string in a gcode line
        /// </summary>
        /// <param name="line">gcode line</param>
        /// <param name="searchstr">defined string</param>
        /// <param name="value">output: found double value</param>
        /// <returns>if double value found behind defined string</returns>
        protected bool GetGCodeDoubleValue(string line, string searchstr, out double value)
        {
            // The leading space, together with the search for a space before the key, makes the
            // key match only at the start of a word. The value runs up to the next space: in "G1
            // X10.5 Y2 ", the key "X" gives 10.5.
            string searchstrtmp = " " + line;
            int Idx = searchstrtmp.IndexOf(" " + searchstr);
            if (Idx >= 0)
            {
                Idx += searchstr.Length + 1;
                string temp2 = searchstrtmp.Substring(Idx);
                string[] numberTmp = temp2.Split(new char[] { ' ' });
                // The word must convert fully through MyConvert.StringToDouble; if it does not,
                // the result is false with 0.
                if (MyConvert.StringToDouble(numberTmp[0], out value))
                    return true;
            }
            value = 0;
            return false;
        }
        /// <summary>
        /// searching a integer value behind a defined string in a gcode line
        /// </summary>
        /// <param name="line">gcode line</param>
        /// <param name="searchstr">defined string</param>
        /// <param name="value">output: found int value</param>
        /// <returns>if int value found behind defined string</returns>
        protected bool GetGCodeIntValue(string line, string searchstr, out int value)
        {
            // Same word-start search as the double version. Int32.TryParse must accept the whole
            // word, so "N10 " gives 10 while "N1.5 " gives false.
            string searchstrtmp = " " + line;
            int Idx = searchstrtmp.IndexOf(" " + searchstr);
            if (Idx >= 0)
            {
                Idx += searchstr.Length + 1;
                string temp2 = searchstrtmp.Substring(Idx);
                string[] numberTmp = temp2.Split(new char[] { ' ' });
                int erg = 0;
                if (Int32.TryParse(numberTmp[0], out erg))
                {
                    value = erg;
                    return true;
                }
            }
            value = 0;
            return false;
        }
        /// <summary>
        /// searching a multiple integer values behind a defined string in a gcode line
        /// </summary>
        /// <param name="line">gcode line</param>
        /// <param name="searchstr">defined string</param>
        /// <param name="value">output: list of integer values</param>
        /// <returns>if at least one integer value was found</returns>
        protected bool GetGCodeIntValue(string line, string searchstr, out int[] value)
        {
            // Unlike the single-value forms, the key may appear anywhere, even inside a word.
            // Every place where a digit follows the key adds a number that ends at a space or the
            // next G. For example, "G90 G1 X5 " gives [90, 1], and "G91G1" gives [91, 1].
            string searchstrtmp = line;
            List<int> aktionList = new List<int>();
            int Idx = -1;
            do
            {
                Idx = searchstrtmp.IndexOf(searchstr);
                if (Idx >= 0)
                {
                    Idx += searchstr.Length;
                    string temp = searchstrtmp.Substring(Idx).Trim();
                    if (temp.Length > 0)
                    {
                        byte[] a = System.Text.ASCIIEncoding.ASCII.GetBytes(temp);
                        // Only a digit directly after the key, with spaces trimmed, starts a
                        // number, so a minus sign or a letter there adds nothing.
                        if ((a[0] >= 48) && (a[0] <= 57))
                        {
                            string[] numberTmp = temp.Split(new string[] { " ", "G" }, StringSplitOptions.RemoveEmptyEntries);
                            int Number;
                            if (int.TryParse(numberTmp[0], out Number))
                                aktionList.Add(Number);
                        }
                    }
                    // The search goes on after the key just found, so each occurrence is read
                    // once.
                    searchstrtmp = searchstrtmp.Substring(Idx);
                }
            }
            while (Idx >= 0);
            // No number found gives an empty array rather than null, together with false.
            if (aktionList.Count == 0)
            {
                value = new int[0];
                return false;
            }
            else
            {
                value = aktionList.ToArray();
                return true;
            }
        }
    }
}
