/*
 * Holds a candidate for a peer number, with sdpMid and sdpMLineIndex kept as strings.
 */
namespace RendaLia.Models.Json.Conference
{
    internal class SendCandidataModel
    {
        public string peerNumber { get; set; }
        public string candidateStr { get; set; }
        public string sdpMid { get; set; }
        public string sdpMLineIndex { get; set; }
    }
}
