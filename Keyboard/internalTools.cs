/*
 * Detects the current culture's decimal separator by test-parsing '1,2' and '1.2', caches it with
 * the opposite separator, and parses doubles written with either.
 */
using System;

namespace Keyboard
{
  static class internalTools
  {
    /// <summary>
    /// A space means not yet detected; if neither test parse gives 1.2, detection reruns on each
    /// read.
    /// </summary>
    static char _decimalChar = ' ';
    static char _replaceChar = ' ';

    internal static char decimalChar
    {
      get
      {
        if (_decimalChar == ' ') getDecimalChar();
        return _decimalChar;
      }
    }

    internal static char replaceChar
    {
      get
      {
        if (_replaceChar == ' ') getDecimalChar();
        return _replaceChar;
      }
    }

    internal static void getDecimalChar()
    {
      float fl;
      if (float.TryParse("1,2", out fl))
        if (Math.Abs(fl - 1.2) < 0.001)
        {
          _decimalChar = ',';
          _replaceChar = '.';
        }
      // Runs second, so the dot wins if both parse as 1.2.
      if (float.TryParse("1.2", out fl))
        if (Math.Abs(fl - 1.2) < 0.001)
        {
          _decimalChar = '.';
          _replaceChar = ',';
        }
    }

    internal static bool StringToDouble(string stringValue, out double doubleValue)
    {
      if (string.IsNullOrEmpty(stringValue))
      {
        doubleValue = 0;
        return false;
      }

      // In a comma culture, '3.5' becomes '3,5' and parses as 3.5.
      return double.TryParse(stringValue.Replace(replaceChar, decimalChar), out doubleValue);
    }
  }
}
