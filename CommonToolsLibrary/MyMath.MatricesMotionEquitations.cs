using System;
using System.Linq;
using System.Collections.Generic;

namespace CommonToolsLibrary
{
    public static partial class MyMath
    {
        #region Matrices
        /// <summary>
        /// http://freevbcode.com/ShowCode.asp?ID=5836
        /// </summary>
        public static class Matrices
        {
            /// <summary>
            /// Solves a system of linear equations
            /// </summary>
            /// <param name="Matrix">a Matrix with an extra column for the Right-Hand sides</param>
            /// <returns>the solution of the matrix or null if there is no unique solution</returns>
            public static double[,] Solve(double[,] Matrix)
            {
                int i;
                int j;
                int k;
                double ScalingFactor;
                bool finished;

                // N is the upper bound of the first dimension, which is the right-hand-side
                // column. The coefficient block is N by N, indexed [column, row], and the second
                // dimension must be N-1.
                int N = Matrix.GetUpperBound(0);

                // ensure that it's a valid square matrix system
                if (!(N == Matrix.GetUpperBound(1) + 1))
                    return null;

                // code below is a straight VisualBasic to C# port of the code linked to in the reference above

                i = 0;
                j = 0;
                finished = false;
                // The whole elimination pass is repeated until every off-diagonal coefficient is
                // within 1e-5 of zero.
                while (!finished)
                {
                    i = 0;
                    while (i < N)
                    {
                        // look down matrix to find the next leftmost non-zero element
                        // if the leftmost element of a row has a value of zero, you know the matrix will not have a unique solution
                        j = i;
                        // A zero pivot is replaced by swapping row i with a later row j whose
                        // entry in column i is non-zero; Matrix[k, j] holds column k of row j.
                        while (Matrix[i, i] == 0 && j < N - 1)
                        {
                            j++;
                            if (Math.Abs(Matrix[i, j]) > 0.00001)
                            { // switch the two rows to get a non-zero leftmost element
                                for (k = 0; k <= N; k++)
                                    Swap(ref Matrix[k, i], ref Matrix[k, j]);
                            }
                        }
                        j = 0;
                        while (j < N)
                        {
                            // factors the numbers in the column to get a 1 in the i-th row of the i-th column
                            // (we need the largest absolute value in order to avoid dividing by -0.001, for example)
                            ScalingFactor = Matrix[i, j];
                            // The i == j condition makes the pivot row always get scaled. The
                            // other rows are only scaled when their entry in column i is non-zero.
                            if (Math.Abs(ScalingFactor) > 0.00001 || Math.Abs(ScalingFactor) > Math.Abs(Matrix[i, i]) || i == j)
                            {
                                for (k = 0; k <= N; k++)
                                {
                                    Matrix[k, j] /= ScalingFactor;
                                }
                            }

                            j++;
                        }
                        // add the rows to get zeros in all rows of the i-th column except the i-th row
                        j = 0;
                        while (j < N)
                        {
                            if (!(i == j))
                            {
                                
                                // Rows whose entry in column i is already zero are skipped. The
                                // others have the scaled pivot row subtracted from them.
                                if (Math.Abs(Matrix[i, j]) > 0.00001)
                                    for (k = 0; k <= N; k++)
                                        Matrix[k, j] = Matrix[k, j] - Matrix[k, i];
                            }
                            j++;
                        }

                        i++;
                    }
                    finished = true;
                    i = 0;
                    while (i < N)
                    {
                        j = 0;
                        while (j < N)
                        {
                            if (!(i == j))
                            {
                                if (Math.Abs(Matrix[j, i]) > 0.00001)
                                    finished = false;
                            }
                            j++;
                        }
                        i++;
                    }
                }
                i = 0;
                // double check that the result is valid (i.e. that it has a unique solution)
                // by looking for a zero in any position on the middle diagonal.  Such
                // a zero would indicate that the matrix included a row with a leftmost
                // value of zero -- meaning that the matrix did not in fact have
                // a unique solution
                while (i < N)
                {
                    // Normalises each row so the diagonal becomes 1 and Matrix[N, i] holds the
                    // solution for unknown i. A near-zero diagonal returns null. The input array
                    // is changed in place and returned.
                    if (Math.Abs(Matrix[i, i]) > 0.00001)
                    {
                        Matrix[N, i] = Matrix[N, i] / Matrix[i, i];
                        Matrix[i, i] = 1;
                    }
                    else
                        return null;

                    i++;
                }
                return Matrix;
            }

