/*
 * A button that stays enabled only while ValidString matches the pattern chosen by ValidType. A
 * click, or StartTiming turning true, disables it and starts a one-second DispatcherTimer that
 * counts down from 60 and shows "ResendString(n)" as Content. When the count runs out or
 * StartTiming turns false, the timer stops and ValidString is checked again to decide IsEnabled.
 * The first Unloaded tears the timer down, and every handler returns early from then on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace NorriNor.Controls.Base
{
    public class TimingButton : Button
    {
        public ValidType ValidType
        {
            get { return (ValidType)GetValue(ValidTypeProperty); }
            set { SetValue(ValidTypeProperty, value); }
        }
        public string SendString
        {
            get { return (string)GetValue(SendStringProperty); }
            set { SetValue(SendStringProperty, value); }
        }
        public string ResendString
        {
            get { return (string)GetValue(ResendStringProperty); }
            set { SetValue(ResendStringProperty, value); }
        }
        public string ValidString
        {
            get { return (string)GetValue(ValidStringProperty); }
            set { SetValue(ValidStringProperty, value); }
        }
        public bool StartTiming
        {
            get { return (bool)GetValue(StartTimingProperty); }
            set { SetValue(StartTimingProperty, value); }
        }

        public static readonly DependencyProperty ValidTypeProperty =
               DependencyProperty.Register("ValidType", typeof(ValidType), typeof(TimingButton), new PropertyMetadata(ValidType.Phone));

        public static readonly DependencyProperty SendStringProperty =
            DependencyProperty.Register("SendString", typeof(string), typeof(TimingButton), new PropertyMetadata("发送验证码"));

        public static readonly DependencyProperty ResendStringProperty =
            DependencyProperty.Register("ResendString", typeof(string), typeof(TimingButton), new PropertyMetadata("重新发送"));

        public static readonly DependencyProperty ValidStringProperty =
            DependencyProperty.Register("ValidString", typeof(string), typeof(TimingButton), new PropertyMetadata("", OnValidStringChanged));

        public static readonly DependencyProperty StartTimingProperty =
            DependencyProperty.Register("StartTiming", typeof(bool), typeof(TimingButton), new PropertyMetadata(false, OnStartTimingChanged));

        /// <summary>
        /// One-second ticker; set to null by Cleanup, so each user checks for null first.
        /// </summary>
        private DispatcherTimer timer;
        private bool isTiming = false;
        /// <summary>
        /// Seconds left, shown in Content while timing; start and stop both set it back to 60.
        /// </summary>
        private int countdown = 60;
        /// <summary>
        /// Last accepted input, so re-validating the same value does not reset a running countdown;
        /// cleared when the input becomes empty or the countdown stops.
        /// </summary>
        private string previousValidNumber = "";
        /// <summary>
        /// Set once by Cleanup and never cleared; with the Loaded handler removed as well, nothing
        /// re-arms the control.
        /// </summary>
        private bool isDisposed = false;

        public TimingButton()
        {
            // Starts disabled until a matching value arrives through Loaded or a ValidString
            // change.
            IsEnabled = false;
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += Timer_Tick;

            Loaded += TimingButton_Loaded;
            Unloaded += TimingButton_Unloaded;
        }

        private void TimingButton_Loaded(object sender, RoutedEventArgs e)
        {
            // The changed callback does not run for a value that never changes, so Loaded sets the
            // first Content and checks the current ValidString itself.
            UpdateButtonState();
            ValidateInputString(ValidString);
        }

        private void TimingButton_Unloaded(object sender, RoutedEventArgs e)
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Makes a second Cleanup call a no-op.
            if (isDisposed) return;

            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= Timer_Tick;
                timer = null;
            }

            Loaded -= TimingButton_Loaded;
            Unloaded -= TimingButton_Unloaded;
            isDisposed = true;
        }

        private static void OnStartTimingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimingButton button = d as TimingButton;
            if (button == null || button.isDisposed) return;

            if (Convert.ToBoolean(e.NewValue))
            {
                button.StartCountdown();
            }
            else
            {
                button.StopCountdown();
            }
        }

        private static void OnValidStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimingButton button = d as TimingButton;
            if (button == null || button.isDisposed) return;

            // A null value becomes null here and goes through the empty-input branch.
            button.ValidateInputString(e.NewValue?.ToString());
        }

        private void ValidateInputString(string newValue)
        {
            if (isDisposed) return;

            // Empty input disables the button and forgets the last accepted value, so typing the
            // same value again counts as new.
            if (string.IsNullOrEmpty(newValue))
            {
                IsEnabled = false;
                previousValidNumber = string.Empty;
                UpdateButtonState();
                return;
            }

            var validationPattern = GetValidationPattern();
            var isMatch = System.Text.RegularExpressions.Regex.IsMatch(newValue, validationPattern);

            // A matching value that differs from the last one enables the button and, if a
            // countdown is running, cancels it. A matching repeat changes nothing, so the button
            // stays disabled during its countdown. A non-match disables it. For example, editing
            // to a different valid value mid-countdown stops the timer and shows SendString again.
            if (isMatch && previousValidNumber != newValue)
            {
                previousValidNumber = newValue;
                IsEnabled = true;

                if (isTiming)
                {
                    ResetCountdown();
                }
            }
            else if (!isMatch)
            {
                IsEnabled = false;
            }

            UpdateButtonState();
        }

        private string GetValidationPattern()
        {
            switch (ValidType)
            {
                case ValidType.Phone:
                    // Digits only, at least one: "12345" matches, "+12345" does not.
                    return @"^\d+$";

                case ValidType.Email:
                    return @"^[A-Za-z\d]+([-_.][A-Za-z\d]+)*@([A-Za-z\d]+[-.])+[A-Za-z\d]{2,4}$";

                default:
                    // Any other type accepts any single-line value; empty input was already
                    // handled above.
                    return @"^.*$";
            }
        }

        private void StartCountdown()
        {
            if (timer == null || isDisposed) return;

            // Stopping before Start restarts the interval, so the first tick comes a full second
            // after the countdown begins.
            timer.Stop();
            countdown = 60;
            timer.Start();
            isTiming = true;
            // Disabled for the whole countdown; Content becomes "ResendString(60)".
            IsEnabled = false;
            UpdateButtonState();
        }

        private void StopCountdown()
        {
            if (timer == null || isDisposed) return;

            timer.Stop();
            countdown = 60;
            isTiming = false;
            // Re-validates to decide IsEnabled; with previousValidNumber cleared, a valid value
            // re-enables the button.
            previousValidNumber = string.Empty;
            ValidateInputString(ValidString);
        }

        private void ResetCountdown()
        {
            // Called only when a new valid value arrives mid-countdown; through StopCountdown it
            // re-enters ValidateInputString once, and with isTiming now false that nested call
            // does not recurse.
            StopCountdown();
        }

        protected override void OnClick()
        {
            if (!IsEnabled || isDisposed) return;

            // The countdown state is set before base.OnClick raises Click, so handlers see the
            // button already timing.
            IsEnabled = false;
            StartCountdown();
            base.OnClick();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (isDisposed) return;

            // From 60, ticks 1 to 60 show 59 down to 0, and tick 61 stops, so a run lasts about 61
            // seconds.
            if (countdown <= 0)
            {
                StopCountdown();
                return;
            }

            countdown--;
            UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            if (isDisposed) return;

            if (isTiming)
            {
                Content = $"{ResendString}({countdown})";
            }
            else
            {
                Content = SendString;
            }
        }
    }
}
