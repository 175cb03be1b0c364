using System;
using System.Threading;
using CallService.DAL;
using CallService.EventArgs;
using CallService.MediaHelper;
using XmppService.EventAggregator;

namespace CallService.ServiceHelper
{
    /// <summary>
    /// While the screen goes to a room as a wireless share, asks the room's SRS server every few
    /// seconds for its streams; once the server answers without this client's stream, the share
    /// is reported as disconnected and the checks stop.
    /// </summary>
    internal class SrsStreamStateTimerService
    {
        private const int IntervalMs = 5000;
        private static Timer timer;

        public static void StartTimer()
        {
            StopTimer();
            timer = new Timer(_ => CheckStream(), null, IntervalMs, IntervalMs);
        }

        public static void StopTimer()
        {
            timer?.Dispose();
            timer = null;
        }

        private static void CheckStream()
        {
            var room = ConferenceData.Instance.Roominfo;
            string number = SelfData.Instance.SelfInfo?.Number;
            if (!ConferenceData.Instance.IsConfSelfWirelessShare || room == null || string.IsNullOrEmpty(room.ScreenSrsUrl))
            {
                StopTimer();
                return;
            }
            string host = Uri.TryCreate(room.ScreenSrsUrl, UriKind.Absolute, out var uri) ? uri.Host : room.ScreenSrsUrl;
            string streams = HttpHelper.Get(host + ":" + room.ScreenSrsHttpApiPort + "/api/v1/streams/");
            // No answer says nothing about the stream; only an answer without it ends the share.
            if (string.IsNullOrEmpty(streams) || string.IsNullOrEmpty(number) || streams.Contains(number))
                return;
            StopTimer();
            EventAggregator<IceDisconnectEventArg>.Instance.Publish(null, new IceDisconnectEventArg
            {
                PeerNumber = number,
                IceDisconnectType = IceDisconnectEventArg.DisconnectType.ConnectFailed
            });
        }
    }
}
