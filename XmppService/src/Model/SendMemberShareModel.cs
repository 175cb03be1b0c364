/*
 * Share result for a Number and Platform; IsPCShare defaults to false.
 */
namespace XmppService.Model
{
    public class SendMemberShareModel
    {
        public bool Result { get; set; }
        public string Number { get; set; }
        public string Platform { get; set; }
        public bool IsPCShare { get; set; } = false;
    }
}