            /// <summary>
            /// Formats the matrix row by row, transposed to match the [column, row] layout.
            /// </summary>
            private static string ShowMatric(double[,] matrix)
            {
                string res = "";
                for (int y = 0; y <= matrix.GetUpperBound(1); y++)
                {
                    for (int x = 0; x <= matrix.GetUpperBound(0); x++)
                        res += string.Format("{0}  ", matrix[x, y]);
                    res += "\n";
                }
                return res;
            }

        }//Matrices
        #endregion // Matrices
        #region Motion
        public static class Motion
        {
            /// <summary>
            /// Bereken de maxmimum snelheid gegeven      : de tijd tot het halen van de afsttand
            ///                                         : de afstand dat op tijd moet worden gehaald. 
            ///                                         : de versnelling Aantrekken = opbouwen snelheid, afremmen = vertragen snelheid. 
            /// Bepaal hoe lang staat ontwikkeld kan worden, hoe lang geremd moet worden etc.
            /// </summary>
            /// <returns>true als de gewenste tijd gehaald kan worden</returns>
            public static bool CalcVelocity(double time, double distance, double acceleration, out double velocity)
            {
                velocity = 0;

                double[] values = null;
                if (!Equitations.QuadraticEquitation(1, acceleration * time * -1, acceleration * distance, out values))
                {// geen oplossing
                    return false;
                }

                List<double> v1v2;
                v1v2 = values.ToList();

                //verwijder oplossingen die afstand opleveren dat langer is dan 55% van de totale afstand
                //verwijder oplossingen die tijd opleveren dat langer is dan de gewenste totale tijd
                for (int index = v1v2.Count - 1; index >= 0; index--)
                {
                    // Roots are dropped when negative, when a single ramp would cover more than
                    // 55% of the distance, or when a single ramp would take longer than the given
                    // time.
                    if (v1v2[index] < 0)
                        v1v2.RemoveAt(index);
                    else if ((v1v2[index] * v1v2[index] / (2 * acceleration)) > distance * 0.55)
                        v1v2.RemoveAt(index);
                    else if (v1v2[index] / acceleration > time)
                        v1v2.RemoveAt(index);
                }
                if (v1v2.Count == 0)
                {// niet binnen de gestelde opdracht op te lossen
                    return false;
                }
                if (v1v2.Count > 1)
                {
                    // Two roots that differ leave the choice ambiguous, so the call reports
                    // failure.
                    if (Math.Abs(v1v2[0] - v1v2[1]) > 0.000001) // indien niet identiek => 
                        return false;
                }
                velocity = v1v2[0];


                //Bereken de optimale afstand en tijden die gehaald worden in de opgegeven tijden binnen de gestelde snelelheden
                double Distance1 = velocity * velocity / (2 * acceleration);
                double Time1 = velocity / acceleration;

                double rest_distance = distance - 2 * Distance1;
                double rest_time = time - 2 * Time1;
                return true;
            }

            public static bool CalcAcceleration(double time, double distance, double velocity, out double acceleration)
            {
                // Follows from d = v·t - v²/a. It divides by zero when v·t equals the distance,
                // and the result is always reported as success.
                acceleration = velocity * velocity / (velocity * time - distance);
                return true;
            }

