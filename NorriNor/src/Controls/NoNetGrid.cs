/*
 * Shows a no-network notice with a 60-second countdown and a periodic connectivity check, driven
 * by two static DispatcherTimers shared by every instance. The constructor creates the timers,
 * Loaded sets their intervals, tick handlers and localized texts, and the static StartTimer then
 * starts them, so that order matters. The one-second timer counts TimerCout down on screen while
 * the sixty-second timer pings the network. A successful ping closes the notice, and a failed one
 * restarts both cycles. The close, cancel and connect buttons stop both timers and close
 * NotifyIconManager.form, and StopTimer stops both timers.
 */
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace NorriNor.Controls
{
    /// <summary>
    /// NoNetGrid.xaml 的交互逻辑
    /// </summary>
    public partial class NoNetGrid : UserControl
    {
        #region 私有属性
        /// <summary>
        /// StartTimer reads these start flags so that repeated calls do not restart a running
        /// timer. Every stop path clears them.
        /// </summary>
        private static bool ConnectTimerIsStarted = false;
        private static bool FtimerIsStarted = false;
        /// <summary>
        /// The timers are static, so there is one pair per process. Each new NoNetGrid replaces the
        /// pair, and the static methods then act on the newest instance's timers.
        /// </summary>
        private static DispatcherTimer ConnectTimer { set; get; }
        private static DispatcherTimer Ftimer { set; get; }
        /// <summary>
        /// Seconds left in the displayed countdown. It drops once per Ftimer tick and returns to 60
        /// only after a ping.
        /// </summary>
        private int TimerCout { set; get; }
        #endregion

        #region 依赖属性

        /// <summary>
        /// 标题
        /// </summary>
        public static readonly DependencyProperty WinTitleProperty = DependencyProperty.Register("WinTitle", typeof(string), typeof(NoNetGrid), new FrameworkPropertyMetadata());
        public string WinTitle
        {
            get { return (string)GetValue(WinTitleProperty); }
            set { SetValue(WinTitleProperty, value); }
        }

        /// <summary>
        /// 断网时的连接按钮
        /// </summary>
        public static readonly DependencyProperty ConnectBtnTextProperty = DependencyProperty.Register("ConnectBtnText", typeof(string), typeof(NoNetGrid), new FrameworkPropertyMetadata());
        public string ConnectBtnText
        {
            get { return (string)GetValue(ConnectBtnTextProperty); }
            set { SetValue(ConnectBtnTextProperty, value); }
        }

        /// <summary>
        /// 取消文字
        /// </summary>
        public static readonly DependencyProperty CancelBtnTextProperty = DependencyProperty.Register("CancelBtnText", typeof(string), typeof(NoNetGrid), new FrameworkPropertyMetadata());
        public string CancelBtnText
        {
            get { return (string)GetValue(CancelBtnTextProperty); }
            set { SetValue(CancelBtnTextProperty, value); }
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        public static readonly DependencyProperty TomerTipProperty = DependencyProperty.Register("TomerTip", typeof(string), typeof(NoNetGrid), new FrameworkPropertyMetadata());
        public string TomerTip
        {
            get { return (string)GetValue(TomerTipProperty); }
            set { SetValue(TomerTipProperty, value); }
        }

        /// <summary>
        /// 倒计时 开始文本TimerPreTip
        /// </summary>
        public static readonly DependencyProperty TimerPreTipProperty = DependencyProperty.Register("TimerPreTip", typeof(string), typeof(NoNetGrid), new FrameworkPropertyMetadata());
        public string TimerPreTip
        {
            get { return (string)GetValue(TimerPreTipProperty); }
            set { SetValue(TimerPreTipProperty, value); }
        }

        /// <summary>
        /// 倒计时 结束文本
        /// </summary>
        public static readonly DependencyProperty TimerEndTipProperty = DependencyProperty.Register("TimerEndTip", typeof(string), typeof(NoNetGrid), new FrameworkPropertyMetadata());
        public string TimerEndTip
        {
            get { return (string)GetValue(TimerEndTipProperty); }
            set { SetValue(TimerEndTipProperty, value); }
        }
        #endregion

        #region 构造函数
        public NoNetGrid()
        {
            this.InitializeComponent();

            // The timers get no interval or tick handler until Loaded. StartTimer called before
            // Loaded would run them with a zero interval and no handler, and called before any
            // construction it would dereference null.
            ConnectTimer = new DispatcherTimer();
            Ftimer = new DispatcherTimer();
            //初始化倒计时为60秒
            TimerCout = 60; 
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            ConnectTimer.Stop();
            Ftimer.Stop();
            ConnectTimerIsStarted = false;
            FtimerIsStarted = false;

            // The static reference is cleared after closing, and ConnectTimer_Tick checks it after
            // its ping.
            if (NotifyIconManager.form != null)
                NotifyIconManager.form.Close();
            NotifyIconManager.form = null;
        }

        /// <summary>
        /// 立即联网
        /// </summary>
        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            // Unlike close and cancel, this first passes false to
            // NetWorkHelper.OnNetWorkStausChangedEvent, then does the same teardown.
            NetWorkHelper.OnNetWorkStausChangedEvent(false);

            ConnectTimer.Stop();
            Ftimer.Stop();
            ConnectTimerIsStarted = false;
            FtimerIsStarted = false;

            if (NotifyIconManager.form != null)
                NotifyIconManager.form.Close();
            NotifyIconManager.form = null;

        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            ConnectTimer.Stop();
            Ftimer.Stop();
            ConnectTimerIsStarted = false;
            FtimerIsStarted = false;

            if (NotifyIconManager.form != null)
                NotifyIconManager.form.Close();
            NotifyIconManager.form = null;

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Sixty seconds between pings matches sixty one-second countdown ticks, so the
            // displayed count nears 0 as each ping fires.
            ConnectTimer.Interval = TimeSpan.FromMilliseconds(60000);
            ConnectTimer.Tick += new EventHandler(ConnectTimer_Tick);

            Ftimer.Interval = TimeSpan.FromMilliseconds(1000);
            Ftimer.Tick += new EventHandler(Ftimer_Tick);

            WinTitle = LanguageHelper.CurrentPackage["Key_NoNetGrid_Title"];
            ConnectBtnText = LanguageHelper.CurrentPackage["Key_NoNetGrid_ConnectBtnText"];
            CancelBtnText = LanguageHelper.CurrentPackage["Key_Common_Cancel"];

            TimerEndTip = LanguageHelper.CurrentPackage["Key_NoNetGrid_TimerEndTip"];
            TimerPreTip = LanguageHelper.CurrentPackage["Key_NoNetGrid_TimerPreTip"]; 
            // The initial text is TimerPreTip + "60" + TimerEndTip. Later ticks write TB.Text
            // directly instead of TomerTip.
            TomerTip = TimerPreTip + TimerCout.ToString() + TimerEndTip; 
        }

        private void Ftimer_Tick(object sender, EventArgs e)
        {
            TimerCout--;

            // The timer was created on the UI thread and ticks there, so this Invoke runs the
            // update inline.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                TB.Text = TimerPreTip + TimerCout.ToString() + TimerEndTip;
            }));
        }

        private async void ConnectTimer_Tick(object sender, EventArgs e)
        {
            // The ping runs off the UI thread; the timer waits for it, and a notice closed
            // meanwhile is left closed. When the ping succeeds, both timers stop, the notice form
            // closes and the count returns to 60 for the next time.
            ConnectTimer.Stop();
            // PingNet runs on the thread pool while the UI stays responsive, and the handler then
            // resumes on the UI thread.
            bool isContent = await System.Threading.Tasks.Task.Run(() => NetWorkHelper.PingNet());
            if (NotifyIconManager.form == null) return;
            if (isContent)
            {
                //ping成功
                ConnectTimer.Stop();
                ConnectTimerIsStarted = false;
                FtimerIsStarted = false;
                Ftimer.Stop();
                NotifyIconManager.form.Close();

                NotifyIconManager.form = null;
                TimerCout = 60; 
            }
            else
            {
                //ping 失败 继续重试
                Ftimer.Stop();
                Ftimer.Start();

                ConnectTimerIsStarted = false;
                FtimerIsStarted = false;
                ConnectTimer.Stop();
                ConnectTimer.Start();

                // For example, after a failed ping the next Ftimer tick shows 59.
                TimerCout = 60;
            }
        }

        /// <summary>
        /// While the flags are set, a second call leaves the running timers alone. A constructed
        /// instance must already exist.
        /// </summary>
        public static void StartTimer()
        {
            if (!FtimerIsStarted)
            {
                Ftimer.Start();
                FtimerIsStarted = true;
            }

            if (!ConnectTimerIsStarted)
            {
                ConnectTimer.Start();
                ConnectTimerIsStarted = true;
            }
        }

        /// <summary>
        /// 关闭提示窗口时停止计时器
        /// </summary>
        public static void StopTimer()
        {
            // Unlike the buttons, this leaves NotifyIconManager.form open and TimerCout unchanged.
            ConnectTimer.Stop();
            Ftimer.Stop();
            ConnectTimerIsStarted = false;
            FtimerIsStarted = false;
        }


        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {

            // Leaving the notice is handed to NotifyIconManager, and entering it does nothing.
            NotifyIconManager.Form_MouseLeave();
        }
        #endregion
    }
}
