/*
 * Carries SDP text addressed to one peer number.
 */
namespace RendaLia.Models.Json.Conference
{
    internal class SendSDPModel
    {
        public string sdp { get; set; }
        public string peerNumber { get; set; }
    }
}
