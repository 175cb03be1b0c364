/*
 * Toggle button whose default style is looked up by its own type, plus six attached properties for
 * checked and unchecked geometry, brush and image. Each registers with a null default and only
 * stores a value; this class never reads them, so any visual switch on IsChecked must come from a
 * style or template that binds to them. Being attached, they can be set on any DependencyObject in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace MControls.Controls
{
    /// <summary>
    /// custom toggle button  use check /uncheck  to change style
    /// </summary>
    public class MToggleButton : ToggleButton
    {
        static MToggleButton()
        {
            // Makes WPF look for a default style keyed by MToggleButton instead of using
            // ToggleButton's look.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MToggleButton), new FrameworkPropertyMetadata(typeof(MToggleButton)));
        }

        #region Attach


        /// <summary>
        /// Unset values read back as null, so bindings to an unset geometry or brush receive null.
        /// </summary>
        public static readonly DependencyProperty UnCheckedGeometryProperty =
            DependencyProperty.RegisterAttached("UnCheckedGeometry", typeof(Geometry), typeof(MToggleButton), new PropertyMetadata(null));

        /// <summary>
        /// Static Get and Set pairs are how XAML resolves the attached syntax; the name after Get
        /// or Set must match the registered name.
        /// </summary>
        public static Geometry GetUnCheckedGeometry(DependencyObject obj)
        {
            return (Geometry)obj.GetValue(UnCheckedGeometryProperty);
        }

        public static void SetUnCheckedGeometry(DependencyObject obj, Geometry value)
        {
            obj.SetValue(UnCheckedGeometryProperty, value);
        }

        public static readonly DependencyProperty CheckedGeometryProperty =
            DependencyProperty.RegisterAttached("CheckedGeometry", typeof(Geometry), typeof(MToggleButton), new PropertyMetadata(null));

        public static Geometry GetCheckedGeometry(DependencyObject obj)
        {
            return (Geometry)obj.GetValue(CheckedGeometryProperty);
        }

        public static void SetCheckedGeometry(DependencyObject obj, Geometry value)
        {
            obj.SetValue(CheckedGeometryProperty, value);
        }

        public static readonly DependencyProperty UnCheckedBrushProperty =
            DependencyProperty.RegisterAttached("UnCheckedBrush", typeof(Brush), typeof(MToggleButton), new PropertyMetadata(null));
        public static Brush GetUnCheckedBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(UnCheckedBrushProperty);
        }
        public static void SetUnCheckedBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(UnCheckedBrushProperty, value);
        }

        public static readonly DependencyProperty CheckedBrushProperty =
            DependencyProperty.RegisterAttached("CheckedBrush", typeof(Brush), typeof(MToggleButton), new PropertyMetadata(null));

        public static Brush GetCheckedBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(CheckedBrushProperty);
        }

        public static void SetCheckedBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(CheckedBrushProperty, value);
        }


        /// <summary>
        /// Image pair: ImageSource values, such as a BitmapImage, for the unchecked and checked
        /// state.
        /// </summary>
        public static readonly DependencyProperty UnCheckedImageProperty =
    DependencyProperty.RegisterAttached("UnCheckedImage", typeof(ImageSource), typeof(MToggleButton), new PropertyMetadata(null));
        public static ImageSource GetUnCheckedImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(UnCheckedImageProperty);
        }
        public static void SetUnCheckedImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(UnCheckedImageProperty, value);
        }

        /// <summary>
        /// Registered as CheckImage, not CheckedImage, so XAML must write MToggleButton.CheckImage
        /// and the accessors are GetCheckImage and SetCheckImage.
        /// </summary>
        public static readonly DependencyProperty CheckImageProperty =
            DependencyProperty.RegisterAttached("CheckImage", typeof(ImageSource), typeof(MToggleButton), new PropertyMetadata(null));

        public static ImageSource GetCheckImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(CheckImageProperty);
        }

        public static void SetCheckImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(CheckImageProperty, value);
        }

        #endregion
    }
}
