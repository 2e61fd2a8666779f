// Stand-in for Microsoft.Xaml.Behaviors.Wpf's Behavior<T>: only what DFReports' behaviors use, and
// Attach, which XAML calls to attach a behavior to its element.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior<T> : DependencyObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; } = null!;

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        protected virtual void OnAttached()
        {
        }
    }
}
