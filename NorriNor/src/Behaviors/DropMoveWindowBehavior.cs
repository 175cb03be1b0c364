/*
 * Lets the user drag the containing window by pressing the left button anywhere on the attached
 * element.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace NorriNor.Behaviors
{
    internal class DropMoveWindowBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.MouseLeftButtonDown += AssociatedObject_MouseLeftButtonDown;
        }

        private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                var window = Window.GetWindow(this.AssociatedObject);
                // DragMove throws unless the left mouse button is down, hence the ButtonState
                // check; the call returns once the drag has ended.
                window.DragMove();
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.MouseLeftButtonDown -= AssociatedObject_MouseLeftButtonDown;
        }
    }
}
