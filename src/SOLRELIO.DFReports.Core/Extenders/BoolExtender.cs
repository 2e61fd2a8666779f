/*
 * Converts booleans to and from the invariant text 0/1 or true/false, and to Oui/Non for display.
 */
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core.Extenders
{
    public static class BoolExtender
    {
        public static bool ParseInvariant(string s)
        {
            if (String.IsNullOrEmpty(s)) return false;
            // Null or empty input gives false. Other input is trimmed and lowercased, so " TRUE "
            // gives true, while whitespace alone trims to empty and throws.
            return s.ToLower().Trim() switch
            {
                "0" or "false" => false,
                "1" or "true" => true,
                _ => throw new FormatException(String.Format(Resources.ErrFormatBool, s)),
            };
        }

        public static string Format(this bool value)
        {
            return (!value) ? "Non" : "Oui";
        }

        public static string FormatInvariant(this bool value)
        {
            return (!value) ? "0" : "1";
        }

    }
}
