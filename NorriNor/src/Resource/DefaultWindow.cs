/*
 * A WPF window subclass that adds bindable dependency properties for a hosted center element, a
 * caption height and the visibility of the minimize, maximize and restore buttons. It also points
 * WPF at a style keyed by its own type, so a template can bind to these properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace NorriNor.Resource
{
    public class DefaultWindow : Window
    {

        public static readonly DependencyProperty CenterControlProperty =
            DependencyProperty.Register("CenterControl", typeof(FrameworkElement), typeof(DefaultWindow), new PropertyMetadata(null));

        public FrameworkElement CenterControl
        {
            get { return (FrameworkElement)GetValue(CenterControlProperty); }
            set { SetValue(CenterControlProperty, value); }
        }

        /// <summary>
        /// The default is written as 0.0 because a dependency property's default value must match
        /// its registered type exactly; an int literal 0 would make registration throw.
        /// </summary>
        public static readonly DependencyProperty CaptionHeightProperty =
            DependencyProperty.Register("CaptionHeight", typeof(double), typeof(DefaultWindow), new PropertyMetadata(0.0));

        public double CaptionHeight
        {
            get { return (double)GetValue(CaptionHeightProperty); }
            set { SetValue(CaptionHeightProperty, value); }
        }

        public static readonly DependencyProperty IsMinimizeVisibleProperty =
            DependencyProperty.Register("IsMinimizeVisible", typeof(bool), typeof(DefaultWindow), new PropertyMetadata(true));

        public bool IsMinimizeVisible
        {
            get => (bool)GetValue(IsMinimizeVisibleProperty);
            set => SetValue(IsMinimizeVisibleProperty, value);
        }

        public static readonly DependencyProperty IsMaximizeVisibleProperty =
            DependencyProperty.Register("IsMaximizeVisible", typeof(bool), typeof(DefaultWindow), new PropertyMetadata(true));

        public bool IsMaximizeVisible
        {
            get => (bool)GetValue(IsMaximizeVisibleProperty);
            set => SetValue(IsMaximizeVisibleProperty, value);
        }

        /// <summary>
        /// Minimize and maximize default to visible, while restore starts hidden.
        /// </summary>
        public static readonly DependencyProperty IsRestoreVisibleProperty =
            DependencyProperty.Register("IsRestoreVisible", typeof(bool), typeof(DefaultWindow), new PropertyMetadata(false));


        public bool IsRestoreVisible
        {
            get => (bool)GetValue(IsRestoreVisibleProperty);
            set => SetValue(IsRestoreVisibleProperty, value);
        }

        public DefaultWindow()
        {
            // Without this key WPF would apply the base Window style, and none of these properties
            // would reach a template.
            DefaultStyleKey = typeof(DefaultWindow);
        }
    }
}
