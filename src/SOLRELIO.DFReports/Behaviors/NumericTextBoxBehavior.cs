/*
 * Restricts typed text in a TextBox to digits, plus one decimal separator when AllowDecimal is
 * true. PreviewTextInput filters each single-character input before it reaches the text.
 * TextChanged re-validates the box's BindingGroup without updating the source.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SOLRELIO.DFReports.Behaviors
{
    public class NumericTextBoxBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty AllowDecimalProperty =
            DependencyProperty.Register("AllowDecimal", typeof(bool),
                typeof(NumericTextBoxBehavior), new PropertyMetadata(false));

        public static bool GetAllowDecimal(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowDecimalProperty);
        }

        public static void SetAllowDecimal(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowDecimalProperty, value);
        }

        public bool AllowDecimal
        {
            get => (bool)GetValue(AllowDecimalProperty);
            set => SetValue(AllowDecimalProperty, value);
        }

        protected override void OnAttached()
        {
            if (AssociatedObject != null) 
            {
                AssociatedObject.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(PreviewTextInputEvent));
                AssociatedObject.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(TextChanged));
            }

            base.OnAttached();
        }

        private void PreviewTextInputEvent(object sender, TextCompositionEventArgs e)
        {
            string text = e.Text;

            // Null, multi-character and numeric input passes through; char.IsNumber also accepts
            // non-ASCII numeric characters.
            if (text == null || text.Length != 1 || char.IsNumber(text[0]))
            {
                return;
            }

            // AllowDecimal is read from the behavior, or from the TextBox that raised the event when
            // it is set there.
            bool allowDecimal = AllowDecimal || GetAllowDecimal((DependencyObject)sender);

            if (allowDecimal)
            {
                string format = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                // The culture's own separator is accepted only while the text has none yet. For
                // example, in a comma culture, a second comma is swallowed.
                if (text == format)
                {
                    if (((TextBox)sender).Text.Contains(format))
                    {
                        e.Handled = true;
                    }
                    return;
                }

                // A dot or comma that is not the culture separator starts a new composition of the
                // real separator, which comes back through the branch above. The original key is
                // then blocked below. In a comma culture, a typed dot arrives as a comma.
                if (text == "." || text == ",")
                {
                    TextCompositionManager.StartComposition(new TextComposition(InputManager.Current, (IInputElement)sender, format));
                }
            }

            // Any other character, or any separator when decimals are off, is blocked.
            e.Handled = true;
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox tb)
            {
                tb.BindingGroup?.ValidateWithoutUpdate();
            }
        }
    }
}
