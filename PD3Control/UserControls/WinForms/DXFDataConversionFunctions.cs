/*
 * Makes DXFdata's G-code parsing callable as public methods that forward unchanged, and adds a
 * motion-line test. Viewer_GCode uses these to find earlier coordinates and to turn a clicked line
 * into an entity.
 */
using DXFConversion;
using DXFConversion.Entities;

namespace PD3Control.UserControls.WinForms
{
    class DXFDataConversionFunctions : DXFConversion.DXFdata
    {
        public bool GetGCodeDoubleValue(string line, string searchstr, out double value)
        {
            return base.GetGCodeDoubleValue(line, searchstr, out value);
        }
        public bool GetGCodeIntValue(string line, string searchstr, out int[] value)
        {
            return base.GetGCodeIntValue(line, searchstr, out value);
        }
        /// <summary>
        /// True when any G number the parser returns is 1, 2 or 3, e.g. a line with G1. A line with
        /// only G0, or with no G word the parser finds, gives false.
        /// </summary>
        public bool IsMotionLine(string line)
        {
            int[] codeValue;
            if (base.GetGCodeIntValue(line, "G", out codeValue))
                foreach (int code in codeValue)
                {
                    if (code == 1) return true;
                    if (code == 2) return true;
                    if (code == 3) return true;
            }
            return false;
        }
        /// <summary>
        /// relative and the last coordinates are passed by reference, so the base call can update
        /// them for the caller.
        /// </summary>
        public EntityBase GCodeToEntity(string textline, ref bool relative, ref double LastX, ref double LastY, ref double LastZ)
        {
            return base.GCodeToEntity(textline, ref relative, ref LastX, ref LastY, ref LastZ);
        }
    }
}
