/*
 * Pushes the bound Child element into the attached Grid; when Child is set to null, it empties the
 * Grid and disposes the redirected HWND hosts the Grid held. A Child set before attachment is
 * added in OnAttached, because the change callback does nothing while AssociatedObject is null. A
 * new non-null Child is added alongside the existing children rather than replacing them.
 */
using Microsoft.DwayneNeed.Interop;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace NorriNor.Behaviors
{
    public class AddChildBehavior : Behavior<Grid>
    {
        public UIElement Child
        {
            get { return (UIElement)GetValue(ChildProperty); }
            set { SetValue(ChildProperty, value); }
        }

        public static readonly DependencyProperty ChildProperty = DependencyProperty.Register("Child", typeof(UIElement), typeof(AddChildBehavior), new PropertyMetadata(null, OnChildChanged));

        private static void OnChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AddChildBehavior behavior = (AddChildBehavior)d;
            if (behavior.AssociatedObject != null && e.NewValue is UIElement child)
            {
                behavior.AssociatedObject.Children.Add(child);
            }
            else if (behavior.AssociatedObject != null && e.NewValue is null)
            {
                // Only a RedirectedHwndHost that is the first visual child of an AirspaceDecorator
                // sitting directly in the Grid is collected; hosts anywhere else are not disposed.
                IList<RedirectedHwndHost> removeChild = new List<RedirectedHwndHost>();
                foreach (var item in behavior.AssociatedObject.Children)
                {
                    if (item is AirspaceDecorator decorator)
                    {
                        int childCount = VisualTreeHelper.GetChildrenCount(decorator);
                        if (childCount > 0)
                        {
                            if (VisualTreeHelper.GetChild(decorator, 0) is RedirectedHwndHost redirectedHwn)
                            {
                                removeChild.Add(redirectedHwn);
                            }
                        }
                    }
                }

                // Hosts are gathered before Clear, because afterwards the decorators are no longer
                // reachable through Children. They are disposed only after they have been removed
                // from the Grid.
                behavior.AssociatedObject.Children.Clear();
                for (int i = 0; i < removeChild.Count; i++)
                {
                    removeChild[i].Dispose();
                }
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            if (Child != null)
            {
                AssociatedObject.Children.Add(Child);
            }
        }
    }
}
