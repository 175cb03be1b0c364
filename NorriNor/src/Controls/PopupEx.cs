using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace NorriNor.Controls
{
    /// <summary>
    /// A Popup that moves with its window. WPF places a popup once, when it opens, so one left open
    /// while its window moves or resizes stays where it was; this one places itself again.
    /// </summary>
    public class PopupEx : Popup
    {
        private Window _window;

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            _window = Window.GetWindow(PlacementTarget ?? this);
            if (_window != null)
            {
                _window.LocationChanged += Window_Changed;
                _window.SizeChanged += Window_Changed;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            if (_window != null)
            {
                _window.LocationChanged -= Window_Changed;
                _window.SizeChanged -= Window_Changed;
                _window = null;
            }
            base.OnClosed(e);
        }

        private void Window_Changed(object sender, EventArgs e)
        {
            // Changing an offset makes the popup compute its place anew.
            double offset = HorizontalOffset;
            HorizontalOffset = offset + 1;
            HorizontalOffset = offset;
        }
    }
}
