/*
 * Maps a DialogImage value to the path of its icon image in the assembly's resources, for an image
 * binding. ConvertBack always returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SOLRELIO.DFReports.Dialogs;

namespace SOLRELIO.DFReports.Converters
{
    public class MessageIconConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is DialogImage dialogImg)
            {
                // DialogImage.None and unnamed numeric values leave this null, the same result as
                // non-DialogImage input.
                string iconRef = null;

                switch (dialogImg)
                {
                    case DialogImage.Error:
                        // Pack paths: the assembly name comes before ;component, and the resource
                        // path follows it.
                        iconRef = "/DFReports;component/Resources/Error-32.png";
                        break;

                    case DialogImage.Question:
                        iconRef = "/DFReports;component/Resources/Question-32.png";
                        break;

                    case DialogImage.Exclamation:
                        iconRef = "/DFReports;component/Resources/Exclamation-32.png";
                        break;

                    case DialogImage.Information:
                        iconRef = "/DFReports;component/Resources/Information-32.png";
                        break;
                }

                return iconRef;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
