/*
 * Turns a room invitation into a CONF_IncomingEventArg on a background thread, after setting
 * RendaLiaDAL's flags to a video conference in which this client is not host.
 */
using System;
using System.Linq;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System.Threading;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnRoomIncoming_CallBack
    {
        public static OnRoomIncoming RoomIncoming = (RoomIncoming info) =>
        {
            Thread t = new Thread(() =>
            {
                LogHelper.LogInfo("OnRoomIncoming-----inviter" +info.inviter+"--roomId"+info.roomId +"--roomName"+info.roomName+"--existUser"+info.userExist);
                // userExist is split on commas; for example "a,b" gives two entries, while an
                // empty string gives one empty entry.
                string[] existUserList = info.userExist.Split(',');
                // The flags are set before the publish, so handlers of the event see the new
                // state; RoomMode is always "video", matching m_is_audio = false.
                RendaLiaDAL.m_is_confere = true;
                RendaLiaDAL.m_is_audio = false;
                RendaLiaDAL.m_is_confere_host = false;
                EventAggregator<CONF_IncomingEventArg>.Instance.Publish(null,
                    new CONF_IncomingEventArg() { Inviter = info.inviter, RoomId = info.roomId, RoomName = info.roomName, RoomMode = "video", Participants_exist = existUserList.ToList()});
            });
            t.Start();
        };
    }
}
