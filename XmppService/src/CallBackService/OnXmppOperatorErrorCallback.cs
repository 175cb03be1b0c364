/*
 * Accepts failed-operation reports and discards both content and reason.
 */
namespace XmppService.CallBackService {
    class OnXmppOperatorErrorCallback {
        internal static OnXmppOperatorError operatorError = (content, reason) => {

        };
    }
}
