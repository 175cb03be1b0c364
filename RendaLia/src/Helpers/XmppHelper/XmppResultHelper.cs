/*
 * Turns an XMPP_RESULT code into a short message for the reason out parameters of the XMPP
 * helpers.
 */
using static RendaLia.Enums.XmppEnum;

namespace RendaLia.Helpers.XmppHelper
{
    internal class XmppResultHelper
    {
        internal static string DecXmppResult(XMPP_RESULT result) 
        {
            switch (result)
            {
                case XMPP_RESULT.XMPP_RESULT_SUCCESS:
                    // Success maps to an empty string; the helpers call this only after a
                    // non-success result.
                    return "";
                case XMPP_RESULT.XMPP_RESULT_UNINITIALIZE:
                    return "未初始化";
                case XMPP_RESULT.XMPP_RESULT_INVALID_PARAMETER:
                    return "错误的参数";
                case XMPP_RESULT.XMPP_RESULT_FAILED:
                    return "失败";
                // Any other value, including an integer cast to an unlisted code, gets the
                // unknown-error text.
                default:
                    return "未知错误";
            }
        }
    }
}
