using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace CommonToolsLibrary
{
    public static partial class MyMath
    {
        #region basetools
        /// <summary>
        /// Sets bit bitNo by OR-ing in 2^bitNo; other bits are left untouched. For bitNo 3 the mask
        /// is 8.
        /// </summary>
        public static void SetBit(ref uint value, int bitNo)
        {
            value = value | (uint)Math.Pow(2, bitNo);
        }
        /// <summary>
        /// Clears bit bitNo by AND-ing with the inverted mask; for bitNo 3 the mask is ~8, so every
        /// other bit survives.
        /// </summary>
        public static void ResetBit(ref uint value, int bitNo)
        {
            value = value & (~(uint)Math.Pow(2, bitNo));
        }
        /// <summary>
        /// True when bit bitNo is set; the mask comes from Math.Pow, so bitNo must stay in 0..31 to
        /// fit in uint.
        /// </summary>
        public static bool GetBit(this uint value, int bitNo)
        {
            return (value & (uint)Math.Pow(2, bitNo)) > 0;
        }

        /// <summary>
        /// De verhouding van de omtrek van een cirkel ten aanzien van zijn middellijn.
        /// </summary>
        public static double pi { get { return Math.PI; } }

        /// <summary>
        /// Shared tolerance used by Equals and the angle comparisons; changing it through accuracy
        /// affects every caller in the process.
        /// </summary>
        private static double _accuracy = 0.001;

        public static double accuracy
        {
            get
            {
                return _accuracy;
            }
            set
            {
                _accuracy = value;
            }
        }

        /// <summary>
        /// Test of de absolute waarde van v1 - v2 gelijk is aan of kleiner is dan de accuraatheid van deze waarde
        /// </summary>
        public static bool Equals(double v1, double v2)
        {
            // Strict less-than, so a difference exactly equal to the tolerance counts as unequal.
            return Math.Abs(v1 - v2) < _accuracy;
        }

        public static void Swap<T>(ref T v1, ref T v2)
        {
            T t = v1;
            v1 = v2; v2 = t;
        }

        public static void Swap<T>(this List<T> list, int index1, int index2)
        {
            T temp = list[index1];
            list[index1] = list[index2];
            list[index2] = temp;
        }

        public static double Distance2ptn(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        /// <summary>
        /// Bepaal de hoek tussen de verbindingslijn van 2 punten en de X-as
        /// </summary>
        /// <param name="x1">X-waarde punt 1</param>
        /// <param name="y1">Y-waarde punt 1</param>
        /// <param name="x2">X-waarde punt 2</param>
        /// <param name="y2">Y-waarde punt 2</param>
        /// <returns>Hoek in radialen</returns>
        public static double GetAngle(double x1, double y1, double x2, double y2)
        {
            double angle;
            // A vertical line would divide by zero in Atan, so it is handled here: straight up
            // gives pi/2, down or the same point gives -pi/2 before the quadrant fix.
            if (Equals(x2, x1))
            {
                if (y1 < y2)
                    angle = pi / 2;
                else
                    angle = -pi / 2;
            }
            else
            {
                angle = Math.Atan((y2 - y1) / (x2 - x1));
            }

            // Atan only covers -pi/2..pi/2, so these steps move the result into the right quadrant
            // and then into 0..2pi. For (0,0)->(-1,-1), Atan gives pi/4 and adding pi gives 5pi/4.
            if (angle > 0)
            {
                if (x2 <= x1 && y2 <= y1)
                    angle += pi;
            }
            else
            {
                if (x2 <= x1 && y2 >= y1)
                    angle += pi;
                if (angle < 0)
                    angle = angle + 2 * pi;
                // A value within 1e-7 of 2pi is folded back to 0, so the result stays in [0, 2pi).
                if (angle >= 2 * pi - 0.0000001)
                    angle = angle - 2 * pi;
            }
            return angle;
        }

        /// <summary>
        /// Kijkt of 2 hoeken hetzelfde zijn (in degrees)
        /// </summary>
        /// <param name="angle1">Hoek 1</param>
        /// <param name="angle2">Hoek 2</param>
        public static bool EqualAngleDegr(double angle1, double angle2)
        {
            // Values near zero are snapped to 0 first so that tiny negatives do not wrap to almost
            // 360 and then fail to match 360.
            if (Equals(angle1, 0))
                angle1 = 0;
            if (Equals(angle2, 0))
                angle2 = 0;

            // Both angles are normalised into (0, 360], so 0 becomes 360 and -90 becomes 270
            // before they are compared.
            while (angle1 <= 0)
                angle1 = angle1 + 360;

            while (angle1 > 360)
                angle1 = angle1 - 360;

            while (angle2 <= 0)
                angle2 = angle2 + 360;

            while (angle2 > 360)
                angle2 = angle2 - 360;

            if (Math.Abs(angle1 - angle2) > _accuracy)
                return false;

            return true;
        }

        /// <summary>
        /// Kijkt of 2 hoeken hetzelfde zijn (in radialen)
        /// </summary>
        /// <param name="angle1">Hoek 1</param>
        /// <param name="angle2">Hoek 2</param>
        public static bool EqualAngleRad(double angle1, double angle2)
        {
            if (Equals(angle1, 0))
                angle1 = 0;
            if (Equals(angle2, 0))
                angle2 = 0;

            // Same normalisation as the degree version, but into (0, 2pi].
            while (angle1 <= 0)
                angle1 = angle1 + 2 * pi;

            while (angle1 > 2 * pi)
                angle1 = angle1 - 2 * pi;

            while (angle2 <= 0)
                angle2 = angle2 + 2 * pi;

            while (angle2 > 2 * pi)
                angle2 = angle2 - 2 * pi;

            if (Math.Abs(angle1 - angle2) > _accuracy)
                return false;

            return true;
        }

        /// <summary>
        /// Bepaalt het verschil tussen de oriëntatie van 2 componenten in radialen.
        /// De uitkomst kan negatief zijn i.v.m. de conventionele richting
        /// A1 = 270°
        /// A2 = 90°
        /// Bij de uitkomst wordt A2 - A1 berekent wat -180° oplevert 
        /// </summary>
        /// <param name="angle1">Hoek 1 in radialen</param>
        /// <param name="angle2">Hoek 2 in radialen</param>
        /// <returns>Het verschil in radialen</returns>
        public static double GetAngleDiffRad(double angle1, double angle2)
        {
            // The result is always in [0, 2pi) when both inputs are already in 0..2pi. For
            // example, 3pi/2 to pi/2 gives pi/2 + 2pi - 3pi/2 = pi.
            if (angle2 < angle1)
                return angle2 + 2 * pi - angle1;
            return angle2 - angle1;
        }


        /// <summary>
        /// Bepaalt het verschil tussen de oriëntatie van 2 componenten in graden.
        /// De uitkomst is altijd positief 
        /// A1 = 270°
        /// A2 = 90°
        /// Bij de uitkomst wordt 90-270+360 berekent wat 180° oplevert 
        /// </summary>
        /// <param name="angle1">Hoek 1 in graden</param>
        /// <param name="angle2">Hoek 2 in graden</param>
        /// <returns>Het verschil in graden</returns>
        public static double GetAngleDiffDegr(double angle1, double angle2)
        {
            double diff = 0;
            // Near-equal angles return 0 instead of almost 360.
            if (Equals(angle1, angle2))
                return 0;
            if (angle2 < angle1)
                diff = angle2 + 360 - angle1;
            else
                diff = angle2 - angle1;
            return Math.Abs(diff);
        }

        /// <summary>
        /// Kijkt of een hoek (in graden) tussen 2 hoeken in zit inclusief grenzen 
        /// </summary>
        /// <param name="angle">De hoek die moet worden vastgesteld</param>
        /// <param name="startAngle">De beginhoek</param>
        /// <param name="endAngle">De eindhoek</param>
        public static bool AngleWithing2AnglesDegr(double angle, double startAngle, double endAngle)
        {
            // All three angles are normalised into (0, 360] before the range test.
            while (angle <= 0)
                angle = angle + 360;
            while (angle > 360)
                angle = angle - 360;
            while (startAngle <= 0)
                startAngle = startAngle + 360;
            while (startAngle > 360)
                startAngle = startAngle - 360;
            while (endAngle <= 0)
                endAngle = endAngle + 360;
            while (endAngle > 360)
                endAngle = endAngle - 360;

            // A range with endAngle < startAngle wraps through 360. For start 300 and end 30, an
            // angle of 350 passes in the first branch and 10 passes in the else branch.
            if (angle - startAngle > -_accuracy)
            {
                if (endAngle - startAngle > -_accuracy)
                {
                    if (endAngle - angle > -_accuracy)
                        return true;
                }
                else
                {
                    if (360 - angle > -_accuracy)
                        return true;
                }
            }
            else
            {
                // In the wrapped case, angles up to endAngle are accepted here, with the same
                // tolerance as the other boundaries.
                if (endAngle < startAngle && endAngle - angle > -_accuracy)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Doe RadToDeg-conversie.
        /// </summary>
        /// <param name="angle_in_radians">De hoek in radialen</param>
        /// <returns>De omgezette hoek in graden</returns>
        public static double RadToDeg(double angle_in_radians)
        {
            return (angle_in_radians / (pi)) * 180;
        }

        /// <summary>
        /// Doe DegToRad-conversie.
        /// </summary>
        /// <param name="angle_in_degrees">De hoek in graden</param>
        /// <returns>De omgezette hoek in radialen</returns>
        public static double DegToRad(double angle_in_degrees)
        {
            return (angle_in_degrees / 180) * pi;
        }

        #endregion basetools

        #region calctools

        /// <summary>
        /// Draai een punt x0,y0 met een hoek angleInRad om het punt 0,0
        /// </summary>
        public static void RotatePoint(ref double x0, ref double y0, double angleInRad)
        {
            RotatePoint(ref x0, ref y0, angleInRad, 0.0, 0.0);
        }


        /// <summary>
        /// Draai een punt x0,y0 met een hoek angleInRad om een draaipunt rotX,rotY
        /// </summary>
        public static void RotatePoint(ref double x0, ref double y0, double angleInRad, double rotX, double rotY)
        {
            // Works relative to the pivot: translate to the origin, apply the standard
            // counter-clockwise rotation, then translate back.
            double tmpX = x0 - rotX;
            double tmpY = y0 - rotY;

            x0 = tmpX * Math.Cos(angleInRad) - tmpY * Math.Sin(angleInRad) + rotX;
            y0 = tmpY * Math.Cos(angleInRad) + tmpX * Math.Sin(angleInRad) + rotY;
        }

        /// <summary>
        /// Returns 2^bitno. Bits 0 to 15 come from a lookup and higher bits from Math.Pow, which
        /// only fits in uint for bitno up to 31.
        /// </summary>
        public static uint Bit(int bitno)
        {
            switch (bitno)
            {
                case 0: return 1;
                case 1: return 2;
                case 2: return 4;
                case 3: return 8;
                case 4: return 16;
                case 5: return 32;
                case 6: return 64;
                case 7: return 128;
                case 8: return 256;
                case 9: return 512;
                case 10: return 1024;
                case 11: return 2048;
                case 12: return 4096;
                case 13: return 8192;
                case 14: return 16384;
                case 15: return 32768;
                default:
                    return (uint)Math.Pow(2, bitno);
            }
        }

        /// <summary>
        /// Returns how many decimals are needed to show the first significant digit of a value of
        /// at most 1. For 0.05 it returns 2, for any value above 1 it returns 0, and below 1e-9 it
        /// returns 10.
        /// </summary>
        public static int GetAccuracy(double value)
        {
            value = Math.Abs(value);
            if (value > 1)
                return 0;
            double accuracy = 1;
            for (int i = 1; i < 10; i++)
            {
                accuracy /= 10;
                if (value >= accuracy)
                    return i;
            }
            return 10;
        }

        public static double Trunc(double value, double accuracy)
        {
            // A step size of almost zero would divide by zero, so the value is returned unchanged.
            if (Math.Abs(accuracy) < 0.000001)
                return value;

            // Math.Truncate drops the fraction (Convert.ToInt32 alone would round), and
            // Convert.ToInt32 throws OverflowException when value/accuracy falls outside the int range.
            // The quotient is rounded to 9 decimals first, so 0.7 / 0.1 = 6.9999999999999991 counts as 7.
            int c = Convert.ToInt32(Math.Truncate(Math.Round(value / accuracy, 9)));
            return (c * accuracy);
        }

        public static double Round(double value, double accuracy)
        {
            if (Math.Abs(accuracy) < 0.000001)
                return value;

            // Halves round up: with value 1.5 and accuracy 1, Floor(2.0) gives 2; value 1.0 stays 1.
            int c = Convert.ToInt32(Math.Floor(value / accuracy + 0.5));
            return (c * accuracy);
        }

        public static double Floor(double value, double accuracy)
        {
            if (Math.Abs(accuracy) < 0.000001)
                return value;

            // For value 1.4 and accuracy 1 this gives 1, for value 1.0 it gives 1.
            // As in Trunc, 0.3 / 0.1 = 2.9999999999999996 counts as 3.
            int c = Convert.ToInt32(Math.Floor(Math.Round(value / accuracy, 9)));
            return (c * accuracy);
        }

        public static double Min(params double[] values)
        {
            // An empty argument list returns 0 instead of throwing.
            if (values.Length == 0)
                return 0;
            if (values.Length == 1)
                return values[0];

            double min = System.Double.PositiveInfinity;
            for (int index = 0; index < values.Length; index++)
                if (min > values[index])
                    min = values[index];

            return min;
        }
        public static double Max(params double[] values)
        {
            // An empty argument list returns 0 instead of throwing.
            if (values.Length == 0)
                return 0;
            if (values.Length == 1)
                return values[0];

            double max = System.Double.NegativeInfinity;
            for (int index = 0; index < values.Length; index++)
                if (max < values[index])
                    max = values[index];

            return max;
        }

        #endregion calctools
    }
}
