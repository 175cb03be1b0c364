/*
 * Backs a calling window with the caller name, number, avatar id, a device flag and the chosen
 * contact, plus a ringtone URI and a no-answer timer. Loading, closing and dragging forward to the
 * static CallingViewModelService. The closing handler itself deregisters the window and stops the
 * timer. The timer is only constructed here: its interval, Tick handler and start, like IsAnswer,
 * are set outside this class.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class CallingViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as an empty string rather than null, unlike the number and avatar id, so a bound
        /// text shows blank before a name is set.
        /// </summary>
        private string callingName = "";

        public string CallingName
        {
            get { return callingName; }
            set { callingName = value; RaisePropertyChanged(nameof(CallingName)); }
        }

        private string callNumber;

        public string CallingNumber
        {
            get { return callNumber; }
            set { callNumber = value; RaisePropertyChanged(nameof(CallingNumber)); }
        }

        private string callingAvaterId;
        /// <summary>
        /// 头像Id
        /// </summary>
        public string CallingAvaterId
        {
            get { return callingAvaterId; }
            set { callingAvaterId = value; RaisePropertyChanged(nameof(CallingAvaterId)); }
        }

        private bool isDevice;

        public bool IsDevice
        {
            get { return isDevice; }
            set { isDevice = value; RaisePropertyChanged(nameof(IsDevice)); }
        }

        /// <summary>
        /// 窗体加载命令
        /// </summary>
        public System.Windows.Input.ICommand LoadedCommand { get; set; }

        /// <summary>
        /// 窗体关闭命令
        /// </summary>
        public System.Windows.Input.ICommand ClosedCommand { get; set; }

        /// <summary>
        /// 鼠标左键按下命令
        /// </summary>
        public System.Windows.Input.ICommand MouseLeftButtonDownCommand { get; set; }

        /// <summary>
        /// 窗体关闭命令
        /// </summary>
        public System.Windows.Input.ICommand WinClosingCommmand { get; set; }

        private System.Uri musicPath;

        public System.Uri MusicPath
        {
            get { return musicPath; }
            set { musicPath = value; RaisePropertyChanged(nameof(MusicPath)); }
        }

        private ContactItemModel callConModel;

        public ContactItemModel CallConModel
        {
            get { return callConModel; }
            set { callConModel = value; RaisePropertyChanged(nameof(CallConModel)); }
        }

        /// <summary>
        /// 响铃超时计时器
        /// </summary>
        public DispatcherTimer NoAnswerTimer { get; set; }

        /// <summary>
        /// 已接听
        /// </summary>
        public bool IsAnswer { get; set; }

        protected override void InitializedAttribute()
        {
            // BaseDirectory is the absolute application folder and usually ends in a separator, so
            // plain concatenation gives an absolute path. The Uri constructor accepts that as a
            // file URI, whereas a relative string would throw.
            MusicPath = new System.Uri(AppDomain.CurrentDomain.BaseDirectory + "music/audio_call.wav");
            // Created with no interval or Tick handler; neither is set anywhere in this class.
            NoAnswerTimer = new DispatcherTimer();
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(WinLoaded);
            // ClosedCommand and WinClosingCommmand are separate. The first runs the service's
            // close logic, the second only cleans up here while the window is closing.
            ClosedCommand = new DelegateCommand<object>(Close);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
            WinClosingCommmand = new DelegateCommand<object>(WinClosing);
        }

        protected override void RegisterLanguageHandle()
        {

        }

        private void WinLoaded(object j)
        {
            CallingViewModelService.WinLoad();
        }

        private void Close(object j)
        {
            CallingViewModelService.WinClosed();
        }

        private void WinMove(object j)
        {
            CallingViewModelService.MouseLeftButtonDown();
        }

        private void WinClosing(object j)
        {
            WindowOprHelper.RemoveWindowInstance("CallingView");
            // Stopping here keeps a pending no-answer tick from firing after the window is gone.
            NoAnswerTimer.Stop();
        }
    }

}
