/*
 * Holds only the reason string carried with a hangup.
 */
namespace XmppService.Model
{
    class P2PHangupContentModel
    {
        public string reason { get; set; }
    }
}
