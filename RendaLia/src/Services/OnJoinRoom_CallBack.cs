/*
 * Handles the join-room result. The native room status is copied into a RoomStatus only on success
 * or a password error. A new thread then takes one of two paths. On success it starts call timing,
 * stores the room details in RendaLiaDAL, marks the conference active and publishes a successful
 * CONF_JoinRoomResultEventArg. On failure it maps the error to a reason and publishes a failed
 * result.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Runtime.InteropServices;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Models.Internal;
using RendaLia.Struct;
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnJoinRoom_CallBack
    {
        public static OnJoinRoom JoinRoom = (suc, err, status) =>
        {

            LogHelper.LogInfo("JoinRoomResult---");
            // When nothing is copied from the pointer, room keeps this freshly constructed value,
            // so a failure other than a password error publishes its default roomPwd and roomId.
            RoomStatus room = new RoomStatus();

            if (err == ROOM_ERROR.ROOM_ERROR_PASSWORD || suc == true)
            {
                // Copied on the calling thread before the worker starts, so the worker reads only
                // the managed RoomStatus.
                room = (RoomStatus)Marshal.PtrToStructure(status, typeof(RoomStatus));
            }

            Thread t = new Thread(() =>
            {
                // The call timer starts before the room fields are stored and the success event is
                // published.
                if (suc)
                {
                    //会话计时开启
                    CallTimeUpdateTimerService.StartTimer();
                    RendaLiaDAL.m_confere_maxwin = room.maxWin;
                    RendaLiaDAL.m_roomId = room.roomId;
                    RendaLiaDAL.m_confere_present = room.presenter;
                    RendaLiaDAL.m_confere_maxwin = room.maxWin;
                    RendaLiaDAL.m_RoomName = room.roomName;
                    RendaLiaDAL.m_confere_host = room.host;
                    RendaLiaDAL.m_confere_cohost = room.cohost;
                    RendaLiaDAL.m_confere_creator = room.creator;
                    // m_is_confere steers the device-change and screen-room callbacks into their
                    // conference paths.
                    RendaLiaDAL.m_is_confere = true;//这个的作用比较重要
                    LogHelper.LogInfo("JoinRoomResult---m_is_confere:" + RendaLiaDAL.m_is_confere);

                    int test;
                    string newPassword = string.Empty;
                    // Only a password that parses as an int is kept: "123456" and "-12" pass,
                    // while "abc", an empty or null value, or "12345678901" (beyond int range)
                    // become an empty string.
                    if (int.TryParse(room.roomPwd, out test))
                    {
                        newPassword = room.roomPwd;
                    }
                    else
                    {
                        newPassword = "";
                    }

                    // IsDesktop comes from RendaLiaDAL.m_is_screen rather than from the room
                    // status.
                    EventAggregator<EventHandlers.CONF_JoinRoomResultEventArg>.Instance.Publish(null, new EventHandlers.CONF_JoinRoomResultEventArg { Result = true, IsP2pToConference = false, RoomId = room.roomId, CanshowVideo = room.pageAbility, IsDesktop = RendaLiaDAL.m_is_screen, RoomName = room.roomName, RoomPassword = newPassword, RoomMode = room.roomMode, roomMaxCount = room.roomMaxCount, RoomPublisherMaxCount = room.roomPublisherMaxCount, Creator = room.creator, PresenterNum = room.presenter, HostNumber = room.host, CoHost = room.cohost, MaxWinNumber = room.maxWin, CreateTime = room.createTime, RoomTheme = room.roomSubject, IsScreening = room.isScreening, JoinLock = room.joinLock });
                }
                else
                {
                    // roomNotExists is the default, so ROOM_ERROR_NONE and any unlisted error are
                    // reported as a missing room.
                    JoinRoomFailedReasonEnum reason = JoinRoomFailedReasonEnum.roomNotExists;
                    switch (err)
                    {
                        case ROOM_ERROR.ROOM_ERROR_NONE:

                            break;
                        // ROOM_ERROR_NO_ACCESS and ROOM_ERROR_JOIN_LOCK both map to joinLock.
                        case ROOM_ERROR.ROOM_ERROR_NO_ACCESS:
                            reason = JoinRoomFailedReasonEnum.joinLock;
                            break;
                        case ROOM_ERROR.ROOM_ERROR_SERVER_BUSY:
                            reason = JoinRoomFailedReasonEnum.kms_busy;
                            break;
                        case ROOM_ERROR.ROOM_ERROR_NOT_EXISTS:
                            reason = JoinRoomFailedReasonEnum.roomNotExists;
                            break;
                        case ROOM_ERROR.ROOM_ERROR_PASSWORD:
                            reason = JoinRoomFailedReasonEnum.password_error;
                            break;
                        case ROOM_ERROR.ROOM_ERROR_FULL:
                            reason = JoinRoomFailedReasonEnum.roomUserFull;
                            break;
                        case ROOM_ERROR.ROOM_ERROR_REJOIN:
                            reason = JoinRoomFailedReasonEnum.doubleConfere;
                            break;
                        case ROOM_ERROR.ROOM_ERROR_BY_OTHER:
                            reason = JoinRoomFailedReasonEnum.acceptByOther;
                            break;
                        case ROOM_ERROR.ROOM_ERROR_JOIN_LOCK:
                            reason = JoinRoomFailedReasonEnum.joinLock;
                            break;
                        case ROOM_ERROR.ROOM_ERROR_UNKNOWN:
                            reason = JoinRoomFailedReasonEnum.unknown_error;
                            break;
                        default:
                            break;
                    }

                    // Room holds copied data here only on a password error; the password is passed
                    // as received, without the numeric check used on success.
                    EventAggregator<EventHandlers.CONF_JoinRoomResultEventArg>.Instance.Publish(null, new EventHandlers.CONF_JoinRoomResultEventArg { Result = false, IsP2pToConference = false, FailedReason = reason, RoomPassword = room.roomPwd, RoomId = room.roomId });
                }

                
            });
            t.Start();

            
        };
    }
}
