/*
 * Exercises the DXFConversion library through xUnit facts. One fact checks that, with no licence,
 * DXF loading and entity construction give empty results. Another loads a G-code file into
 * figures, axis limits and an export. Two more measure, intersect, split and offset lines built
 * with L. Each file-based fact writes its input to a temp file with TempFile and deletes it once
 * loaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DXFConversion;
using DXFConversion.Entities;
using DXFConversion.Entities.Extensions;
using Xunit;

namespace Robotics.Tests
{
    public class DxfConversionTests
    {
        private static string TempFile(string extension, string text)
        {
            // GetRandomFileName gives a new name on each call, so facts running side by side never
            // share a file; the caller deletes it.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
            File.WriteAllText(path, text);
            return path;
        }

        // Lines as GCodeToEntity builds them (object initialiser, which works without a licence).
        private static Line L(double x1, double y1, double x2, double y2)
        {
            return new Line() { Start = new Point(x1, y1), End = new Point(x2, y2) };
        }

        [Fact]
        public void LicenceRefusesWithoutDongle_DxfLoadAndEntitiesStayEmpty()
        {
            // With no licence present all three checks report false; the rest of this fact shows
            // what the library then returns.
            Assert.False(License.CheckLicense());
            Assert.False(License.Licensed);
            Assert.False(License.LicenseApproved);

            string dxf = TempFile(".dxf", "0\nSECTION\n2\nENTITIES\n0\nLINE\n8\n0\n10\n0.0\n20\n0.0\n11\n10.0\n21\n5.0\n0\nENDSEC\n0\nEOF\n");
            DXFdata data = new DXFdata();
            Assert.False(data.Load(dxf));
            Assert.Empty(data.Figures);
            File.Delete(dxf);

            // Without a licence the Arc constructor leaves its centre null and radius 0 even when
            // given (0,0,5), and an empty Figure has no start and clones to null.
            Arc arc = new Arc(0, 0, 5);
            Assert.Null(arc.Center);
            Assert.Equal(0, arc.Radius);
            Figure fig = new Figure();
            Assert.Empty(fig.Entities);
            Assert.Null(fig.Start);
            Assert.Null(fig.Clone());
        }

        [Fact]
        public void LoadGCode_GivesLinesFromLastPositionAndAxisLimits()
        {
            // Check_N: only N lines are decoded; the comment-only line must not throw.
            string gcode = TempFile(".nc", "N10 G90 G0 X0 Y0\nN20 G1 X10 Y0\n(only a comment)\nN30 G91 G1 X0 Y5\nN40 G1 X-10 Z-2\n");
            DXFdata data = new DXFdata();
            DXFdata.Limits[] limits;
            // Trace of the expected lines: N10 G0 moves to (0,0) and yields no line; N20 G1 gives
            // (0,0)-(10,0); N30 switches to G91, so X0 Y5 is relative, giving (10,0)-(10,5); G91
            // stays in effect for N40, so X-10 gives (10,5)-(0,5).
            Assert.True(data.LoadGCode(gcode, new DXFdata.GCodeConfiguration() { Check_N = true }, out limits));
            File.Delete(gcode);

            List<Line> lines = data.Figures.SelectMany(f => f.Entities).Cast<Line>().ToList();
            Assert.Equal(new[] { "0,0-10,0", "10,0-10,5", "10,5-0,5" },
                lines.Select(l => $"{l.Start.X},{l.Start.Y}-{l.End.X},{l.End.Y}"));
            // Each line takes its Id from the N number of the block that made it.
            Assert.Equal(new[] { 20, 30, 40 }, lines.Select(l => l.Id));
            // Every line's start carries Z -2, although only N40 sets Z.
            Assert.All(lines, l => Assert.Equal(-2, l.Start.Z));
            // The first three limits are read as minimum and maximum pairs: X spans 0 to 10, Y 0
            // to 5, and Z stays at -2.
            Assert.Equal(new double[] { 0, 10, 0, 5, -2, -2 },
                limits.Take(3).SelectMany(x => new[] { x.Minimum, x.Maximum }));

            // The export writes one line per entity.
            MemoryStream ms = new MemoryStream();
            Assert.True(data.ExportFile(ms));
            Assert.Equal(3, System.Text.Encoding.UTF8.GetString(ms.ToArray()).Trim().Split('\n').Length);
        }

        [Fact]
        public void EntityExtensions_MeasureGCodeLines()
        {
            Line l1 = L(0, 0, 10, 0), l2 = L(10, 0, 10, 5), l3 = L(10, 5, 0, 5);
            Assert.Equal(10, l1.Length());
            // Length of a null entity is 0 rather than an exception.
            Assert.Equal(0, ((EntityBase)null).Length());
            // Angles are in degrees from the positive X axis: the +Y direction is 90 and -X is
            // 180.
            Assert.Equal(new double[] { 0, 90, 180 }, new[] { l1.Angle(), l2.Angle(), l3.Angle() });

            Assert.Equal(5, new Point(0, 0).DistanceTo(new Point(3, 4)));
            Assert.Equal(3, l1.DistanceTo(new Point(5, 3)), 9);
            // DistanceTo a line measures to the segment: (13,4) lies past the end (10,0), so the
            // distance is to that endpoint, sqrt(3²+4²) = 5, not 4 to the endless line.
            Assert.Equal(5, l1.DistanceTo(new Point(13, 4)), 9);

            // InRange accepts the two corners in either order: (10,10,0,0) still encloses (5,3).
            Assert.True(new Point(5, 3).InRange(10, 10, 0, 0));
            Assert.False(new Point(5, 11).InRange(0, 0, 10, 10));
            // l2 touches the box only near its start (10,0), which is enough for it to count as in
            // range.
            Assert.True(l2.InRange(9, -1, 11, 1));
            Assert.False(l2.InRange(20, 20, 30, 30));
        }

        [Fact]
        public void EntityExtensions_IntersectSplitAndOffsetLines()
        {
            Line l1 = L(0, 0, 10, 0);
            Point p = L(0, 0, 4, 4).Intersection(L(0, 4, 4, 0)).Single();
            Assert.Equal(2, p.X, 9);
            Assert.Equal(2, p.Y, 9);
            // Lines count as endless: (20,-3)-(20,3) crosses the extension of l1.
            Point q = l1.Intersection(L(20, -3, 20, 3)).Single();
            Assert.True(q.Equals(new Point(20, 0)));
            Assert.Empty(l1.Intersection(L(0, 5, 10, 5)));

            // Split(4) cuts at distance 4 from the start, so the parts are 4 and 6 long and meet
            // at (4,0); a split point off the line gives an empty list.
            List<Line> parts = l1.Split(4);
            Assert.Equal(new[] { 4.0, 6.0 }, parts.Select(x => x.Length()));
            Assert.True(parts[0].End.Equals(new Point(4, 0)) && parts[1].Start.Equals(new Point(4, 0)));
            Assert.Equal(2, l1.Split(new Point(4, 0)).Count);
            Assert.Empty(l1.Split(new Point(4, 1)));

            // Positive distance: to the right of the direction.
            Line right = l1.ParallelLine(1);
            Assert.True(right.Start.Equals(new Point(0, -1)) && right.End.Equals(new Point(10, -1)));
        }
    }
}
