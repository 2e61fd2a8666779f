/*
 * Lets a view model close its window and veto closing. Setting the attached property on a Window
 * waits for Loaded. Then, if the DataContext implements ICloseWindow, its Close action is pointed
 * at window.Close and Closing is cancelled whenever CanClose returns false.
 */
using System.Windows;

namespace SOLRELIO.DFReports.Behaviors
{
    public class CloseWindowBehavior
    {
        public static readonly DependencyProperty EnableWindowClosingProperty =
                DependencyProperty.RegisterAttached("EnableWindowClosing", typeof(bool), typeof(CloseWindowBehavior), new PropertyMetadata(false, OnEnableWindowClosingChanged));

        public static bool GetEnableWindowClosing(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableWindowClosingProperty);
        }

        public static void SetEnableWindowClosing(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableWindowClosingProperty, value);
        }

        private static void OnEnableWindowClosingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            if (window != null)
            {
                // DataContext is read once, at Loaded, so the view model must be assigned before
                // the window loads.
                window.Loaded += (s, r) =>
                {
                    var vm = window.DataContext as ICloseWindow;
                    if (vm != null) 
                    {
                        vm.Close += () => window.Close();
                        window.Closing += (bw, x) => x.Cancel = !vm.CanClose();
                    }
                };
            }
        }
    }
}
