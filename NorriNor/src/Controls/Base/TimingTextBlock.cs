/*
 * A TextBlock that shows the time elapsed since startTime and refreshes it each second from a
 * DispatcherTimer started in OnInitialized. Setting IsReset to true restarts the count from now
 * and then sets the property back to false, so the next true triggers again. Unloaded stops the
 * timer and removes both handlers.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace NorriNor.Controls.Base
{
    public class TimingTextBlock : System.Windows.Controls.TextBlock
    {
        public static readonly DependencyProperty ResetCommandProperty =
           DependencyProperty.Register("ResetCommand", typeof(ICommand), typeof(TimingTextBlock), new PropertyMetadata(null));

        public static readonly DependencyProperty IsResetProperty =
          DependencyProperty.Register("IsReset", typeof(bool), typeof(TimingTextBlock), new PropertyMetadata(false, OnIsResetChanged));

        public ICommand ResetCommand
        {
            get { return (ICommand)GetValue(ResetCommandProperty); }
            set { SetValue(ResetCommandProperty, value); }
        }

        public bool IsReset
        {
            get { return (bool)GetValue(IsResetProperty); }
            set { SetValue(IsResetProperty, value); }
        }
        private static void OnIsResetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimingTextBlock control = d as TimingTextBlock;
            if (control != null && (bool)e.NewValue)
            {
                control.ResetTimer();
                // SetCurrentValue puts false back without replacing a binding on IsReset, so a
                // bound source can set true again and fire this callback.
                control.SetCurrentValue(IsResetProperty, false);
            }
        }
        /// <summary>
        /// Created with the control and started in OnInitialized; Unloaded stops it, and nothing
        /// shown here starts it again.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
        public TimingTextBlock()
        {
            Unloaded += TimingTextBlock_Unloaded;
        }
        /// <summary>
        /// 计时起始时间
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// 计时器初始化
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Resetting before the first tick shows "00:00" at once instead of leaving the text
            // empty for a second.
            this.ResetTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        public void ResetTimer()
        {
            startTime = DateTime.Now;
            UpdateDisplay();
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            string formattedTime;
            var elapsedTime = DateTime.Now - startTime;
            // 格式化时间显示
            if (elapsedTime.Hours == 0)
            {
                formattedTime = elapsedTime.ToString(@"mm\:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                formattedTime = elapsedTime.ToString(@"hh\:mm\:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            // Invoke runs the assignment on the control's thread, so the public ResetTimer can be
            // called from another thread; ticks already run there.
            this.Dispatcher.Invoke(() => this.Text = formattedTime);
        }
        private void TimingTextBlock_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing the tick handler and this handler lets the timer and the event drop their
            // hold on the control.
            timer.Stop();
            timer.Tick -= Timer_Tick;
            this.Unloaded -= TimingTextBlock_Unloaded;
        }
    }
}
