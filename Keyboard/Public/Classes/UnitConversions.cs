/*
 * Converts distances between millimetres and inches and angles between degrees and radians, based
 * on static settings that name the stored unit and the shown unit for each kind of value. Callers
 * pass an enum_ValueType to GetValue, SetValue or GetUnit, which dispatch to the distance or angle
 * helpers and return Default values untouched. The Get and Set helpers apply opposite conversions
 * for the same pair of settings, and their string overloads parse the text, convert it and round
 * it to NumberOfDigits. All state is static, so changing any setting affects every caller at once.
 */
using System;

namespace Keyboard.Public.Classes
{
    public class UnitConversions
    {
        /// <summary>
        /// what units the value is saved
        /// </summary>
        public static enum_DistanceType DefaultDistanceType { get; set; }
        /// <summary>
        /// what units the value is converted to
        /// </summary>
        public static enum_DistanceType ShownDistanceType { get; set; }
        /// <summary>
        /// what units the value is saved
        /// </summary>
        public static enum_AngleType DefaultAngleType { get; set; }
        /// <summary>
        /// what units the value is converted to
        /// </summary>
        public static enum_AngleType ShownAngleType { get; set; }
        /// <summary>
        /// Passed as the digits argument of Math.Round in the string overloads, so it must stay
        /// within 0 to 15 or those calls throw ArgumentOutOfRangeException; the setter does not
        /// check the value.
        /// </summary>
        private static int _numberofdigits = 2;
        /// <summary>
        /// the number of decimal places. Default is 2
        /// </summary>
        public static int NumberOfDigits
        {
            get { return _numberofdigits; }
            set { _numberofdigits = value; }
        }

        /// <summary>
        /// Inches per millimetre, about 1/25.4: mmToInches multiplies by it and InchesTomm divides
        /// by it, so 25.4 mm gives about 1 in and 1 in gives about 25.4 mm.
        /// </summary>
        static double _MillimeterToInches = 0.039370078740157;
        static double _DegreesToRadians = (Math.PI / 180.0); // to convert radians to degrees multiply by 57.2958 (180 / Math.PI), to convert degrees to radians multiply by 0.0174533 (Math.PI / 180)

        #region Conversion type settors and gettors

        /// <summary>
        /// Any type other than Distance or Angle, including Default, falls to the default branch
        /// and returns the input unchanged.
        /// </summary>
        public static double GetValue(enum_ValueType type, double value)
        {
            switch (type)
            {
                case enum_ValueType.Distance :
                    return GetDistance(value);
                case enum_ValueType.Angle :
                    return GetAngle(value);
                default :
                    return value;
            }
        }

