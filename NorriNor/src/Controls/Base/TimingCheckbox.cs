/*
 * A CheckBox whose click toggles normally only while AllowExecute is true. Otherwise the checked
 * state stays unchanged and, if Tip is set, Tip is shown in a popup above the checkbox. A
 * DispatcherTimer closes that popup after ShowTime seconds. Tip is the caller's Border, placed
 * inside one Popup that each instance creates once and reuses.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace NorriNor.Controls.Base
{
    public class TimingCheckbox : CheckBox
    {
        public static readonly DependencyProperty AllowExecuteProperty =
            DependencyProperty.Register("AllowExecute", typeof(bool), typeof(TimingCheckbox), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowTimeProperty =
            DependencyProperty.Register("ShowTime", typeof(int), typeof(TimingCheckbox), new PropertyMetadata(0));

        public static readonly DependencyProperty TipProperty =
            DependencyProperty.Register("Tip", typeof(Border), typeof(TimingCheckbox), new PropertyMetadata(null));

        private DispatcherTimer dispatcherTimer;

        /// <summary>
        /// One popup per instance, given Tip as its child on each display.
        /// </summary>
        private Popup tip { get; set; } = new Popup();

        public TimingCheckbox()
        {
            if (dispatcherTimer == null)
            {
                dispatcherTimer = new DispatcherTimer();
                dispatcherTimer.Tick += DispatcherTimer_Tick;
            }
        }


        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Stopping here makes the timer fire once per display.
            dispatcherTimer.Stop();
            tip.IsOpen = false;
        }

        public bool AllowExecute
        {
            get { return (bool)GetValue(AllowExecuteProperty); }
            set { SetValue(AllowExecuteProperty, value); }
        }

        public int ShowTime
        {
            get { return (int)GetValue(ShowTimeProperty); }
            set { SetValue(ShowTimeProperty, value); }
        }

        public Border Tip
        {
            get { return (Border)GetValue(TipProperty); }
            set { SetValue(TipProperty, value); }
        }

        protected override void OnClick()
        {
            if (AllowExecute)
            {
                // base.OnClick toggles IsChecked and raises Click; skipping it leaves the state as
                // it was.
                base.OnClick();
            }
            else
            {
                if (Tip != null)
                {
                    // Clicks while the tip is showing are ignored, so they neither restart the
                    // timer nor re-place the popup.
                    if (tip.IsOpen)
                        return;

                    // ShowTime defaults to 0, which gives a zero interval, so the tip closes at
                    // the next tick the dispatcher runs.
                    dispatcherTimer.Interval = TimeSpan.FromSeconds(ShowTime);

                    tip.AllowsTransparency = true;
                    tip.Child = Tip;
                    tip.PlacementTarget = this;
                    // With StaysOpen false, a click elsewhere also closes the popup; the later
                    // tick then just sets IsOpen false again.
                    tip.StaysOpen = false;
                    tip.IsOpen = true;
                    tip.Placement = PlacementMode.Top;
                    tip.VerticalOffset = 10;
                    // Tip 200 wide over a checkbox 100 wide gives an offset of -50, which centres
                    // the tip over the checkbox.
                    tip.HorizontalOffset = -Math.Abs(Tip.ActualWidth - this.ActualWidth) / 2;

                    dispatcherTimer.Start();
                }
            }
        }

    }
}
