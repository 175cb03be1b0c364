/*
 * Drives the settings window from static handlers. It fills the six-item side menu, maps the
 * selected menu index to the page control shown, and writes the audio page's options into the
 * current user info when the user leaves that page or closes the window. The shared CurrentIndex
 * field remembers which page was shown last, so SelectionChanged and CloseCommand can save that
 * page before switching or closing. When a VideoView or ShareView window exists, the menu is cut
 * down to the audio page alone. LoadedCommand also fetches the stored user setting and fills the
 * conference page's number, room name and password.
 */
using MToolkit.Log;
using System;
using System.Collections.ObjectModel;
using System.Security.Cryptography;
using System.Windows;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;

namespace NorriNor.ViewModels.Services
{
    public class SettingViewModelService
    {
        /// <summary>
        /// Index of the page shown before the current selection change. A value of 0 means there is
        /// nothing to save, since Save does nothing for index 0. It is reset to 0 on close.
        /// </summary>
        private static int CurrentIndex = 0;

        public static void TitleBarMouseDown()
        {
            WindowOprHelper.MoveWindow("SettingView");
        }

        public static void CloseCommand()
        {
            var vm = ViewModelLocator.GetInstance().SystemSettingVM;
            // In a call the audio page sits at index 0, so CurrentIndex stays 0 and the first
            // branch is skipped. The else branch saves audio for that case instead.
            if (CurrentIndex != 0)
            {
                Save(CurrentIndex);
            }
            else
            {
                if (WindowOprHelper.IsExist("VideoView") || WindowOprHelper.IsExist("ShareView"))
                {
                    saveAudio();
                }

            }
            // Both values are reset so the next open starts from the first page.
            CurrentIndex = 0;
            vm.SelectMenuIndex = 0;
            WindowOprHelper.CloseWindow("SettingView");
        }

        public async static void LoadedCommand()
        {
            var vm = ViewModelLocator.GetInstance().SystemSettingVM;
            LoadMenu(vm);
            // A value of -1 means no item is selected, so the first page is used.
            if (vm.SelectMenuIndex == -1)
            {
                vm.SelectMenuIndex = 0;
            }
            var index = vm.SelectMenuIndex;
            switch (index)
            {
                case 0:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("PersonalDataView");
                    break;
                case 1:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("CommonSettingView");
                    break;
                case 2:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("ConferenceSettingView");
                    break;
                case 3:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("AudioSettingView");
                    break;
                case 4:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("VideoSettingView");
                    break;
                case 5:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("AboutView");
                    break;
            }
            // The removals run from the highest index down so that each removal leaves the later
            // targets' indices unchanged. Of items 0 to 5, only the former index 3 (the audio
            // page) remains, now at index 0.
            if (WindowOprHelper.IsExist("VideoView") || WindowOprHelper.IsExist("ShareView"))
            {
                vm.MenuModels.RemoveAt(5);

                vm.MenuModels.RemoveAt(4);

                vm.MenuModels.RemoveAt(2);

                vm.MenuModels.RemoveAt(1);

                vm.MenuModels.RemoveAt(0);
                vm.SelectMenuIndex = 0;
                vm.SelectUctrol = WindowOprHelper.GetUserControl("AudioSettingView");
            }

            // Records the shown page so the next selection change or close knows what to save.
            CurrentIndex = vm.SelectMenuIndex;

            ConferenceSettingViewModel vmCon = ViewModelLocator.GetInstance().ConferenceSettingVM;
            var setting = await NorriNor.Services.RendaLia.GetUserSetting(CommonKey.MyInfo, UserInfoDPLService.Jid);
            // When the fetch returns null, the error is logged and the user info keeps its earlier
            // passwords and room name.
            if (setting != null)
            {
                UserInfoDPLService.GetCurrentInfoModel().JoinPwd = setting.joinPsw;
                UserInfoDPLService.GetCurrentInfoModel().HostPwd = setting.hostPsw;
                UserInfoDPLService.GetCurrentInfoModel().RoomName = setting.roomName;
                ConferenceSettingViewModelService.OldPwd = setting.joinPsw;
                vmCon.IsneedPwd = string.IsNullOrEmpty(setting.joinPsw) ? false : true;
            }
            else
                LogHelper.LogError($"Load UserSettingErr");

            vmCon.MyNumber = UserInfoDPLService.GetCurrentInfoModel().Number;
            vmCon.MyRoomName = UserInfoDPLService.GetCurrentInfoModel().NickName + ResourceHelper.LoadLanFromKey("Conference_DefaultRoomName");

            // With no join password, a random password is offered only while needRandomPwd is set.
            // Clearing the flag keeps that value across later loads instead of drawing a new one.
            if (string.IsNullOrEmpty(UserInfoDPLService.GetCurrentInfoModel().JoinPwd))
            {
                if (ConferenceSettingViewModelService.needRandomPwd)
                {
                    vmCon.ConferencePwd = NextRandomInt(1000, 9999).ToString();
                    ConferenceSettingViewModelService.needRandomPwd = false;
                }
                UserInfoDPLService.GetCurrentInfoModel().IsNeedRoomPWD = false;
            }
            else
            {
                vmCon.ConferencePwd = UserInfoDPLService.GetCurrentInfoModel().JoinPwd;
                UserInfoDPLService.GetCurrentInfoModel().IsNeedRoomPWD = true;
            }
        }

