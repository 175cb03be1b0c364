/*
 * Reports an invitation result. On a new thread it logs the inputs, maps errInfo to a
 * RoomInviteeStatus result code, converts suc with Convert.ToBoolean and publishes
 * CONF_InviteResultEventArg for the number, then logs again.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Helpers;
using RendaLia.Struct;
using RendaLia.Enums;


namespace RendaLia.Services
{
    class OnInvite_CallBack
    {
        public static Struct.OnInvite Invite = (number, suc, errInfo) =>
        {
            Thread t = new Thread(() =>
            {
                LogHelper.LogInfo("answer_invite_room Begin:" + number+" "+suc+" "+errInfo);

                // ResultCode comes from the text in errInfo; ReturnCode carries the success flag.
                CONF_InviteResultEventArg item = new CONF_InviteResultEventArg { ResultCode = RoomInviteeStatus.StringToRoomInviteResultMemberStatusEnum(errInfo), ReturnCode = Convert.ToBoolean(suc), Number = number };

                EventAggregator<CONF_InviteResultEventArg>.Instance.Publish(null, item);
                LogHelper.LogInfo("answer_invite_room End:");
            });
            t.Start();
        };

    }
}
