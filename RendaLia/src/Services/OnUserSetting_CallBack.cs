/*
 * Copies a native UserSetting struct on the calling thread, then on a background thread passes it
 * to UpdateMemberInfo and publishes a Base_UserInfoEventArg built from RendaLiaDAL.MemberInfo,
 * with "UserSetting" as the sender.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using System.Runtime.InteropServices;
using System.Threading;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnUserSetting_CallBack
    {
        public static OnUserSetting UserSetting = (info) =>
        {
            UserSetting model = (UserSetting)Marshal.PtrToStructure(info, typeof(UserSetting));
            Thread t = new Thread(() =>
            {
                LogHelper.LogInfo("Load User Info" + model.mzNumber + "------" + model.name + "------" + model.picUrl);
                RendaLiaDAL.UpdateMemberInfo(model);
                // The event arg is built from MemberInfo after the update call, not directly from
                // the struct.
                EventAggregator<Base_UserInfoEventArg>.Instance.Publish("UserSetting",
                    RendaLiaDAL.MemberInfo.CreateMemberInfoEventArg());
            });
            t.Start();
        };
    }
}
