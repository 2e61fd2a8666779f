/*
 * Parses 32-bit integers from culture-independent text, and formats them with a caller pattern in
 * the current culture or invariantly so they can be parsed back.
 */
using System.Globalization;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core.Extenders
{
    public static class IntExtender
    {
        public static int ParseInvariant(string s)
        {
            if (!String.IsNullOrEmpty(s))
            {
                // Accepts surrounding whitespace, a sign and "," group separators, so " 1,000 "
                // gives 1000. A decimal point, or a value beyond the Int32 range, fails and throws
                // FormatException. Null or empty input gives 0.
                if (!Int32.TryParse(s, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out int ret))
                    throw new FormatException(String.Format(Resources.ErrFormatNum, s));
                return ret;
            }
            else
                return 0;
        }

        public static string Format(this int value, string format)
        {
            try
            {
                // Uses the current culture, and an invalid pattern is rethrown as FormatException
                // naming it.
                return value.ToString(format);
            }
#pragma warning disable
            catch (Exception)
            {
                throw new FormatException(String.Format(Resources.ErrFormatStringNum, format));
            }
#pragma warning restore
        }

        public static string FormatInvariant(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

    }
}
