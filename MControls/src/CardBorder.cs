/*
 * A ContentControl with a Title text property, whose appearance comes from a theme style keyed to
 * its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace MControls.Controls
{
    public class CardBorder : ContentControl
    {
        static CardBorder()
        {
            // Makes WPF look up the default style by the CardBorder type instead of
            // ContentControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CardBorder), new FrameworkPropertyMetadata(typeof(CardBorder)));
        }

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CardBorder), new PropertyMetadata(null));
        public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
    }
}
