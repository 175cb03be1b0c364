/*
 * Holds sdp text and the peerNumber it is for.
 */
namespace XmppService.Model
{
    class SendSDPModel
    {
        public string sdp { get; set; }
        public string peerNumber { get; set; }
    }
}
