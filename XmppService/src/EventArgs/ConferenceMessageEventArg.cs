/*
 * Conference event data whose Content is a public object field, not a property.
 */
namespace XmppService.EventArgs
{
    public class ConferenceMessageEventArg : System.EventArgs
    {
        public XmppEnum.ConferenceMessageEnum MessageType
        {
            get;
            set;
        }

        public object Content;
    }
}
