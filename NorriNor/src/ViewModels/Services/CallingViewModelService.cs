/*
 * Drives the outgoing video-call window. On load it clears the answered flag, fills the name and
 * number info, sends the call request, saves a call record and starts a 30-second no-answer timer.
 * If the timer fires first, a "not answered" tip appears on the main view and the window closes.
 * Closing while unanswered hangs up and marks the hang-up as made by this side.
 */
using CallService;
using System;
using System.Windows;
using NorriNor.Controls.Base;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels;

namespace NorriNor.ViewModels.Services
{
    class CallingViewModelService
    {
        public static void WinLoad()
        {
            CallingViewModel viewModel = ViewModelLocator.GetInstance().CallingVM;
            if (viewModel == null) return;
            viewModel.IsAnswer = false;
            viewModel.CallingName = CallingInfoService.GetName();
            viewModel.CallConModel = CallingInfoService.GetCallNumInfo();

            //发送请求
            VideoCallService.VideoCall(CallingInfoService.GetNumber(),UserInfoDPLService.GetCurrentInfoModel().IconPath);
            //保存通话记录
            CallRecordDPLService.SaveCallRecord("VideoCall", viewModel.CallingName, CallingInfoService.GetNumber(), SoftwareInfoModel.Instance.GetSysConfigUrl);
            viewModel.NoAnswerTimer.Interval = TimeSpan.FromSeconds(30);
            // Removing before adding keeps exactly one handler on the timer even when WinLoad runs
            // several times.
            viewModel.NoAnswerTimer.Tick -= NoAnswerTimer_Tick;
            viewModel.NoAnswerTimer.Tick += NoAnswerTimer_Tick;
            viewModel.NoAnswerTimer.Start();
        }

        static void NoAnswerTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so the no-answer handling runs once per WinLoad.
            ViewModelLocator.GetInstance().CallingVM.NoAnswerTimer.Stop();
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ViewModelLocator.GetInstance().MainVM.FadeTipText = ResourceHelper.LoadLanFromKey("CallingView_UserNotAnswered");
                ViewModelLocator.GetInstance().MainVM.FadeTipVisibility = Visibility.Visible;
            }));
            WinClosed();
        }

        public static void WinClosed()
        {
            CallingViewModel viewModel = ViewModelLocator.GetInstance().CallingVM;

            // Only an unanswered call is hung up here; once IsAnswer is set, closing only closes
            // the window.
            if (!viewModel.IsAnswer)
            {
                ViewModelLocator.GetInstance().VideoVM.isHungUpBySelf = true;
                VideoCallService.VideoHungup();
            }

            WindowOprHelper.CloseWindow("CallingView");
        }

        public static void MouseLeftButtonDown()
        {
            WindowOprHelper.MoveWindow("CallingView");
        }
    }
}
