/*
 * Drives the incoming-call popup for both one-to-one calls and conference invites, reading and
 * writing the shared IncomingViewModel and VideoViewModel held by ViewModelLocator. WinLoad
 * prepares the popup: ringtone path, a one-minute timeout timer, bottom-right placement and
 * caption text. The popup then ends by one of several paths: VideoAnswerCall accepts, RejectCall
 * or WinClosed declines, Timer_Tick declines after the timeout, and CONF_RoomClosedEvent reacts to
 * the room closing. Each of these paths closes the IncomingView window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using NorriNor.Controls.Base;
using NorriNor.Enums;
using NorriNor.Helpers;
using CallService;
using NorriNor.Models;
using NorriNor.Models.Conference;
using NorriNor.Services;



namespace NorriNor.ViewModels.Services
{
    internal class IncomingViewModelService
    {
       


        public static void WinLoad()
        {
            IncomingViewModel dataContext = ViewModelLocator.GetInstance().IncomingVM;

            dataContext.MusicPath = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\music\\audio_call.wav");

            // The timer lives on the view model and is created only once, so the Tick handler is
            // attached a single time even if the popup is loaded again.
            if (dataContext.Timer == null)
            {
                dataContext.Timer = new DispatcherTimer();
                // 60000 ms is 60 seconds; if the call is still unanswered at the first tick,
                // Timer_Tick rejects it.
                dataContext.Timer.Interval = TimeSpan.FromMilliseconds(60000);
                dataContext.Timer.Tick += Timer_Tick;
            }
            dataContext.Timer.Start();

            Window view = WindowOprHelper.GetWindow("IncomingView");
            view.WindowStartupLocation = WindowStartupLocation.Manual;
            // Anchors the window to the bottom-right corner of the work area. For example, a
            // 1920×1040 work area and a 400×240 window give left 1520 and top 800.
            double left = SystemParameters.WorkArea.Width - view.Width;
            double top = SystemParameters.WorkArea.Height - view.Height;
            WindowOprHelper.SetWindowPosition("IncomingView", left, top);

            // Conference invites show the room ID as the tip; one-to-one calls show a localized
            // prompt.
            dataContext.InviteTip = dataContext.IsConference ? dataContext.RoomID : ResourceHelper.LoadLanFromKey("CallIncoming_ConfComingTip");

            if (!dataContext.IsConference)
            {

            }
            else
            {
                // The fixed suffix in the room name is swapped for localized default-name text,
                // and the result also becomes the caller name on the popup.
                dataContext.RoomName = dataContext.RoomName.Replace("的云会议", ResourceHelper.LoadLanFromKey("Conference_DefaultRoomName"));
                dataContext.IncomingName = dataContext.RoomName;
                dataContext.Icon = Application.Current.FindResource("InComingConference") as ImageSource;

            }
        }

        public static void CONF_RoomClosedEvent()
        {
            // Runs on the UI thread. The notice is raised from a separate thread that calls back
            // into the dispatcher, so the modal ShowDialog does not hold up the unregister and
            // close steps below.
            Application.Current.Dispatcher.Invoke(new Action(() =>
           {
               System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
               {

                   Application.Current.Dispatcher.Invoke(new Action(() =>
                   {
                       NoticeView win = new NoticeView(ResourceHelper.LoadLanFromKey("CallIncoming_ConferenceDisban"));
                       win.ShowDialog();
                   }));

               }));

               thread.Start();
               UnitEvent();
               WindowOprHelper.CloseWindow("IncomingView");
           }));
        }



        static void Timer_Tick(object sender, EventArgs e)
        {
            // Declines the unanswered call and closes the popup on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    UnitEvent();
                    RejectCall();
                    WindowOprHelper.CloseWindow("IncomingView");
                }));
        }


        public static void WinClosed()
        {
            // Closing the popup counts as declining, so the caller receives a rejection before the
            // window goes.
            RejectCall();
            UnitEvent();
            WindowOprHelper.CloseWindow("IncomingView");
        }

        #region 事件

        /// <summary>
        /// 事件-注销
        /// </summary>
        public static void UnitEvent()
        {
        }
        #endregion

        public static void MouseLeftButtonDown()
        {
            WindowOprHelper.MoveWindow("IncomingView");
        }

        public static void VideoAnswerCall()
        {
            // The member network states are assigned before the branch, so both the one-to-one and
            // the conference views start from the same states.
            ViewModelLocator.GetInstance().VideoVM.MemberStates = MemberNetStateManager.Instance.GetMemberStates();

            var vm = ViewModelLocator.GetInstance().IncomingVM;

            if (!vm.IsConference)//一对一
            {
                var videoVM = ViewModelLocator.GetInstance().VideoVM;
                // If answering fails, the popup is closed and a topmost notice replaces it. The
                // method then returns without building the video view.
                bool r = VideoCallService.VideoAnswer();

                if (!r)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WindowOprHelper.CloseWindow("IncomingView");
                            NoticeView view = new NoticeView(ResourceHelper.LoadLanFromKey("VideoView_NoNetMessageForP2P"), 8);
                            view.Topmost = true;
                            view.Show();
                        }));
                    return;
                }

                videoVM.CurrentShowList.Clear();
                
                var selfInfo = new MemberInfoModel()
                {
                    Number = UserInfoDPLService.UserAccount.Number,
                    NickName = UserInfoDPLService.GetCurrentInfoModel().NickName,
                    AvatarId = UserInfoDPLService.GetCurrentInfoModel().IconPath,
                    Mobile = UserInfoDPLService.GetCurrentInfoModel().Mobile,
                    IsSelf = true
                };

                // With no microphone or no camera present, the self entry starts muted or with
                // video off.
                if (DeviceInfoDPLService.GetMicroPhoneCollection().Count() == 0)
                {
                    selfInfo.IsCloseMic = true;
                }

                if (DeviceInfoDPLService.GetVideoCollection().Count() == 0)
                {
                    selfInfo.IsCloseVideo = true;
                }

                videoVM.CurrentShowList.Add(selfInfo);

                var otherInfo = new MemberInfoModel()
                {
                    Number = vm.CallNumber,
                    NickName = vm.IncomingName,
                    AvatarId = vm.IconPath,
                    Mobile = vm.IncomingName,
                    IsDevice = vm.IsDevice
                };

                videoVM.CurrentShowList.Add(otherInfo);

                foreach (var m in videoVM.CurrentShowList)
                {
                    videoVM.MemberShowInfo.Add(m);
                }

                // The peer fills the large preview and the local user fills the small one. The
                // peer lookup always finds an entry, because otherInfo was just added with
                // vm.CallNumber.
                videoVM.MaxPreviewInfo = videoVM.CurrentShowList.FirstOrDefault(x => x.Number == vm.CallNumber);
                videoVM.MiniPreviewInfo = videoVM.CurrentShowList.FirstOrDefault(x => x.Number == UserInfoDPLService.UserAccount.Number);

                videoVM.CallObjectName = videoVM.MaxPreviewInfo.NickName;
                videoVM.Mode = VideoStyleEnum.SizeChart;

                WindowOprHelper.CreateWindow("VideoView");
                WindowOprHelper.HideWindow("MainView");
                WindowOprHelper.CloseWindow("IncomingView");
            }
            else //会议
            {
                ViewModelLocator.GetInstance().VideoVM.IsConference = true;
                vm.IncomingJoin = true;
                MToolkit.Log.LogHelper.LogInfo("5");
                // Joins the room through both the call service and the conference service, passing
                // the user's nickname and icon to the latter. A joining-progress dialog then
                // replaces the popup.
                CallingInfoService.JoinRoom(vm.RoomID, string.Empty,false,false,false);
                ConferenceService.JoinRoom(vm.RoomID, "", UserInfoDPLService.GetCurrentInfoModel().NickName, UserInfoDPLService.GetCurrentInfoModel().IconPath, true, true, false, false, false, false);                
                WindowOprHelper.CloseWindow("IncomingView");
                WindowOprHelper.CreateDialogWindow("JoiningRoomView");
            }

            UnitEvent();
        }

        /// <summary>
        /// Declines according to call type. A one-to-one call flags the video view model as hung up
        /// by self and sends a peer-to-peer reject; a conference invite is rejected through the
        /// conference service.
        /// </summary>
        public static void RejectCall()
        {
            var vm = ViewModelLocator.GetInstance().IncomingVM;

            if (!vm.IsConference)
            {
                ViewModelLocator.GetInstance().VideoVM.isHungUpBySelf = true;
                VideoCallService.P2PReject();
            }
            else
            {
                ConferenceService.RejectInvite();
            }

            WindowOprHelper.CloseWindow("IncomingView");
        }
    }
}
