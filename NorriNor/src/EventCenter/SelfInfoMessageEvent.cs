/*
 * Applies changes to the local user's own profile pushed by the XMPP service. UpDateSelfInfo sends
 * nickname, conference password and avatar changes to setters that update the current user info
 * model and the view models that show them, and other types are ignored.
 */
using NorriNor.Services;
using NorriNor.ViewModels;
using XmppService.EventArgs;

namespace NorriNor.EventCenter
{
    public class SelfInfoMessageEvent
    {
        public static void UpDateSelfInfo(object arg1, SelfInfoChangeEventArg arg2)
        {
            switch (arg2.MessageType)
            {
                case XmppService.XmppEnum.SelfInfoTypeEnum.NickName:
                    UpDateNickName(arg2.Content);
                    break;
                case XmppService.XmppEnum.SelfInfoTypeEnum.ConfPws:
                    UpDateConfPws(arg2.Content);
                    break;
                case XmppService.XmppEnum.SelfInfoTypeEnum.Avator:
                    UpDateAvator(arg2.Content);
                    break;
            }
        }
        static void UpDateNickName(string nickName)
        {
            UserInfoDPLService.GetCurrentInfoModel().NickName = nickName;
            //更改参会人昵称
            UserInfoDPLService.GetCurrentInfoModel().ConfNickName = "";
            // The main view's user name gets the new nickname right after the stored model is
            // changed.
            ViewModelLocator.GetInstance().MainVM.UserName = nickName;
        }

        static void UpDateConfPws(string pws)
        {
            UserInfoDPLService.GetCurrentInfoModel().JoinPwd = pws;
            ConferenceSettingViewModel vm = ViewModelLocator.GetInstance().ConferenceSettingVM;
            // A null or empty password turns the requirement off and leaves ConferencePwd at its
            // previous value.
            if (string.IsNullOrEmpty(pws))
            {
                vm.IsneedPwd = false;
            }
            else
            {
                vm.IsneedPwd = true;
                vm.ConferencePwd = pws;
            }
        }
        /// <summary>
        /// The async void method stores the avatar id at once, and the main view's bitmap is
        /// replaced only after GetIcon completes.
        /// </summary>
        static async void UpDateAvator(string avator)
        {
            UserInfoDPLService.GetCurrentInfoModel().IconPath = avator;
            ViewModelLocator.GetInstance().MainVM.PicBitmapImage = await Services.RendaLia.GetIcon(Consts.CommonKey.GetIconAddress, avator);
        }
    }
}
