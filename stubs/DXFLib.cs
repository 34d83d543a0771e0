// Stands in for the outside library DXFLib (a DXF file reader): a small reader of ASCII DXF files
// (group-code/value line pairs, numbers in invariant culture) that gives the entity types and
// members DXFConversion reads - LINE, ARC, CIRCLE, POLYLINE/VERTEX, LWPOLYLINE, SPLINE, ELLIPSE,
// INSERT and the BLOCKS section. Other entities and sections are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace DXFLib
{
    public class DXFDocument
    {
        public List<DXFEntity> Entities = new List<DXFEntity>();
        public List<DXFBlock> Blocks = new List<DXFBlock>();

        public void Load(string filename)
        {
            Entities.Clear();
            Blocks.Clear();
            string[] lines = File.ReadAllLines(filename);
            string section = null;
            bool sectionName = false;
            DXFEntity current = null;
            DXFBlock block = null;
            DXFPolyLine polyLine = null;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                int code = int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture);
                string value = lines[i + 1].Trim();
                if (code != 0)
                {
                    if (sectionName && code == 2)
                        section = value;
                    else
                        current?.Read(code, value);
                    sectionName = false;
                    continue;
                }
                current = null;
                switch (value)
                {
                    case "SECTION": sectionName = true; break;
                    case "ENDSEC": section = null; block = null; polyLine = null; break;
                    case "BLOCK":
                        if (section == "BLOCKS") { block = new DXFBlock(); Blocks.Add(block); current = block; }
                        break;
                    case "ENDBLK": block = null; break;
                    case "SEQEND": polyLine = null; break;
                    case "VERTEX":
                        if (polyLine != null) { current = new DXFVertex(); polyLine.Children.Add(current); }
                        break;
                    default:
                        if (section != "ENTITIES" && block == null)
                            break;
                        current = Create(value);
                        polyLine = current as DXFPolyLine;
                        if (current != null)
                            (block != null ? block.Children : Entities).Add(current);
                        break;
                }
            }
        }

        private static DXFEntity Create(string type)
        {
            switch (type)
            {
                case "LINE": return new DXFLine();
                case "ARC": return new DXFArc();
                case "CIRCLE": return new DXFCircle();
                case "POLYLINE": return new DXFPolyLine();
                case "LWPOLYLINE": return new DXFLWPolyLine();
                case "SPLINE": return new DXFSpline();
                case "ELLIPSE": return new DXFEllipse();
                case "INSERT": return new DXFInsert();
                default: return null;
            }
        }
    }

    public class DXFPoint
    {
        public double? X;
        public double? Y;
        public double? Z;

        /// <summary>
        /// Takes the value of group code 10..39 (or 210..239): the tens give the axis.
        /// </summary>
        internal void Set(int code, double value)
        {
            switch ((code / 10) % 10)
            {
                case 1: X = value; break;
                case 2: Y = value; break;
                case 3: Z = value; break;
            }
        }
    }

    public class DXFEntity
    {
        public string LayerName;
        public int ColorNumber = 256; // BYLAYER when group code 62 is missing
        public List<DXFEntity> Children = new List<DXFEntity>();

        internal virtual void Read(int code, string value)
        {
            if (code == 8) LayerName = value;
            if (code == 62) ColorNumber = int.Parse(value, CultureInfo.InvariantCulture);
        }

        internal static double D(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }

    public class DXFLine : DXFEntity
    {
        public DXFPoint Start = new DXFPoint();
        public DXFPoint End = new DXFPoint();

        internal override void Read(int code, string value)
        {
            if (code >= 10 && code <= 30 && code % 10 == 0) Start.Set(code, D(value));
            else if (code >= 11 && code <= 31 && code % 10 == 1) End.Set(code, D(value));
            else base.Read(code, value);
        }
    }

    public class DXFCircle : DXFEntity
    {
        public DXFPoint Center = new DXFPoint();
        public double Radius;

        internal override void Read(int code, string value)
        {
            if (code >= 10 && code <= 30 && code % 10 == 0) Center.Set(code, D(value));
            else if (code == 40) Radius = D(value);
            else base.Read(code, value);
        }
    }

    // Not derived from DXFCircle: the reader tests "is DXFCircle" after "is DXFArc".
    public class DXFArc : DXFEntity
    {
        public DXFPoint Center = new DXFPoint();
        public double Radius;
        public double StartAngle;
        public double EndAngle;
        public DXFPoint ExtrusionDirection = new DXFPoint() { X = 0, Y = 0, Z = 1 };

        internal override void Read(int code, string value)
        {
            if (code >= 10 && code <= 30 && code % 10 == 0) Center.Set(code, D(value));
            else if (code == 40) Radius = D(value);
            else if (code == 50) StartAngle = D(value);
            else if (code == 51) EndAngle = D(value);
            else if (code >= 210 && code <= 230 && code % 10 == 0) ExtrusionDirection.Set(code, D(value));
            else base.Read(code, value);
        }
    }

    public class DXFPolyLine : DXFEntity
    {
        public enum FlagsEnum { Closed = 1 }
        public FlagsEnum Flags;

        internal override void Read(int code, string value)
        {
            if (code == 70) Flags = (FlagsEnum)int.Parse(value, CultureInfo.InvariantCulture);
            else base.Read(code, value);
        }
    }

    public class DXFVertex : DXFEntity
    {
        public DXFPoint Location = new DXFPoint();
        public double Buldge;

        internal override void Read(int code, string value)
        {
            if (code >= 10 && code <= 30 && code % 10 == 0) Location.Set(code, D(value));
            else if (code == 42) Buldge = D(value);
            else base.Read(code, value);
        }
    }

    public class DXFLWPolyLine : DXFEntity
    {
        public enum FlagsEnum { Closed = 1 }
        public FlagsEnum Flags;
        public List<Element> Elements = new List<Element>();

        public class Element
        {
            public DXFPoint Vertex = new DXFPoint();
            public double Bulge;
        }

        internal override void Read(int code, string value)
        {
            // Each vertex starts with its X (10); Y (20) and bulge (42) follow it.
            if (code == 10) Elements.Add(new Element());
            if (code == 10 || code == 20) Elements[Elements.Count - 1].Vertex.Set(code, D(value));
            else if (code == 42 && Elements.Count > 0) Elements[Elements.Count - 1].Bulge = D(value);
            else if (code == 70) Flags = (FlagsEnum)int.Parse(value, CultureInfo.InvariantCulture);
            else base.Read(code, value);
        }
    }

    public class DXFSpline : DXFEntity
    {
        public int Flags;
        public List<DXFPoint> ControlPoints = new List<DXFPoint>();
        public int ControlPointCount => ControlPoints.Count;

        internal override void Read(int code, string value)
        {
            // Each control point starts with its X (10); fit points (11..31) are not read.
            if (code == 10) ControlPoints.Add(new DXFPoint());
            if (code >= 10 && code <= 30 && code % 10 == 0) ControlPoints[ControlPoints.Count - 1].Set(code, D(value));
            else if (code == 70) Flags = int.Parse(value, CultureInfo.InvariantCulture);
            else base.Read(code, value);
        }
    }

    public class DXFEllipse : DXFEntity
    {
        public DXFPoint Center = new DXFPoint();
        public DXFPoint MainAxis = new DXFPoint();
        public double AxisRatio;
        public double StartParam;
        public double EndParam;

        internal override void Read(int code, string value)
        {
            if (code >= 10 && code <= 30 && code % 10 == 0) Center.Set(code, D(value));
            else if (code >= 11 && code <= 31 && code % 10 == 1) MainAxis.Set(code, D(value));
            else if (code == 40) AxisRatio = D(value);
            else if (code == 41) StartParam = D(value);
            else if (code == 42) EndParam = D(value);
            else base.Read(code, value);
        }
    }

    public class DXFInsert : DXFEntity
    {
        public string BlockName;
        public DXFPoint InsertionPoint = new DXFPoint();

        internal override void Read(int code, string value)
        {
            if (code == 2) BlockName = value;
            else if (code >= 10 && code <= 30 && code % 10 == 0) InsertionPoint.Set(code, D(value));
            else base.Read(code, value);
        }
    }

    public class DXFBlock : DXFEntity
    {
        public string BlockName;

        internal override void Read(int code, string value)
        {
            if (code == 2) BlockName = value;
            else base.Read(code, value);
        }
    }
}
