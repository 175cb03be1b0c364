/*
 * Internal model holding a target number and a reason, both strings.
 */
namespace XmppService.Model.Conference
{
    internal class RecvNumberModel
    {
        public string toNumber { get; set; }
        public string reason { get; set; }
    }
}
