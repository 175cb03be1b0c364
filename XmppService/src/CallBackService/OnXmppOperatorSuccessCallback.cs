/*
 * Accepts operation success reports and discards the content.
 */
namespace XmppService.CallBackService {
    class OnXmppOperatorSuccessCallback {
        internal static OnXmppOperatorSuccess operatorSuccess = (content) => {

        };
    }
}
