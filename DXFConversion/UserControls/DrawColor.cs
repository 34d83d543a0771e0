using System;
using System.Drawing;

namespace DXFConversion.UserControls
{
    /// <summary>
    /// A pair of colours: one for the normal state and one for the selected state. Opacity is in
    /// percent (100 = opaque).
    /// </summary>
    [Serializable]
    public class DrawColor
    {
        public DrawColor()
        {
            Opacity = 100;
        }

        public DrawColor(Color normal, Color selected) : this()
        {
            Normal = normal;
            Selected = selected;
        }

        public Color Normal { get; set; }
        public Color Selected { get; set; }
        public double Opacity { get; set; }

        /// <summary>
        /// Make a clone of the same runtime type
        /// </summary>
        public DrawColor Clone()
        {
            return (DrawColor)MemberwiseClone();
        }
    }
}
