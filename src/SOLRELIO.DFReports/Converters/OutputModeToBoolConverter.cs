/*
 * Turns an OutputMode into a bool that is true when it equals the OutputMode ConverterParameter,
 * as for one radio button per mode.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SOLRELIO.DFReports.Models;

namespace SOLRELIO.DFReports.Converters
{
    public class OutputModeToBoolConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is OutputMode outputModeVal && parameter is OutputMode outputModeParam)
            {
                return outputModeVal == outputModeParam;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // False gives null rather than a mode, so only a true state yields a mode.
            if (value is bool boolVal && parameter is OutputMode outputModeParam && boolVal) return outputModeParam;
            return null;
        }
    }
}
