/*
 * Swaps an Image's source while the mouse is over it. Setting the attached MouseOverSource hooks
 * MouseEnter and MouseLeave on the Image. On enter, the current Source is stored in the attached
 * SavedSource and replaced by the hover image. On leave, the stored source is put back.
 * SavedSource is the only state the two handlers share.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SOLRELIO.DFReports.Behaviors
{
    public static class ImageHoverBehavior
    {
        public static readonly DependencyProperty MouseOverSourceProperty =
            DependencyProperty.RegisterAttached("MouseOverSource",
                typeof(ImageSource),
                typeof(ImageHoverBehavior),
                new UIPropertyMetadata(null, OnMouseOverSourcePropertyChanged));

        /// <summary>
        /// Holds the Source an Image had when the pointer entered, so MouseLeave can restore it.
        /// </summary>
        public static readonly DependencyProperty SavedSourceProperty =
            DependencyProperty.RegisterAttached("SavedSource",
                typeof(ImageSource),
                typeof(ImageHoverBehavior),
                new UIPropertyMetadata(null));

        public static ImageSource GetMouseOverSource(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(MouseOverSourceProperty);
        }

        public static void SetMouseOverSource(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(MouseOverSourceProperty, value);
        }

        public static ImageSource GetSavedSource(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(SavedSourceProperty);
        }

        public static void SetSavedSource(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(SavedSourceProperty, value);
        }

        private static void OnMouseOverSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only Image targets are wired; setting the property on any other element has no
            // effect.
            if (d is Image image) 
            {
                image.MouseEnter += Image_MouseEnter;
                image.MouseLeave += Image_MouseLeave;
            }
        }

        private static void Image_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender is Image image) 
            {
                // Saved on every enter, so a Source changed between hovers is the one that gets
                // restored.
                SetSavedSource(image, image.Source);
                image.Source = GetMouseOverSource(image);
            }
        }

        private static void Image_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is Image image) 
            {
                image.Source = GetSavedSource(image);
            }
        }
    }
}
