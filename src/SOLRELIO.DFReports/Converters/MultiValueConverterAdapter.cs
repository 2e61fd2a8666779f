using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLRELIO.DFReports.Converters
{
    /////<summary>
    /////For binding parameters, define a StaticResource globally,
    ///// then set the binding property's ConverterParameter property
    ///// to an instance of the global multivalue converter adapter.
    /////</summary>
    [System.Windows.Markup.ContentPropertyAttribute("Converter")]
    public class MultiValueConverterAdapter : System.Windows.Data.IMultiValueConverter
    {
        private object? _lastParameter = null;
        private System.Windows.Data.IValueConverter? _lastConverter = null;

        public IValueConverter? Converter { get; set; }

        /// <summary>
        /// values[0] is the value to convert, values[1] an optional parameter and values[2] an
        /// optional converter. A values[2] that is not an IValueConverter throws
        /// InvalidCastException.
        /// </summary>
        public object? Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            _lastConverter = this.Converter;

            if (values.Length > 1)
            {
                // The parameter is kept for ConvertBack. If a later call passes fewer values, the
                // earlier parameter stays in effect.
                _lastParameter = values[1];
            }

            if (values.Length > 2)
            {
                _lastConverter = (System.Windows.Data.IValueConverter)values[2];
            }

            if (_lastConverter != null)
            {
                return _lastConverter.Convert(values[0], targetType, _lastParameter, culture);
            }

            // Without a converter the first value passes through unchanged.
            return values[0];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Until Convert has run with a converter, ConvertBack returns the value as is, wrapped
            // in a one-element array.
            if (_lastConverter == null) return [value];

            return [_lastConverter.ConvertBack(value, targetTypes[0], _lastParameter!, culture)];
        }
    }
}
