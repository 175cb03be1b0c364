/*
 * Holds the state of the first-time binding window: the user control currently shown, plus two
 * timed tips, a colored message tip and a bottom tip. Each tip is hidden three seconds after it
 * was last shown. Both timers are DispatcherTimers, so their Tick handlers run on the UI thread
 * and set bound properties directly. The commands drag or close the window named BindingView
 * through WindowOprHelper.
 */
using CallService;
using CallService.Enum;
using MToolKit.MVVM.Framework;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using NorriNor.Views;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// 初次绑定页面的viewmodel
    /// </summary>
    public class BindingViewModel : BaseViewModel
    {
        public BindingViewModel()
        {

        }
        protected override void InitializedAttribute()
        {
            // The timers created at the field declarations are replaced here, and Tick handlers
            // are attached only to these replacements.
            ErrorTipTimer = new DispatcherTimer();
            ErrorTipTimer.Interval = TimeSpan.FromSeconds(3);
            ErrorTipTimer.Tick += new EventHandler(ErrorTipTimer_Tick);

            BottomErrorTipTimer = new DispatcherTimer();
            BottomErrorTipTimer.Interval = TimeSpan.FromSeconds(3);
            BottomErrorTipTimer.Tick += new EventHandler(BottomErrorTipTimer_Tick);
        }

        protected override void InitializedCommand()
        {
            DrogCommand = new DelegateCommand<object>((e) => { WindowOprHelper.MoveWindow("BindingView"); });
            CloseCommand = new DelegateCommand<object>((e) => WindowOprHelper.CloseWindow("BindingView"));
        }

        protected override void RegisterLanguageHandle()
        {
        }
        /// <summary>
        /// 这个属性是当前显示的界面
        /// </summary>
        private object selectedUserControl;
        /// <summary>
        /// Swapping this object changes the page shown inside the binding window.
        /// </summary>
        public object SelectedUserControl
        {
            get { return selectedUserControl; }
            set
            {
                selectedUserControl = value;
                RaisePropertyChanged("SelectedUserControl");
            }
        }

        public DispatcherTimer ErrorTipTimer = new DispatcherTimer();
        public DispatcherTimer BottomErrorTipTimer = new DispatcherTimer();
        private bool isBottomErrorTip;
        public bool IsBottomErrorpTip
        {
            get { return isBottomErrorTip; }
            set
            {
                isBottomErrorTip = value;
                RaisePropertyChanged("IsBottomErrorpTip");
            }
        }
        private bool isErrorTip;
        public bool IsErrorpTip
        {
            get { return isErrorTip; }
            set
            {
                isErrorTip = value;
                RaisePropertyChanged("IsErrorpTip");
            }
        }
        private string messageTip;
        public string MessageTip
        {
            get { return messageTip; }
            set
            {
                messageTip = value;
                RaisePropertyChanged("MessageTip");
            }
        }
        private System.Windows.Media.Color tipColor = System.Windows.Media.Colors.Black;
        public System.Windows.Media.Color TipColor
        {
            get { return tipColor; }
            set
            {
                tipColor = value;
                RaisePropertyChanged("TipColor");
            }
        }

        public ICommand CloseCommand { get; set; }
        public ICommand DrogCommand { get; set; }

        /// <summary>
        /// Stop followed by Start restarts the interval, so a second message within three seconds
        /// stays up for a full three seconds after the latest call.
        /// </summary>
        public void StartErrorTipTimer(string message, System.Windows.Media.Color color)
        {
            IsErrorpTip = true;
            MessageTip = message;
            TipColor = color;
            ErrorTipTimer.Stop();
            ErrorTipTimer.Start();
        }

        /// <summary>
        /// Acts as a one-shot: it stops itself, then clears the message and returns the color to
        /// black along with hiding the tip.
        /// </summary>
        private void ErrorTipTimer_Tick(object sender, EventArgs e)
        {
            ErrorTipTimer.Stop();
            TipColor = System.Windows.Media.Colors.Black;
            MessageTip = string.Empty;
            IsErrorpTip = false;
        }

        /// <summary>
        /// Restarting the timer keeps the bottom tip visible until three seconds after the most
        /// recent call.
        /// </summary>
        public void StartBottomErrorTipTimer()
        {
            IsBottomErrorpTip = true;
            BottomErrorTipTimer.Stop();
            BottomErrorTipTimer.Start();
        }

        private void BottomErrorTipTimer_Tick(object sender, EventArgs e)
        {
            // Stops itself, so the bottom tip stays hidden until StartBottomErrorTipTimer runs
            // again.
            BottomErrorTipTimer.Stop();
            IsBottomErrorpTip = false;
        }
    }
}
