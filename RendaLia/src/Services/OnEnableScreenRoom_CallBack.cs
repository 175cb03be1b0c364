/*
 * Handles the screen-room result. Work starts only on success: a new thread publishes
 * Base_ScreenRoomEventArgs and, during a conference, also asks for the member list to be
 * reordered.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnEnableScreenRoom_CallBack
    {
        public static OnEnableScreenRoom EnableScreenRoom = (suc) =>
        {
            bool isSucess = suc;

            // A false result returns at once with no thread and no event, so IsSucess is true
            // whenever it is published.
            if (isSucess)
            {
                Thread t = new Thread(new ThreadStart(() =>
                {
                    EventAggregator<Base_ScreenRoomEventArgs>.Instance.Publish(null, new Base_ScreenRoomEventArgs { IsSucess = isSucess });
                    //会议状态下我给主持人发一消息，让主持人重新排序，以免锁屏以后会议人员切换重排序会出问题
                    if (RendaLiaDAL.m_is_confere)
                    {
                        EventAggregator<CONF_NeedOrderMemberList>.Instance.Publish(null, new CONF_NeedOrderMemberList { NeedOrder = true });
                    }
                }));
                t.Start();
            }
        };
    }
}
