using System.Windows;
using System.Windows.Media;

namespace NorriNor.Extensions
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The first element under parent in the visual tree that has the given Name and is a T.
        /// </summary>
        public static T FindPopupInChildren<T>(this DependencyObject parent, string childName)
        {
            if (parent == null)
                return default(T);
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is FrameworkElement element && element.Name == childName && child is T found)
                    return found;
                var descendant = FindPopupInChildren<T>(child, childName);
                if (descendant != null)
                    return descendant;
            }
            return default(T);
        }
    }

    internal partial class AttachedProperties
    {
        private static T FindPopupInChildren<T>(DependencyObject parent, string popupName) => parent.FindPopupInChildren<T>(popupName);
    }
}