            public static bool CalcDistance(double time, double velocity, double acceleration, out double distance)
            {
                distance = 0;

                // A zero time or velocity gives distance 0 and counts as success. Negative inputs
                // and a near-zero acceleration fail.
                if (Math.Abs(time) < 0.000001)
                    return true;            // wel ok
                if (Math.Abs(velocity) < 0.000001)
                    return true;            // wel ok
                if (time < 0)
                    return false;       // niet ok
                if (velocity < 0)
                    return false;       // niet ok
                if (acceleration < 0.000001)
                    return false;       // niet ok

                double cellparameter;

                cellparameter = velocity * velocity / (2 * acceleration);
                double s1 = velocity / acceleration;


                //bereken de overige tijd
                double otherTime = time - 2 * s1;
                double s2 = 0;

                if (otherTime > 0)
                {
                    s2 = otherTime * velocity;
                    distance = 2 * cellparameter + s2;
                }
                else
                {
                    otherTime = 0;
                    s2 = 0;
                    // When there is no time left to cruise, the profile is triangular: each half
                    // of time t/2 covers a·(t/2)²/2, so the total is a·(t/2)².
                    distance = acceleration * ((time / 2) * (time / 2));
                    cellparameter = distance / 2;
                    s1 = time / 2;
                }

                return true;
            }

            public static bool CalcTime(double distance, double velocity, double acceleration, out double time)
            {
                time = 0;

                // A zero distance or velocity gives time 0 and counts as success. A negative value
                // or a near-zero acceleration fails.
                if (distance < -0.000001)
                    return false;           // niet ok
                if (distance < 0.000001)
                    return true;            // wel ok
                if (velocity < -0.000001)
                    return false;           // niet ok
                if (velocity < 0.000001)
                    return true;            // wel ok
                if (acceleration < 0.000001)
                    return false;           // niet ok

                double cellparameter;

                cellparameter = velocity * velocity / (2 * acceleration);
                double s1 = velocity / acceleration;

                //we hebben een deel afstand zonder tijd en we hebben een deel tijd (in dit geval overtollige tijd)

                double otherDistance = distance - 2 * cellparameter;
                double s2 = 0;

                // The remaining distance is covered at constant speed. For d=8, v=2, a=1 the ramps
                // cover 4 m in 4 s, and the remaining 4 m take 2 s, for 6 s in total.
                if (otherDistance > 0 && cellparameter > 0)
                {
                    s2 = otherDistance / velocity;
                    time = 2 * s1 + s2;
                }
                else
                {
                    s2 = 0;
                    otherDistance = 0;
                    // When the distance is too short to reach v, the profile is triangular: each
                    // half covers d/2 = a·s1²/2, so s1 = √(d/a).
                    s1 = Math.Sqrt(distance / acceleration);
                    cellparameter = distance / 2;
                    time = 2 * s1;
                }
                return true;
            }

