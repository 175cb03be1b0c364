using CallService.MediaHelper;
using CallService.Model;
using Newtonsoft.Json;

namespace CallService.ServiceHelper
{
    /// <summary>
    /// Sends the speed-share requests to v_screen_share as JSON.
    /// </summary>
    internal class VShareInteropWrapper
    {
        public static int StartScreenShare(StartScreenShareRequest request)
        {
            return VShareInterop.VShare_SendInfo(JsonConvert.SerializeObject(request));
        }
    }
}
