/*
 * Declares three attached properties, an icon Geometry, Width and Height, that can be set on any
 * DependencyObject through static Get/Set pairs. None of them has a change callback, so setting
 * them does nothing here by itself; it only stores values for whatever reads them.
 */
using System.Windows;
using System.Windows.Media;

namespace MControls.Controls
{
    public class ElementIcon
    {
        public static readonly DependencyProperty GeometryProperty =
            DependencyProperty.RegisterAttached("Geometry", typeof(Geometry), typeof(ElementIcon), new PropertyMetadata(null));

        public static Geometry GetGeometry(DependencyObject obj)
        {
            return (Geometry)obj.GetValue(GeometryProperty);
        }

        public static void SetGeometry(DependencyObject obj, Geometry value)
        {
            obj.SetValue(GeometryProperty, value);
        }

        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.RegisterAttached("Width", typeof(double), typeof(ElementIcon), new PropertyMetadata(double.NaN));

        public static double GetWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(WidthProperty);
        }

        public static void SetWidth(DependencyObject obj, double value)
        {
            obj.SetValue(WidthProperty, value);
        }

        public static readonly DependencyProperty HeightProperty =
            DependencyProperty.RegisterAttached("Height", typeof(double), typeof(ElementIcon), new PropertyMetadata(double.NaN));

        public static double GetHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(HeightProperty);
        }

        public static void SetHeight(DependencyObject obj, double value)
        {
            obj.SetValue(HeightProperty, value);
        }
    }
}
