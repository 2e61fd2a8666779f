/*
 * Turns an int into a bool that is true when it equals the int ConverterParameter, and turns it
 * back only when true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLRELIO.DFReports.Converters
{
    public class IntMatchToBoolConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is int intVal && parameter is int intParam)
            {
                return intVal == intParam;
            }
            // Null unless both sides are boxed ints, so a string parameter never matches.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool boolVal && parameter is int intParam && boolVal) return intParam;
            return null;
        }
    }
}
