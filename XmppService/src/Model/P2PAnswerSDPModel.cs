/*
 * Holds mediaType, sdpType and sdp like P2PAccpentContentModel, plus a sid.
 */
namespace XmppService.Model
{
    public class P2PAnswerSDPModel
    {
        public string mediaType { get; set; }
        public string sdpType { get; set; }
        public string sdp { get; set; }
        public string sid { get; set; }
    }
}
