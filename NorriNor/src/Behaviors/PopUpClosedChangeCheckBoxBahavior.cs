/*
 * Resets CheckIsChecked to false every time the attached popup raises Closed, whatever caused the
 * close; the handler is removed on detach.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace NorriNor.Behaviors
{
    class PopUpClosedChangeCheckBoxBahavior : Behavior<Popup>
    {
        public static readonly DependencyProperty CheckIsCheckedProperty = DependencyProperty.Register("CheckIsChecked", typeof(bool), typeof(PopUpClosedChangeCheckBoxBahavior), new PropertyMetadata(false));

        public bool CheckIsChecked
        {
            get { return (bool)GetValue(CheckIsCheckedProperty); }
            set { SetValue(CheckIsCheckedProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Closed += AssociatedObject_Closed;
        }

        private void AssociatedObject_Closed(object sender, System.EventArgs e)
        {
            // Setting a local value replaces a one-way binding on this property, while a two-way
            // binding instead pushes false back to its source.
            CheckIsChecked = false;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Closed -= AssociatedObject_Closed;
        }
    }
}
