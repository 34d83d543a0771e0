/*
 * Wraps a Color so that XmlSerializer writes it as element text. Default converts the color to a
 * known name or a hex string and parses that text back. Implicit conversions let XmlColor and
 * Color stand in for each other.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;


namespace CommonToolsLibrary
{
    public class XmlColor
    {
        private Color color_;
        public XmlColor() { }
        public XmlColor(Color c) { color_ = c; }

        public static implicit operator Color(XmlColor x) { return x.color_; }
        public static implicit operator XmlColor(Color c) { return new XmlColor(c); }

        /// <summary>
        /// return a string that contains the hexstring for the color
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string FromColor(Color color)
        {
            if (color.IsNamedColor) return color.Name;
            int argb = color.ToArgb();
            // An opaque color drops its alpha byte, so FromArgb(255, 255, 0, 0) gives "#FF0000",
            // while FromArgb(128, 255, 0, 0) gives "#80FF0000".
            if ((uint)argb >> 24 == 0xFF) return string.Format("#{0:X6}", (argb & 0xFFFFFF));
            else return string.Format("#{0:X8}", argb);
        }

        public static Color ToColor(string value)
        {
            Color c;
            try
            {
                // Hex of seven characters or fewer gets alpha FF added, so "#FF0000" reads back as
                // opaque; longer strings carry their own alpha. Any failure, including an empty or
                // null value, yields Black.
                if (value[0] == '#')
                    c = Color.FromArgb((value.Length <= 7 ? unchecked((int)0xFF000000) : 0) + int.Parse(value.Substring(1), NumberStyles.HexNumber));
                else
                    c = Color.FromName(value);
            }
            catch (Exception) { c = Color.Black; }
            return c;
        }

        [XmlText]
        public string Default
        {
            get { return FromColor(this.color_); }
            set { color_ = ToColor(value); }
        }
    }
}
