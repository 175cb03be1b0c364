using System.Collections.Generic;
using CallService.Enum;
using Newtonsoft.Json;
using XmppService.Helpers;

namespace CallService
{
    /// <summary>
    /// Recording of the current SRS room on the server.
    /// </summary>
    public class RecordingService
    {
        /// <summary>
        /// Starts, updates, suspends, resumes or stops the recording. Start and update carry the
        /// layout ("speaker" or "gallery") and the members it shows.
        /// </summary>
        public static void RecordTheOperation(RecordStyleEnum recordStyleEnum, string recordStyle, string[] divideInfo)
        {
            switch (recordStyleEnum)
            {
                case RecordStyleEnum.StartRecord:
                case RecordStyleEnum.UpdateRecord:
                    string action = recordStyleEnum == RecordStyleEnum.StartRecord ? "act_start_srs_record" : "act_update_srs_record";
                    string content = JsonConvert.SerializeObject(new { recordStyle, divideInfo = divideInfo ?? new string[0] });
                    XmppSendInfoHelper.Instance.AddMessage(new List<string> { action, content });
                    break;
                case RecordStyleEnum.SuspendRecord:
                    XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_suspend_srs_record" });
                    break;
                case RecordStyleEnum.RecoveryRecord:
                    XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_recovery_srs_record" });
                    break;
                case RecordStyleEnum.StopRecord:
                    XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_stop_srs_record" });
                    break;
            }
        }
    }
}
