/*
 * Carries audio and video send and receive statistics, as strings, for one peer connection id.
 */
namespace CallService.EventArgs
{
    public class CallStatsEventArg : System.EventArgs
    {
        public int peer_connection_id { get; set; }
        public string audio_recv_stats { get; set; }
        public string audio_send_stats { get; set; }
        public string video_send_stats { get; set; }
        public string video_recv_stats { get; set; }
    }
}
