/*
 * Handles a member-left-room notice on a new thread. If the number equals the local user's
 * m_number, the local user was removed: the statistics and call-time timers are stopped and the
 * call data cleared before the leave event is published. For any other number only the event is
 * published.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Struct;

namespace RendaLia.Services
{
    class OnCmdLeaveRoom_CallBack
    {
        /// <summary>
        /// 成员离开会议通知（已加入会议）
        /// </summary>

        public static OnCmdLeaveRoom CmdLeaveRoom = (number) =>
        {
            string NewNumber = number;

            Thread t = new Thread(() =>
            {

                // Both branches publish the same event; only the self case tears down local call
                // state first, so subscribers see it already cleared.
                if (NewNumber == RendaLiaDAL.m_number)//自己被踢出会议
                {
                    LogHelper.LogInfo("you has be kickout room!! " + NewNumber);

                    //添加退出会议统计关闭
                    NorriNor.Services.IxvoVo.CallWebSpeedTimerService.StopStatistsTimer();
                    CallTimeUpdateTimerService.StopTimer();
                    //清空会议的相关数据
                    RendaLiaDAL.ClearCallData();

                    EventAggregator<CONF_LeaveRoomNoticeEventArg>.Instance.Publish(null, new CONF_LeaveRoomNoticeEventArg { Number = NewNumber });
                    LogHelper.LogInfo("you has be kickout room end!! " + NewNumber);
                }
                else
                {
                    EventAggregator<CONF_LeaveRoomNoticeEventArg>.Instance.Publish(null, new CONF_LeaveRoomNoticeEventArg { Number = NewNumber });
                }

            });
            t.Start();
        };
    }
}