        public static void ChangeSelectedIndex(int index)
        {
            var vm = ViewModelLocator.GetInstance().SystemSettingVM;
            vm.SelectMenuIndex = index;
        }

        /// <summary>
        /// Replaces the collection rather than clearing it, so items removed during an earlier
        /// in-call load come back. The item order fixes the indices 0 to 5 that LoadedCommand,
        /// SelectionChanged and Save switch on.
        /// </summary>
        public static void LoadMenu(SettingViewModel vm)
        {
            vm.MenuModels = new ObservableCollection<SettingMenuModel>();

            vm.MenuModels.Add(new SettingMenuModel()
            {
                Name = ResourceHelper.LoadLanFromKey("SettingView_PersonalSetting"),
                SourceKey = "SettingViewPersonal"
            });

            vm.MenuModels.Add(new SettingMenuModel()
            {
                Name = ResourceHelper.LoadLanFromKey("SettingView_CommenSetting"),
                SourceKey = "SettingViewComon"
            });
            vm.MenuModels.Add(new SettingMenuModel()
            {
                Name = ResourceHelper.LoadLanFromKey("SettingView_ConferenceSetting"),
                SourceKey = "SettingViewConference"
            });
            vm.MenuModels.Add(new SettingMenuModel()
            {
                Name = ResourceHelper.LoadLanFromKey("SettingView_AudioSetting"),
                SourceKey = "SettingViewAudio"
            });
            vm.MenuModels.Add(new SettingMenuModel()
            {
                Name = ResourceHelper.LoadLanFromKey("SettingView_VideoSetting"),
                SourceKey = "SettingViewVideo"
            });
            vm.MenuModels.Add(new SettingMenuModel()
            {
                Name = ResourceHelper.LoadLanFromKey("SettingView_About"),
                SourceKey = "SettingViewAbout"
            });
        }

        public static void SelectionChanged()
        {
            var vm = ViewModelLocator.GetInstance().SystemSettingVM;
            // Saves the page being left, using the index stored before this change, because
            // SelectMenuIndex already holds the new one.
            if (CurrentIndex != 0)
            {
                Save(CurrentIndex);
            }
            switch (vm.SelectMenuIndex)
            {
                case 0:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("PersonalDataView");
                    break;
                case 1:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("CommonSettingView");
                    break;
                case 2:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("ConferenceSettingView");
                    break;
                case 3:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("AudioSettingView");
                    break;
                case 4:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("VideoSettingView");
                    break;
                case 5:
                    vm.SelectUctrol = WindowOprHelper.GetUserControl("AboutView");
                    break;
            }
            // In a call the menu holds only the audio page (LoadMenu removed the others), so its
            // index 0 is the audio page.
            if (WindowOprHelper.IsExist("VideoView") || WindowOprHelper.IsExist("ShareView"))
            {
                vm.SelectUctrol = WindowOprHelper.GetUserControl("AudioSettingView");
            }
            CurrentIndex = vm.SelectMenuIndex;
        }

        private static void Save(int index)
        {
            // Only index 3, the audio page, writes anything. The other cases do nothing.
            switch (index)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    saveAudio();
                    break;
                case 4:
                    break;
            }
        }

        //打开sdk日志按钮
        public static void OpenSdkLog()
        {
            Visibility isLog = ViewModelLocator.GetInstance().CommonSettingVM.SdklogVisibility;
            // Any value other than Collapsed, including Hidden, switches to Collapsed.
            if (isLog == Visibility.Collapsed)
            {
                ViewModelLocator.GetInstance().CommonSettingVM.SdklogVisibility = Visibility.Visible;
            }
            else
            {
                ViewModelLocator.GetInstance().CommonSettingVM.SdklogVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns a uniform integer in [minValue, maxValue) from a cryptographic generator, using
        /// rejection sampling. It requires maxValue &gt; minValue, because equal bounds make range
        /// 0 and the modulo then throws. Example for (1000, 9999): range is 8999 and uint.MaxValue
        /// % 8999 = 5566, so limit = 4294961729 = 8999 × 477271. Draws at or above limit are
        /// retried, which leaves each remainder exactly 477271 ways to occur, and the result falls
        /// in 1000 to 9998.
        /// </summary>
        private static int NextRandomInt(int minValue, int maxValue)
        {
            uint range = (uint)(maxValue - minValue);
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            byte[] buffer = new byte[4];
            uint value;
            using (var rng = RandomNumberGenerator.Create())
            {
                do
                {
                    rng.GetBytes(buffer);
                    value = BitConverter.ToUInt32(buffer, 0);
                } while (value >= limit);
            }
            return (int)(minValue + value % range);
        }

        /// <summary>
        /// Copies the audio page's two toggles into the current user info. The callers decide when,
        /// so the values are kept only when the user leaves the audio page or closes the window.
        /// </summary>
        private static void saveAudio()
        {
            var vm = ViewModelLocator.GetInstance().AudioSettingVM;
            UserInfoDPLService.GetCurrentInfoModel().IsAutoAdjustMic = vm.AutoAdjustMic;
            UserInfoDPLService.GetCurrentInfoModel().IsMicNoiseCancellation = vm.IsMicNoiseCancellation;
        }
    }
}
