/*
 * Holds lowercase mediaType, sdpType and sdp strings.
 */
namespace XmppService.Model
{
    class P2PAccpentContentModel
    {
        public string mediaType { get; set; }
        public string sdpType { get; set; }
        public string sdp { get; set; }
    }
}
