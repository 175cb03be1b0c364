/*
 * Internal request model with stType and nickName strings and no logic.
 */
namespace XmppService.Model.WirelsesShareScreen
{
    internal class SendWirelessRequestModel
    {
        public string stType { get; set; }

        public string nickName { get; set; }
    }
}
