/*
 * Holds a candidateStr for peerNumber, with sdpMid and sdpMLineIndex both kept as strings.
 */
namespace XmppService.Model
{
    class SendCandidataModel
    {
        public string peerNumber { get; set; }
        public string candidateStr { get; set; }
        public string sdpMid { get; set; }
        public string sdpMLineIndex { get; set; }
    }
}
