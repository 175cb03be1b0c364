/*
 * Publishes an empty P2P_HangupByOtherEventArg on the calling thread when the peer hangs up; the
 * reason argument is not passed on.
 */
using MToolkit.Log;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Enums;
using MToolKit.MVVM.Framework;

namespace RendaLia.Services
{
    class OnHangup_CallBack
    {
        public static Struct.OnHangup Hangup = (reason) =>
        {
            EventAggregator<P2P_HangupByOtherEventArg>.Instance.Publish(null, new P2P_HangupByOtherEventArg { });
        };
    }
}
