/*
 * On a new thread, logs the received dayValidity and passes the info to
 * RendaLiaDAL.UpdateMemberInfo. It then publishes an event built from RendaLiaDAL.MemberInfo, with
 * "MemberInfo" as the first Publish argument where the other callbacks pass null.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnMemberInfo_CallBack
    {
        /// <summary>
        /// 查询个人信息
        /// </summary>
        public static Struct.OnMemberInfo MemberInfo = (info) =>
        {
            Thread t = new Thread(() =>
            {
                LogHelper.LogInfo("Load Member Info" + info.dayValidity);

                RendaLiaDAL.UpdateMemberInfo(info);


                EventAggregator<Base_UserInfoEventArg>.Instance.Publish("MemberInfo", RendaLiaDAL.MemberInfo.CreateMemberInfoEventArg());
            });
            t.Start();

        };
    }
}