        public static string GetValue(enum_ValueType type, string value)
        {
            switch (type)
            {
                case enum_ValueType.Distance:
                    return GetDistance(value);
                case enum_ValueType.Angle:
                    return GetAngle(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Runs the reverse of GetValue for the same settings, so SetValue(t, GetValue(t, v)) gives
        /// back v up to floating-point error.
        /// </summary>
        public static double SetValue(enum_ValueType type, double value)
        {
            switch (type)
            {
                case enum_ValueType.Distance:
                    return SetDistance(value);
                case enum_ValueType.Angle:
                    return SetAngle(value);
                default:
                    return value;
            }
        }

        public static string SetValue(enum_ValueType type, string value)
        {
            switch (type)
            {
                case enum_ValueType.Distance:
                    return SetDistance(value);
                case enum_ValueType.Angle:
                    return SetAngle(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Returns the suffix for the currently shown unit, or an empty string for Default values.
        /// </summary>
        public static string GetUnit(enum_ValueType ValueType)
        {
            if (ValueType == enum_ValueType.Distance)
            {
                return GetUnitForDistance();
            }
            else if (ValueType == enum_ValueType.Angle)
            {
                return GetUnitForAngle();
            }
            else return "";
        }

        public static string GetUnitForDistance()
        {
            if (ShownDistanceType == enum_DistanceType.Millimeter) return "mm"; else if (ShownDistanceType == enum_DistanceType.Inches) return "in"; else return "";
        }

        public static string GetUnitForAngle()
        {
            if (ShownAngleType == enum_AngleType.Degrees) return "°"; else if (ShownAngleType == enum_AngleType.Radians) return "rad"; else return "";
        }

        #endregion

        #region "Distance Conversion"
        /// <summary>
        /// Millimeter is the first member, so both distance settings hold it until they are
        /// assigned, and distances then pass through unconverted.
        /// </summary>
        public enum enum_DistanceType
        {
            Millimeter,
            Inches
        }
        public enum enum_ValueType
        {
            Default,
            Distance,
            Angle
        }

        public static double mmToInches(double value)
        {
            return value * _MillimeterToInches;
        }

        public static double InchesTomm(double value)
        {
            return value / _MillimeterToInches;
        }

        public static double GetDistance(double distance)
        {
            // With millimetres stored and inches shown, this divides by the factor, so 1 becomes
            // about 25.4; the opposite pairing multiplies, and equal settings return the input as
            // is.
            if (DefaultDistanceType == enum_DistanceType.Millimeter && ShownDistanceType == enum_DistanceType.Inches) return InchesTomm(distance);
            if (DefaultDistanceType == enum_DistanceType.Inches && ShownDistanceType == enum_DistanceType.Millimeter) return mmToInches(distance);
            return distance;
        }

        public static string GetDistance(string distance)
        {
            // Parses the text with MyConvert, converts it, then rounds with Math.Round's default
            // round-half-to-even rule; ToString follows the current culture. Example: inches
            // stored, millimetres shown, 2 digits, "25.4" gives about 0.99999999999998, which
            // rounds to 1 and prints as "1".
            return Math.Round(GetDistance(CommonToolsLibrary.MyConvert.ToDouble(distance)), _numberofdigits).ToString();
        }

        public static double SetDistance(double distance)
        {
            // Mirrors GetDistance: with millimetres stored and inches shown this multiplies, so a
            // shown 25.4 is stored as about 1.
            if (DefaultDistanceType == enum_DistanceType.Millimeter && ShownDistanceType == enum_DistanceType.Inches) return mmToInches(distance);
            if (DefaultDistanceType == enum_DistanceType.Inches && ShownDistanceType == enum_DistanceType.Millimeter) return InchesTomm(distance);
            return distance;
        }

        public static string SetDistance(string distance)
        {
            return Math.Round(SetDistance(CommonToolsLibrary.MyConvert.ToDouble(distance)), _numberofdigits).ToString();
        }
        #endregion

        #region "Angle Conversion"
        /// <summary>
        /// Degrees is the first member, so both angle settings hold it until assigned and angles
        /// pass through unconverted.
        /// </summary>
        public enum enum_AngleType
        {
            Degrees,
            Radians
        }

        public static double DegreesToRad(double value)
        {
            return value * _DegreesToRadians;
        }

        public static double RadToDegrees(double value)
        {
            return value / _DegreesToRadians;
        }

        public static double GetAngle(double angle)
        {
            // With degrees stored and radians shown this divides by π/180, so π becomes 180; the
            // reverse pairing multiplies.
            if (DefaultAngleType == enum_AngleType.Degrees && ShownAngleType == enum_AngleType.Radians) return RadToDegrees(angle);
            if (DefaultAngleType == enum_AngleType.Radians && ShownAngleType == enum_AngleType.Degrees) return DegreesToRad(angle);
            return angle;
        }

        public static string GetAngle(string angle)
        {
            return Math.Round(GetAngle(CommonToolsLibrary.MyConvert.ToDouble(angle)), _numberofdigits).ToString();
        }

        public static double SetAngle(double angle)
        {
            // Reverses GetAngle, so with degrees stored and radians shown, 180 becomes π.
            if (DefaultAngleType == enum_AngleType.Degrees && ShownAngleType == enum_AngleType.Radians) return DegreesToRad(angle);
            if (DefaultAngleType == enum_AngleType.Radians && ShownAngleType == enum_AngleType.Degrees) return RadToDegrees(angle);
            return angle;
        }

        public static string SetAngle(string angle)
        {
            // Same parse, convert and round steps as the other string overloads: with degrees
            // stored, radians shown and 2 digits, "180" becomes π and is returned as "3.14".
            return Math.Round(SetAngle(CommonToolsLibrary.MyConvert.ToDouble(angle)), _numberofdigits).ToString();
        }
        #endregion

    }
}
