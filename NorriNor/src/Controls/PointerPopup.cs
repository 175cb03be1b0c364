/*
 * A Popup that, each time it opens, compares the screen positions of its Child and its
 * PlacementTarget to tell whether it opened above or below the target. It then flips the sign of
 * VerticalOffset and, for a top-level popup, shows either the "t_path" or "b_path" pointer. When
 * the target is a ContentControl inside another PointerPopup, the outer popup's positions decide
 * the direction instead.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using NorriNor.Extensions;

namespace NorriNor.Controls
{
    public class PointerPopup : Popup
    {
        /// <summary>
        /// NaN until the first opening captures VerticalOffset, so later flips reuse that magnitude
        /// instead of compounding.
        /// </summary>
        private double vOffset = double.NaN;

        public PointerPopup()
        {
            this.Opened += OnPopupOpened;
        }

        private void OnPopupOpened(object sender, System.EventArgs e)
        {
            Point destinationParent = this.Child.PointToScreen(new Point(0, 0));
            Point currentParent = this.PlacementTarget.PointToScreen(new Point(0, 0));
            if (this.PlacementTarget is ContentControl currentTarget && currentTarget.Parent is PointerPopup popup)
            {
                if (double.IsNaN(vOffset)) vOffset = this.VerticalOffset;
                destinationParent = popup.Child.PointToScreen(new Point(0, 0));
                currentParent = popup.PlacementTarget.PointToScreen(new Point(0, 0));
                if (destinationParent.Y < currentParent.Y)
                {
                    this.VerticalOffset = -vOffset;
                }
                else
                {
                    this.VerticalOffset = 0;
                }
            }
            else
            {
                var t_path = this.Child.FindPopupInChildren<Path>("t_path");
                var b_path = this.Child.FindPopupInChildren<Path>("b_path");
                // Without both pointer paths the method returns before capturing vOffset, leaving
                // the offset untouched.
                if (t_path == null || b_path == null)
                    return;
                if (double.IsNaN(vOffset)) vOffset = this.VerticalOffset;
                // A smaller screen Y for the Child means it opened above the target: the bottom
                // pointer shows and an offset of 10 becomes -10.
                if (destinationParent.Y < currentParent.Y)
                {
                    b_path.Visibility = Visibility.Visible;
                    t_path.Visibility = Visibility.Hidden;
                    this.VerticalOffset = -vOffset;
                }
                else
                {
                    t_path.Visibility = Visibility.Visible;
                    b_path.Visibility = Visibility.Hidden;
                    this.VerticalOffset = vOffset;
                }
            }
        }
    }
}
