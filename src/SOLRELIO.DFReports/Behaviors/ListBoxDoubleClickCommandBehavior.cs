/*
 * Runs a bound ICommand on the selected item of a ListBox when the user double-clicks or presses
 * Enter. The command is read from the attached Command property on the associated ListBox at each
 * event. It runs only with a non-null SelectedItem that CanExecute accepts.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SOLRELIO.DFReports.Behaviors
{
    public class ListBoxDoubleClickCommandBehavior : Behavior<ListBox>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ListBoxDoubleClickCommandBehavior), new PropertyMetadata(null));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        protected ICommand Command
        {
            get { return GetCommand(AssociatedObject); }
        }

        protected override void OnAttached()
        {
            if (AssociatedObject != null) 
            {
                // The handlers are added on the ListBox itself, so key and double-click events
                // from any item bubble up to them.
                AssociatedObject.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(ItemKeyDown));
                AssociatedObject.AddHandler(Control.MouseDoubleClickEvent, new MouseButtonEventHandler(ItemDoubleClick));
            }

            base.OnAttached();
        }

        private void ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ExecuteCommand();
        }

        private void ItemKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter) 
            {
                ExecuteCommand();
            }
        }

        private void ExecuteCommand() 
        {
            var command = Command;
            // The selected item, not the element clicked, is passed, so a double-click anywhere in
            // the list acts on the current selection.
            var obj = AssociatedObject.SelectedItem;

            if (command != null && obj != null && command.CanExecute(obj)) 
            {
                command.Execute(obj);
            }
        }
    }
}
