/*
 * Searches the WPF visual tree from a given element, either collecting matching FrameworkElement
 * descendants or climbing to the nearest matching ancestor.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace NorriNor.Controls.Base
{
    internal static class UIHelper
    {
        internal static IList<T> FindChildren<T>(DependencyObject element) where T : FrameworkElement
        {
            List<T> list = new List<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                // Children that are not FrameworkElements are skipped together with their whole
                // subtrees.
                if (VisualTreeHelper.GetChild(element, i) is FrameworkElement frameworkElement)
                {
                    if (frameworkElement is T)
                    {
                        list.Add((T)(object)frameworkElement);
                        // A match's own descendants are not searched, so nested matches inside it
                        // are left out.
                        continue;
                    }
                    list.AddRange(FindChildren<T>(frameworkElement));
                }
            }
            return list;
        }

        internal static T FindParent<T>(DependencyObject element) where T : FrameworkElement
        {
            // Returns null once a parent is missing or is not a FrameworkElement.
            FrameworkElement frameworkElement = VisualTreeHelper.GetParent(element) as FrameworkElement;
            while (frameworkElement != null)
            {
                if (frameworkElement is T)
                {
                    return (T)(object)frameworkElement;
                }
                // Each recursive call climbs one level.
                return FindParent<T>(frameworkElement);
            }
            return null;
        }
    }
}
