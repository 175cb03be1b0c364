/*
 * Handles a room-closed notification on a background thread. Only when the client is in a
 * conference and the closed room id equals m_roomId are the speed-statistics and call-time timers
 * stopped and the call data cleared. CONF_RoomClosedEventArg is published for every closed room
 * either way.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using System.Threading;
using MToolkit.Log;
using MToolKit.MVVM.Framework;

namespace RendaLia.Services
{
    class OnRoomClosed_CallBack
    {
        public static OnRoomClosed RoomClosed = (string room) =>
        {
            Thread t = new Thread(() =>
            {
                LogHelper.LogInfo("RendaLiaDAL.m_is_confere:" + RendaLiaDAL.m_is_confere);
                LogHelper.LogInfo("msg_warn_roomclose.m_roomId:" + room);
                // A close for another room id, or one arriving while m_is_confere is false, skips
                // the teardown but still reaches the publish below.
                if (RendaLiaDAL.m_is_confere && RendaLiaDAL.m_roomId == room)
                {
                    NorriNor.Services.IxvoVo.CallWebSpeedTimerService.StopStatistsTimer();
                    CallTimeUpdateTimerService.StopTimer();
                    LogHelper.LogInfo("RoomClosedMsg---ClearData");
                    RendaLiaDAL.ClearCallData();
                }
                EventAggregator<CONF_RoomClosedEventArg>.Instance.Publish(null,
                    new CONF_RoomClosedEventArg() { RoomId = room});
            });
            t.Start();
        };
    }
}
