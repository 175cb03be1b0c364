/*
 * Turns point-to-point call states from the OnCall callback into P2P_CallResultEventArg events.
 * Each call to the static delegate starts a new thread. On that thread the state is logged, mapped
 * to a P2PCallResultEnum and published with a null sender. An answered call also starts
 * CallTimeUpdateTimerService's timer.
 */
using System.Threading;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;

namespace RendaLia.Services.IxvoVo
{
    class IxvoVo_OnCall_CallBack
    {
        /// <summary>
        /// Assign this delegate wherever an OnCall is expected. It only forwards the state to
        /// SendMessageToUI, which returns as soon as the worker thread starts.
        /// </summary>
        public static OnCall _fun_ONCALL_CALLBACK =
            state => 
            {
                //点对点通话相关业务
                SendMessageToUI(state);
            };

        static void SendMessageToUI(CALL_MESSAGE state)
        {
            // Runs on its own thread, so events arrive off the UI thread, and handlers that touch
            // WPF controls have to marshal back to it.
            ThreadStart worker = new ThreadStart(() =>
            {
                LogHelper.LogError("OnCall_CallBack+" + state + ".....");

                switch (state)
                {
                    // An online state publishes nothing; only the two log lines are written. Any
                    // state not listed here is handled the same way.
                    case CALL_MESSAGE.USER_STATE_ONLINE:
                        break;
                    // OFFLINE, CLOSURE and CNACELLATION all map to the same OFFLINE result, so
                    // subscribers cannot tell them apart.
                    case CALL_MESSAGE.USER_STATE_OFFLINE:
                        EventAggregator<P2P_CallResultEventArg>.Instance.Publish(null,
                            new P2P_CallResultEventArg() { Result = P2PCallResultEnum.OFFLINE });
                        break;
                    case CALL_MESSAGE.USER_STATE_CLOSURE:
                        EventAggregator<P2P_CallResultEventArg>.Instance.Publish(null,
                            new P2P_CallResultEventArg() { Result = P2PCallResultEnum.OFFLINE });
                        break;
                    case CALL_MESSAGE.USER_STATE_CNACELLATION:
                        EventAggregator<P2P_CallResultEventArg>.Instance.Publish(null,
                            new P2P_CallResultEventArg() { Result = P2PCallResultEnum.OFFLINE });
                        break;
                    case CALL_MESSAGE.USER_STATE_NOT_EXIST:
                        EventAggregator<P2P_CallResultEventArg>.Instance.Publish(null,
                            new P2P_CallResultEventArg() { Result = P2PCallResultEnum.NOT_EXIST });
                        break;
                    case CALL_MESSAGE.USER_STATE_CALLING:
                        EventAggregator<P2P_CallResultEventArg>.Instance.Publish(null,
                            new P2P_CallResultEventArg() { Result = P2PCallResultEnum.CALLING });
                        break;
                    case CALL_MESSAGE.USER_STATE_UPGRADE:
                        EventAggregator<P2P_CallResultEventArg>.Instance.Publish(null,
                            new P2P_CallResultEventArg() { Result = P2PCallResultEnum.UPGRADE });
                        break;
                    case CALL_MESSAGE.USER_CALL_ANSWER:
                        EventAggregator<P2P_CallResultEventArg>.Instance.Publish(null,
                            new P2P_CallResultEventArg() { Result = P2PCallResultEnum.ANSWER });

                        // Starts after the ANSWER event is published. No other state starts the
                        // timer.
                        CallTimeUpdateTimerService.StartTimer();
                        break;
                    case CALL_MESSAGE.USER_CALL_REJECT:
                        EventAggregator<P2P_CallResultEventArg>.Instance.Publish(null, new P2P_CallResultEventArg() { Result = P2PCallResultEnum.REJECT });
                        break;
                }
                LogHelper.LogError("OnCall_CallBack End"); 
            });
            // Thread is a foreground thread by default, so a worker that is still running keeps
            // the process alive.
            Thread newWorker = new Thread(worker);
            newWorker.Start();
        }
    }
}
