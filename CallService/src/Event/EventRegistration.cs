using System.Runtime.CompilerServices;
using XmppService.EventAggregator;
using XmppService.EventArgs;

namespace CallService.Event
{
    /// <summary>
    /// Subscribes the call layer to XmppService's messages as soon as this library is first used,
    /// so user-info, call, share and join replies reach it before anything of it is called.
    /// </summary>
    internal static class EventRegistration
    {
        [ModuleInitializer]
        internal static void Regist()
        {
            UserInfoEvent.Regist();
            VideoCallEvent.Regist();
            WirelessShareEvent.Regist();
            EventAggregator<ConferenceMessageEventArg>.Instance.Subscribe(ConferenceService.JoinRoomResult);
            EventAggregator<ConferenceMessageEventArg>.Instance.Subscribe(ShareScreenService.ShareScreenResult);
            EventAggregator<ConferenceMessageEventArg>.Instance.Subscribe(ConferenceService.RemoteMediaResult);
        }
    }
}
