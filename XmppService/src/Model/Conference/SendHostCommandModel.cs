/*
 * Internal model pairing a host command kind with a number and a reason.
 */
namespace XmppService.Model.Conference
{
    internal class SendHostCommandModel
    {
        public XmppEnum.HostCommandEnum Command { get; set; }
        public string Number { get; set; }
        public string Reason { get; set; }
    }
}
