// Stands in for the outside library ExportFileLibrary (the machine's text export format): one
// text line per entity with its kind, plane, mode and coordinates, written with invariant
// culture from the data given, e.g. "LINE;XY;1;0;0;10;0" or "ARC_CW;XY;2;X1;Y1;X2;Y2;CX;CY".
using System.Globalization;
using System.Linq;

namespace ExportFileLibrary
{
    public enum ET_Plane { xy, xz, yz }

    public class Line_Data
    {
        public double X1, Y1, X2, Y2;
        public ET_Plane plane;
        public byte mode;
    }

    public class Arc_Data
    {
        public double X1, Y1, X2, Y2, CX, CY;
        public bool clockwise;
        public ET_Plane plane;
        public byte mode;
    }

    public static class ExportFileFunctions
    {
        public static string CodeEntity(Line_Data data)
        {
            return Code("LINE", data.plane, data.mode, data.X1, data.Y1, data.X2, data.Y2);
        }

        public static string CodeEntity(Arc_Data data)
        {
            return Code(data.clockwise ? "ARC_CW" : "ARC_CCW", data.plane, data.mode, data.X1, data.Y1, data.X2, data.Y2, data.CX, data.CY);
        }

        private static string Code(string kind, ET_Plane plane, byte mode, params double[] values)
        {
            return string.Join(";", new[] { kind, plane.ToString().ToUpperInvariant(), mode.ToString(CultureInfo.InvariantCulture) }
                .Concat(values.Select(v => v.ToString("0.####", CultureInfo.InvariantCulture))));
        }
    }
}
