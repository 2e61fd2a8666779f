/*
 * Parses doubles from culture-independent text, and formats them for display with a caller pattern
 * in the current culture or invariantly so they can be parsed back.
 */
using System.Globalization;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core.Extenders
{
    public static class DoubleExtender
    {
        public static double ParseInvariant(string s)
        {
            if (!String.IsNullOrEmpty(s))
            {
                // Accepts a sign, "." as the decimal point and "," as group separators, so
                // "-1,234.5" gives -1234.5. Whitespace and exponents are rejected, and null or
                // empty input gives 0.
                if (!Double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double ret))
                    throw new FormatException(String.Format(Resources.ErrFormatNum, s));
                return ret;
            }
            else
                return 0;
        }

        public static string Format(this double value, string format)
        {
            try
            {
                // Uses the current culture, and an invalid pattern becomes FormatException naming
                // it.
                return value.ToString(format);
            }
#pragma warning disable
            catch (Exception)
            {
                throw new FormatException(String.Format(Resources.ErrFormatStringNum, format));
            }
#pragma warning restore
        }

        public static string FormatInvariant(this double value)
        {
            // The invariant culture keeps "." as the decimal point whatever the user's locale.
            return value.ToString(CultureInfo.InvariantCulture);
        }

    }
}