            /// <summary>
            /// bepaalt de maximale snelheid waarbij nog geremd kan worden 
            /// </summary>
            /// <param name="time">De verplichte tijd</param>
            /// <param name="distance">De verplichte afstad</param>
            /// <param name="startvelocity">De beginsnelheid</param>
            /// <param name="acceleration">De gelijkmatige acceleratie</param>
            /// <param name="velocity">de maximale snelheid die nog toegelaten is</param>
            public static bool CalcVelocity2(double time, double distance, double startvelocity, double acceleration, out double velocity)
            {
                distance = Math.Abs(distance);

                velocity = 0;
                // timeToPlan is actually a distance: how far the start velocity carries in the
                // given time. It decides whether the speed must rise or fall.
                double timeToPlan = startvelocity * time;

                double maxvelocity = 999999999.99;
                double minvelocity = 0.0;
                bool plus = false;
                double limitvelocity;
                double dt;
                if (timeToPlan < distance)
                {// binnen deze tijd is te veel ruimte vrij en moet er geremd worden
                    plus = true;
                    limitvelocity = Math.Sqrt(startvelocity * startvelocity + 2 * acceleration * distance);//snelheid remmen
                    dt = (limitvelocity - startvelocity) / acceleration;//tijd remmen
                    maxvelocity = limitvelocity;
                }
                else
                { // binnen deze tijd moet er nog versneld worden naar een eindsnelheid
                    // If start velocity² is less than 2·a·d, the square root gives NaN, the dt
                    // check fails and the search continues with NaN as the limit.
                    limitvelocity = Math.Sqrt(startvelocity * startvelocity - 2 * acceleration * distance);
                    dt = (startvelocity - limitvelocity) / acceleration;
                    minvelocity = limitvelocity;
                }

                if (plus && dt > time + 0.000001)
                {
                    return false;
                }
                else
                {
                    // Tries the speed-up quadratic first and then the slow-down one. The first
                    // case that leaves exactly one valid root wins.
                    for (int i = 1; i <= 2; i++)
                    {
                        bool bOk = false;
                        double[] values = null;
                        switch (i)
                        {
                            case 1:
                                bOk = Equitations.QuadraticEquitation
                                    (1, -(2 * startvelocity + 2 * acceleration * time), startvelocity * startvelocity + 2 * acceleration * distance,
                                    out values);
                                break;
                            case 2:
                                bOk = Equitations.QuadraticEquitation
                                    (1, -(2 * startvelocity - 2 * acceleration * time), startvelocity * startvelocity - 2 * acceleration * distance,
                                    out values);
                                break;
                        }
                        if (bOk)
                        {
                            List<double> v1v2 = new List<double>(values);

                            //verwijder alle velocity die niet mogen of niet kunnen
                            for (int afind = v1v2.Count - 1; afind >= 0; afind--)
                            {
                                if (v1v2[afind] < 0)
                                {
                                    v1v2.RemoveAt(afind);
                                    continue;
                                }
                                double v1, v2;
                                if (plus)
                                {
                                    v1 = startvelocity;
                                    v2 = v1v2[afind];
                                }
                                else
                                {
                                    v1 = v1v2[afind];
                                    v2 = startvelocity;
                                    if (i == 1)
                                    {
                                        v1v2.RemoveAt(afind);
                                        continue;
                                    }
                                }

                                // Only profiles that go from v1 up to v2 are kept; for the
                                // slow-down case the candidate sits in v1.
                                if (v1 > v2) // bij opbouw van hogere snelheid naar laagst
                                {
                                    v1v2.RemoveAt(afind);
                                    continue;
                                }

                                // bij opbouw van langzaam naar maxCellSpeed
                                if ((v2 > maxvelocity) || (v1 < minvelocity))
                                {
                                    v1v2.RemoveAt(afind);
                                    continue;
                                }

                                if (((v2 - v1) / acceleration) > time)
                                {
                                    v1v2.RemoveAt(afind);
                                    continue;
                                }
                                double s1 = (v2 * v2 - v1 * v1) / (2 * acceleration);
                                if (s1 > distance)
                                {
                                    v1v2.RemoveAt(afind);
                                    continue;
                                }

                            }//next

                            if (v1v2.Count > 0)
                            {
                                if (v1v2.Count > 1)
                                {
                                    // Two roots that are practically equal are merged into one.
                                    // Two roots that really differ make this case fail.
                                    if (Math.Abs(v1v2[0] - v1v2[1]) < 0.000001)
                                        v1v2.RemoveAt(1);
                                }
                                if (v1v2.Count == 1)
                                {
                                    velocity = v1v2[0];
                                    double distance1 = Math.Abs(velocity * velocity - startvelocity * startvelocity) / (2 * acceleration);
                                    double time1 = Math.Abs(velocity - startvelocity) / acceleration;

                                    double rdistance = distance - distance1;
                                    double rtime = time - time1;

                                    double tt = time1 + rtime;
                                    double tx = distance1 + rdistance;
                                    return true;
                                }
                            }
                        }
                    }//next i

                    // When neither case gives a unique root, the limit velocity from the braking
                    // or acceleration ramp is returned along with false.
                    velocity = limitvelocity;
                    return false;
                }
            }

        }//Motion
        #endregion // Motion

