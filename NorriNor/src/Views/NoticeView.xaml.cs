using System;
using System.Windows;
using System.Windows.Threading;

namespace NorriNor.Controls.Base
{
    /// <summary>
    /// A message with an OK button. Given a number of seconds, the notice also closes itself that
    /// long after it is shown.
    /// </summary>
    public partial class NoticeView : Window
    {
        public NoticeView(string message)
        {
            InitializeComponent();
            MessageText.Text = message;
        }

        public NoticeView(string message, int seconds) : this(message)
        {
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(seconds) };
            timer.Tick += (s, e) => Close();
            Loaded += (s, e) => timer.Start();
            Closed += (s, e) => timer.Stop();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
