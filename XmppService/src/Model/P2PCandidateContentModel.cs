/*
 * Holds an sdp string with its mid and index, all kept as strings.
 */
namespace XmppService.Model
{
    public class P2PCandidateContentModel
    {
        public string sdp { get; set; }
        public string mid { get; set; }
        public string index { get; set; }
    }
}
