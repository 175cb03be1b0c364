/*
 * Single lowercase reason property, the same shape as P2PHangupContentModel.
 */
namespace XmppService.Model
{
    class P2PHungupReason
    {
        public string reason { get; set; }
    }
}
