/*
 * Handles an invitee leaving the invite list through refusal or timeout. On a new thread the local
 * user's own number is ignored. Any other number is removed from the conference member info, and a
 * single-entry CONF_InviteRefuseByOtherEventArg is published with the reason.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Collections.Generic;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Struct;
using RendaLia.Enums;
using System.Threading;


namespace RendaLia.Services
{
    class OnInviteeRemove_CallBack
    {
        /// <summary>
        /// 拒绝，请注意判断是不是自己拒绝了
        /// 超时也会走这个回调
        /// type 1拒绝，2超时未接听
        /// </summary>
        public static Struct.OnInviteeRemove InviteeRemove = (number, type) =>
        {

            Thread t = new Thread(() =>
            {
                // Returning here skips both the removal and the event for the local user.
                if (number == RendaLiaDAL.m_number)//是自己
                {
                    return;
                }

                //每次拨打出去人员数据都会被清空，所以不需要进行数据库的删除
                RendaLiaDAL.RemoveConfMemberInfo(number);

                //这里通过type判断是拒绝还是超时
                RoomInviteRefuseReasonEnum reason = RoomInviteRefuseReasonEnum.REFUSE;
                // REFUSE is the default, so an unrecognised type is reported as a refusal; only
                // INVITEE_REMOVE_TIMEOUT yields TIMEOUT.
                switch (type)
                {
                    case INVITEE_REMOVE_TYPE.INVITEE_REMOVE_REFUSE:
                        reason = RoomInviteRefuseReasonEnum.REFUSE;
                        break;
                    case INVITEE_REMOVE_TYPE.INVITEE_REMOVE_TIMEOUT:
                        reason = RoomInviteRefuseReasonEnum.TIMEOUT;
                        break;
                    default:
                        break;
                }

                //根据reason判定提示的内容
                EventAggregator<CONF_InviteRefuseByOtherEventArg>.Instance.Publish(null, new CONF_InviteRefuseByOtherEventArg { Invitees = new List<string>() { number }, Reason = reason });
            });
            t.Start();

        };

    }
}
