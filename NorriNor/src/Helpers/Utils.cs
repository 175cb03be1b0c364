using System.Windows;
using System.Windows.Media;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Visual-tree search and keyboard focus for hosted WinForms controls.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// 在可视树中查找第一个指定类型的子元素
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                    return found;
                var descendant = FindVisualChild<T>(child);
                if (descendant != null)
                    return descendant;
            }
            return null;
        }

        /// <summary>
        /// 把键盘焦点交给WindowsFormsHost中的控件
        /// </summary>
        public static void SetFocusToWindowsFormsControl(System.Windows.Forms.Control control)
        {
            if (control == null || !control.IsHandleCreated)
                return;
            control.Focus();
        }
    }
}
