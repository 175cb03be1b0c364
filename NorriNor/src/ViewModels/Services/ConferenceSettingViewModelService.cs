/*
 * Saves the join password setting and then refreshes the cached user profile. PwsLostFocus, which
 * CloseJoinPwd and MouseDown also call, sends the password through RendaLia.EditUserSettingAsync.
 * If that succeeds, it shows the tip, leaves edit mode and starts ReLoadPersonData.
 * ReLoadPersonData copies the nickname, the join and host passwords and the room name from the
 * server into the main view and the current user info.
 */
using System;
using System.Windows;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using IxbeTor.Models;

namespace NorriNor.ViewModels.Services
{
    public class ConferenceSettingViewModelService
    {
        public static bool needRandomPwd = true;
        /// <summary>
        /// Join password as last read from the server by ReLoadPersonData.
        /// </summary>
        public static string OldPwd = "";

        public static void Loaded()
        {
            ConferenceSettingViewModel vm = ViewModelLocator.GetInstance().ConferenceSettingVM;
            vm.IsEditing = false;
        }

        // 可随机输入的文本框失去焦点
        public static async void PwsLostFocus()
        {
            ConferenceSettingViewModel vm = ViewModelLocator.GetInstance().ConferenceSettingVM;

            // With IsneedPwd off, an empty string is sent instead of the text in the box.
            var pwd = vm.IsneedPwd ? vm.ConferencePwd : "";

            bool res = await NorriNor.Services.RendaLia.EditUserSettingAsync(CommonKey.MyIfSet, null, null, pwd, "", UserInfoDPLService.Jid);
            // On failure, edit mode and the tip are left exactly as they were.
            if (!res) return;

            vm.PwsUnvaliedTipVisibility = Visibility.Visible;
            vm.IsEditing = false;
            // Not awaited, so this method ends before the profile is refreshed.
            ReLoadPersonData();
        }


        /// <summary>
        /// 关闭加入会议密码
        /// </summary>
        public static void CloseJoinPwd()
        {
            PwsLostFocus();
        }

        // 重新请求用户数据
        private static async void ReLoadPersonData()
        {
            var model = await NorriNor.Services.RendaLia.GetUserSetting(CommonKey.MyInfo, UserInfoDPLService.Jid);

            // A null reply is only logged; the cached profile and OldPwd keep their old values.
            if (model == null)
            {
                MToolkit.Log.LogHelper.LogError("Load Personinfo ERR");
            }

            if (model != null)
            {
                MainViewModel mainView = ViewModelLocator.GetInstance().MainVM;
                mainView.UserName = model.nickName;
                UserInfoDPLService.GetCurrentInfoModel().NickName = model.nickName;
                UserInfoDPLService.GetCurrentInfoModel().JoinPwd = model.joinPsw;
                UserInfoDPLService.GetCurrentInfoModel().HostPwd = model.hostPsw;
                UserInfoDPLService.GetCurrentInfoModel().RoomName = model.roomName;

                OldPwd = model.joinPsw;
            }
        }

        public static void MouseDown()
        {
            PwsLostFocus();
        }
    }
}