        #region Equitations
        public static class Equitations
        {
            /// <summary>
            /// bepaal de kubische wortel o.a. voor formule : y=a*x^3+b*x^2+c*x+d
            /// y=0
            /// </summary>
            public static bool QubicEquitation(double a, double b, double c, double d, out double[] values)
            {
                values = null;
                try
                {
                    // When a is effectively zero, the problem falls back to the quadratic b·x² +
                    // c·x + d.
                    if (Math.Abs(a) > 1E-20)
                    {
                        double f = ((3 * c / a) - b * b / (a * a)) / 3;
                        double n = (2 * Math.Pow(b, 3) / Math.Pow(a, 3) - 9 * b * c / Math.Pow(a, 2) + 27 * d / a) / 27;
                        double r = Math.Pow(n, 2) / 4 + Math.Pow(f, 3) / 27;
                        // When r ≤ 0 there are three real roots, found trigonometrically from the
                        // angle h. When r > 0 there is one real root; the complex pair is computed
                        // but not returned.
                        if (r <= 0)
                        {
                            //gebruik inwendige veranderlijke en zes vectoren voor vereenvoudiging
                            double u = Math.Pow(n, 2) / 4 - r;                     //√u is straal van een middelpunctcirkel
                            double k = Math.Pow(u, 1 / 2d);
                            double m = Math.Pow(k, 1 / 3d);                             //module over 120 graden draaien in complexe vlak
                            double h = Math.Acos(-n / (2 * k));                         //de hoek in r²≤0
                            double n1 = m * -1;                                         //omgekeerde van een complexe getal, vermenigvuldigd met -1
                            double f1 = Math.Cos(h / 3);                                //x-coördinaat
                            double n2 = Math.Pow(3, 1 / 2d) * Math.Sin(h / 3);          //y-coördinaat * j
                            double m1 = b / (3 * a) * -1;                               //het omgekeerde van de kubische vergelijking
                            values = new double[3];
                            values[0] = 2 * m * Math.Cos(h / 3) - b / (3 * a);
                            values[1] = n1 * (f1 + n2) + m1;
                            values[2] = n1 * (f1 - n2) + m1;
                        }

                        if (r > 0)
                        {
                            double k = n * -1;                                      //het omgekeerde van r²≥0
                            double s = k / 2 + Math.Pow(r, 1 / 2d);                 //eerste deel van formule
                            if (s >= 0)
                            {
                                double t = Math.Pow(s, 1 / 3d);                     //kubische wortel
                                double u = t;
                                double v = k / 2 - Math.Pow(r, 1 / 2d);             //tweede deel van functie (eerste factor)
                                double x = (1 / 3d);                                //tweede factor
                                if (v < 0)
                                {
                                    // Math.Pow returns NaN for a negative base, so the cube root
                                    // of a negative value is taken as -(cube root of its absolute
                                    // value).
                                    double w = Math.Pow(-v, (1 / 3d));
                                    double z = w;
                                    values = new double[1];
                                    values[0] = u - z - b / (3 * a);
                                    double a1 = -(u - z) / 2 - b / (3 * a);
                                    double b1 = (u + z) * (Math.Pow(3, 1 / 2d) / 2);
                                    // values[2] = und values[3] sind die komplexen Wurzel
                                    double c1 = -(u - z) / 2 - b / (3 * a);             // Real
                                    double d1 = (u + z) * Math.Pow(3, 1 / 2d) / 2;   // Imaginär
                                }
                                if (v >= 0)
                                {
                                    double w = Math.Pow(-(-v), (1 / 3d));
                                    double z = w;
                                    values = new double[1];
                                    values[0] = u + z - b / (3 * a);
                                    //values[2] = und values[3] sind die komplexen Wurzel
                                    double c1 = -(u + z) / 2 - b / (3 * a);             // Real
                                    double d1 = (u - z) * (Math.Pow(3, 1 / 2d) / 2);// Imaginär
                                    double c2 = -(u + z) / 2 - b / (3 * a);             // Real
                                    double d2 = (u - z) * Math.Pow(3, 1 / 2d) / 2;   // Imaginär
                                }
                            }
                            if (s < 0)
                            {
                                double t = Math.Pow(-s, (1 / 3d));
                                double u = -t;
                                double v = k / 2 - Math.Pow(r, 1 / 2d);
                                double x = (1 / 3d);
                                if (v < 0)
                                {
                                    double w = Math.Pow(-v, (1 / 3d));
                                    double z = w;
                                    values = new double[1];
                                    values[0] = u - z - b / (3 * a);
                                    //values[2] = und values[3] sind die komplexen Wurzel
                                    double c1 = -(u - z) / 2 - b / (3 * a);             // Real
                                    double d1 = (u + z) * (Math.Pow(3, 1 / 2d) / 2);// Imaginär
                                    double c2 = -(u - z) / 2 - b / (3 * a);             // Real
                                    double d2 = (u + z) * Math.Pow(3, 1 / 2d) / 2;   // Imaginär
                                }
                                if (v >= 0)
                                {
                                    double w = Math.Pow(-(-v), (1 / 3d));
                                    double z = w;
                                    values = new double[1];
                                    values[0] = u + z - b / (3 * a);
                                    double a1 = -(u + z) / 2 - b / (3 * a);
                                    double b1 = (u - z) * (Math.Pow(3, 1 / 2d) / 2);
                                    // values[2] = und values[3] sind die komplexen Wurzel
                                    double c1 = -(u + z) / 2 - b / (3 * a);             // Real
                                    double d1 = (u - z) * (Math.Pow(3, 1 / 2d) / 2);// Imaginär
                                }
                            }
                        }

                        // With f, n and r all zero there is a triple root, which overwrites the
                        // result. The cube root keeps the sign of d/a.
                        if (Math.Abs(f) < 1E-20 && Math.Abs(n) < 1E-20 && Math.Abs(r) < 1E-20)
                        {
                            values = new double[1];
                            values[0] = Math.Sign(d / a) * Math.Pow(Math.Abs(d / a), (1 / 3d)) * -1;
                        }
                    }
                    else
                    {
                        if (!Equitations.QuadraticEquitation(b, c, d, out values))
                            values = null;
                    }
                }
                catch
                {
                }
                // Any exception thrown by the arithmetic is swallowed, so the return value is only
                // whether an array was produced.
                return values != null;
            }

            public static bool QuadraticEquitation(double a, double b, double c, out double[] values)
            {
                values = null;
                // When a is almost zero the equation is solved as linear. When a and b are both
                // almost zero it returns false with null values.
                if (Math.Abs(a) > 0.00001)
                {
                    double w1 = Math.Pow(b, 2) - 4 * a * c;
                    // A discriminant within ±1e-20 counts as a double root and gives one value.
                    // Below that there are no real roots.
                    if (w1 < -0.00000000000000000001)
                        return false;
                    else if (w1 < 0.00000000000000000001)
                    {
                        values = new double[1];
                        values[0] = -b / (2 * a);
                        return true;
                    }
                    else
                    {
                        values = new double[2];
                        double w2 = Math.Sqrt(w1);
                        // values[0] always uses +√D, so for a > 0 it is the larger root.
                        values[0] = (-b + w2) / (2 * a);
                        values[1] = (-b - w2) / (2 * a);
                        return true;
                    }
                }
                else if (Math.Abs(b) > 0.00001)
                {
                    values = new double[1];
                    values[0] = -c / b;
                    return true;
                }
                return false;
            }
        }//Equitations
        #endregion
    }
}
