/*
 * Parses dates from culture-independent text, and formats them either with a caller pattern in the
 * current culture or as yyyy-MM-dd so they can go back through ParseInvariant.
 */
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core.Extenders
{
    public static class DateExtender
    {
        public static DateTime ParseInvariant(string s)
        {
            // Null or empty input yields DateTime.MinValue instead of an error.
            if (!String.IsNullOrEmpty(s))
            {
                if (!DateTime.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime ret))
                    throw new FormatException(String.Format(Resources.ErrFormatDate, s));
                return ret;
            }
            else
                return DateTime.MinValue;
        }

        public static string Format(this DateTime value, string format)
        {
            try
            {
                // Uses the current culture, and an invalid pattern is rethrown as FormatException
                // naming the pattern.
                return value.ToString(format);
            }
#pragma warning disable
            catch (Exception)
            {
                throw new FormatException(String.Format(Resources.ErrFormatStringDate, format));
            }
#pragma warning restore
        }

        public static string FormatInvariant(this DateTime value)
        {
            // The time of day is dropped, so parsing this text back gives midnight of the same
            // day.
            return value.ToString("yyyy-MM-dd");
        }
    }
}
