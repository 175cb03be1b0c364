/*
 * Logs the XMPP login state, error and reason on the calling thread, then publishes them unchanged
 * in a LoginStateChangedEventArg from a task started with Task.Factory.StartNew, so the caller
 * does not wait on subscribers.
 */
using RendaLia.Struct;
using RendaLia.Enums;
using RendaLia.EventAggregator;
using RendaLia.EventHandlers;
using System.Threading.Tasks;
using MToolkit.Log;

namespace RendaLia.Services
{
    class OnXmppLoginCallback
    {
        public static OnXmppLogin xmppLogin = (XmppEnum.LOGIN_STATE state, XmppEnum.LOGIN_ERROR error, string reason) =>
        {
            LogHelper.LogInfo("Login state=" + state);
            LogHelper.LogInfo("Login error=" + error);
            LogHelper.LogInfo("Login reason=" + reason);
            // This handler queues its work through a Task, where the other handlers create a
            // Thread.
            Task.Factory.StartNew(() =>
                {
                    EventAggregator<LoginStateChangedEventArg>.Instance.Publish(null,
                        new LoginStateChangedEventArg() { State = state, Error = error, Reason = reason });
                });
        };
    }
}
