/*
 * Handles co-host changes on a new thread. The member with the given number is looked up. If it is
 * found, its IDType becomes ROOM_ID_COHOST when setting is true or ROOM_ID_PUBLISHER when false,
 * all members are updated and a room message names the change. A member-list reorder request
 * follows in every case.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using RendaLia.Enums;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnCohostChanged_CallBack
    {
        /// <summary>
        /// 副主持人切换回调
        /// </summary>
        public static OnCohostChanged CohostChanged = (setting, number) =>
        {

            Thread t = new Thread(() =>
            {
                if (setting)
                {
                    //被设置为副主持人
                    RoomMemberInfoModel model = RendaLiaDAL.FindRoomMemberInfoModel((x) => x.Number == number);
                    if (model != null)
                    {
                        model.IDType = IDTypeEnum.ROOM_ID_COHOST;
                        RendaLiaDAL.UpdateAllMember(true);
                        EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null, new CONF_RoomMessageEventArg { Number = number, MessageEnum = RoomMessageEnum.BE_SET_COHOST });
                    }
                }
                else
                {
                    //主持人权限被回收
                    RoomMemberInfoModel model = RendaLiaDAL.FindRoomMemberInfoModel((x) => x.Number == number);
                    if (model != null)
                    {
                        model.IDType = IDTypeEnum.ROOM_ID_PUBLISHER;
                        RendaLiaDAL.UpdateAllMember(true);
                        EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null, new CONF_RoomMessageEventArg { Number = number, MessageEnum = RoomMessageEnum.BE_CANCLE_COHOST });
                    }
                }

                //排序
                EventAggregator<CONF_NeedOrderMemberList>.Instance.Publish(null, new CONF_NeedOrderMemberList { NeedOrder = true });
            });
            t.Start();
        };
    }
}
