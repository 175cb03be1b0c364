/*
 * Executes a bound command with the RenderImage each time its IsUsed property changes to true. The
 * change is observed through a property descriptor rather than a change callback declared on the
 * control.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using NorriNor.Controls.Base;

namespace NorriNor.Behaviors
{
    public class IsUsedChangedBehavior : Behavior<RenderImage>
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(IsUsedChangedBehavior));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            DependencyPropertyDescriptor propertyDescriptor = DependencyPropertyDescriptor.FromProperty(RenderImage.IsUsedProperty, typeof(RenderImage));
            // AddValueChanged keeps a reference to this handler, so OnDetaching must remove it for
            // the behavior and the element to be released.
            propertyDescriptor.AddValueChanged(this.AssociatedObject, OnIsUsedChanged);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            DependencyPropertyDescriptor propertyDescriptor = DependencyPropertyDescriptor.FromProperty(RenderImage.IsUsedProperty, typeof(RenderImage));
            propertyDescriptor.RemoveValueChanged(this.AssociatedObject, OnIsUsedChanged);
        }

        private void OnIsUsedChanged(object sender, EventArgs e)
        {
            // A change to false is ignored, and CanExecute is not consulted before Execute.
            if (this.AssociatedObject.IsUsed)
            {
                Command?.Execute(this.AssociatedObject);
            }
        }
    }
}
