/*
 * Holds an answer SDP together with its media type and SDP type.
 */
namespace RendaLia.Models.Json.P2P
{
    internal class P2PAnswerSDPModel
    {
        public string mediaType { get; set; }
        public string sdpType { get; set; }
        public string sdp { get; set; }
    }
}
