/*
 * Parses numbers written with either '.' or ',' as the decimal separator. On first use it probes
 * the current culture once to find which separator it accepts. Every later input has the other
 * separator swapped for that one before double.TryParse runs.
 */
using System;

namespace CommonToolsLibrary
{
    public static class MyConvert
    {
        /// <summary>
        /// A space means the separator is not detected yet. The detected value stays cached for the
        /// process lifetime.
        /// </summary>
        static char decimalchar = ' ';
        static char replacedecimalchar = ' ';

        public static char GetDecimalChar()
        {
            string test = "1.2";
            double value = 0;
            if (Double.TryParse(test, out value))
            {
                // The value check matters because in a comma culture "1.2" can parse as 12, taking
                // '.' as a group separator. That fails this test, and "1,2" is tried next.
                if (Math.Abs(value - 1.2) < 0.001)
                {
                    decimalchar = '.';
                    replacedecimalchar = ',';
                    return decimalchar;
                }
            }
            test = "1,2";
            if (Double.TryParse(test, out value))
            {
                if (Math.Abs(value - 1.2) < 0.001)
                {
                    decimalchar = ',';
                    replacedecimalchar = '.';
                    return decimalchar;
                }
            }
            // When neither probe yields 1.2, both fields stay ' ', so detection is repeated on
            // every call.
            return ' ';
        }

        public static bool StringToDouble(string stringValue, out double doubleValue)
        {
            if (decimalchar == ' ')
            {
                decimalchar = GetDecimalChar();
            }
            if (string.IsNullOrEmpty(stringValue))
            {
                doubleValue = 0;
                return false;
            }

            // In a '.' culture, "3,5" becomes "3.5" and gives 3.5, while "1,234.5" becomes
            // "1.234.5" and fails.
            return double.TryParse(stringValue.Replace(replacedecimalchar, decimalchar), out doubleValue);
        }
        public static double ToDouble(string stringValue)
        {
            double doublevalue = 0;
            if (StringToDouble(stringValue, out doublevalue))
                return doublevalue;
            // Failure returns 0, which looks the same as a parsed "0".
            return 0;
        }
        public static double ToDouble(string stringValue, out double doubleValue)
        {
            if (StringToDouble(stringValue, out doubleValue))
                return doubleValue;
            return 0;
        }
    }
}
