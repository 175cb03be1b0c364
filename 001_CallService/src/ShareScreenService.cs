using System;
using System.Collections.Generic;
using RendaLia.DAL;
using RendaLia.EventAggregator;
using RendaLia.EventHandlers;
using RendaLia.Helpers.MediaHelper;

namespace RendaLia
{
    /// <summary>
    /// Screen sharing is only handled in one-to-one calls; in a conference these methods do nothing
    /// besides publishing the event.
    /// </summary>
    public class ShareScreenService
    {
        public static bool StartScreen(IntPtr hwnd)
        {
            bool result = false;
            if (!CommonData.Instance.IsConference)
            {
                // Capture index 255 together with a window handle switches the video source to
                // screen capture.
                result= DeviceHelper.Media_SetVideoCapturer(P2PData.Instance.PeerConntationId, 255, hwnd);
                if (result)
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "screen_start" });
                }
            }
            // The event carries the real result, while the return value is always true.
            EventAggregator<ShareScreenResult>.Instance.Publish(null, new ShareScreenResult() { IsSuccess = result });
            return true;
        }

        public static bool StopScreen()
        {
            if (!CommonData.Instance.IsConference)
            {
                // Switching back to index 0 restores the default camera; screen_stop is only sent
                // if that succeeds.
                if (DeviceHelper.Media_SetVideoCapturer(P2PData.Instance.PeerConntationId, 0, IntPtr.Zero))
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "screen_stop" });
                }
            }
            return true;
        }

        public static void PauseScreen()
        {
            if (!CommonData.Instance.IsConference)
            {
               ShareScreenHelper.Media_SetScreenEnable(P2PData.Instance.PeerConntationId, false);
            }
        }

        public static void RestoreScreen()
        {
            if (!CommonData.Instance.IsConference)
            {
               ShareScreenHelper.Media_SetScreenEnable(P2PData.Instance.PeerConntationId, true);
            }
        }
    }
}
