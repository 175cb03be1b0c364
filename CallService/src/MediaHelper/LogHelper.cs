/*
 * Forwards each message unchanged to LogsHelper.WriteLog.
 */
using CallService;
using XmppService;

namespace CallService.MediaHelper
{
    class LogHelper
    {
        internal static void Log(string message)
        {
            LogsHelper.WriteLog(message);
        }
    }
}
