using System.Windows;

namespace MControls.AttachProperties
{
    /// <summary>
    /// Watermark text for a text box; the "ActiveCodeTextBox" style shows it while the box is
    /// empty.
    /// </summary>
    public static class WaterMarkProperty
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(string), typeof(WaterMarkProperty), new PropertyMetadata(string.Empty));

        public static string GetValue(DependencyObject obj)
        {
            return (string)obj.GetValue(ValueProperty);
        }

        public static void SetValue(DependencyObject obj, string value)
        {
            obj.SetValue(ValueProperty, value);
        }
    }
}
