/*
 * Manages the waiting window shown while a conference join is in progress, using a 30-second
 * DispatcherTimer on the joining view model as a timeout. WinLoad clears IsCancel and starts the
 * timer. If the timer fires before the window closes, the join counts as failed: video data is
 * cleared, the conference is left, the joining and video windows close and a network-error notice
 * is shown. Close runs the same teardown when the user cancels but shows no notice, and WinClosed
 * stops and detaches the timer.
 */
using System;
using System.Windows;
using CallService;
using NorriNor.Controls.Base;
using NorriNor.Helpers;
using MToolkit.Log;

namespace NorriNor.ViewModels.Services
{ 
    public class JoiningRoomViewModelService
    {
        public static void Close()
        {
            VideoViewModelService.ClearData(ViewModelLocator.GetInstance().VideoVM);
            // In both Close and the timeout path, IsCancel is set before LeaveConference is
            // called.
            ViewModelLocator.GetInstance().JoiningRoomVm.IsCancel = true;
            LogHelper.LogInfo("JoiningView---Invoke Hang_UP");
            ConferenceService.LeaveConference();
            LogHelper.LogInfo("JoiningView---Invoke Hang_UP_END");
            if (ViewModelLocator.GetInstance().JoiningRoomVm.Joinroomtimer != null)
            {
                ViewModelLocator.GetInstance().JoiningRoomVm.Joinroomtimer.Stop();
            }
            WindowOprHelper.CloseWindow("JoiningRoomView");
        }
        public static void WinClosed()
        {
            var vm = ViewModelLocator.GetInstance().JoiningRoomVm;
            if (vm.Joinroomtimer != null)
            {
              
                vm.Joinroomtimer.Stop();
                // Unsubscribing the static handler means the next WinLoad attaches the only Tick
                // handler, on a new timer.
                vm.Joinroomtimer.Tick -= Joinroomtimer_Tick;
                vm.Joinroomtimer = null;
                LogHelper.LogInfo("JoiningView---Closed 销毁定时器");
            }
        }
        public static  void WinLoad() {
            var vm = ViewModelLocator.GetInstance().JoiningRoomVm;
            // A new join: an earlier one given up no longer counts.
            vm.IsCancel = false;
            LogHelper.LogInfo("Joining Room Tip:" + vm.JoinTip);
            vm.Joinroomtimer = null;
            vm.Joinroomtimer = new System.Windows.Threading.DispatcherTimer();
            // The whole wait before giving up is this one 30-second interval.
            vm.Joinroomtimer.Interval = TimeSpan.FromSeconds(30);
            vm.Joinroomtimer.Tick += Joinroomtimer_Tick;
            vm.Joinroomtimer.Start();
        }
        private static  void Joinroomtimer_Tick(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
            VideoViewModelService.ClearData(ViewModelLocator.GetInstance().VideoVM);
                ViewModelLocator.GetInstance().JoiningRoomVm.IsCancel = true;
                LogHelper.LogInfo("JoiningView---timer_Tick Hang_UP");
                ConferenceService.LeaveConference();
                LogHelper.LogInfo("JoiningView---timer_Tick Hang_UP_END");
                WindowOprHelper.CloseWindow("JoiningRoomView");

            WindowOprHelper.CloseWindow("VideoView");
                NorriNor.Controls.Base.NoticeView notice = new NoticeView(ResourceHelper.LoadLanFromKey("VideoView_NetErrAndTryAgainTip"));
                // ShowDialog blocks until the notice is closed, and only then is the timer
                // stopped; the null-conditional call covers a timer that WinClosed has already
                // cleared.
                notice.ShowDialog();
            ViewModelLocator.GetInstance().JoiningRoomVm.Joinroomtimer?.Stop();
            });
        }
    }
}
