/*
 * Declares seven event kinds, covering sink updates, share results and errors, with Unknown last.
 */
using Newtonsoft.Json;

namespace CallService.Model
{
    public enum EventType
    {
        UpdateSink,//接受对端的推送分辨率
        TouchControl,
        ConnectionError,
        ShareSuccess,
        SinkStopScreenShare,
        ShareError,
        Unknown
    }
}
