/*
 * Turns a camera capture or open failure into a localized message and shows it in a notice window.
 * Any other error reason is ignored.
 */
using CallService.EventArgs;
using System.Collections.Generic;
using System.Windows;
using NorriNor.Controls.Base;
using NorriNor.Helpers;

namespace NorriNor.EventCenter
{
    public class CameraErrEvent
    {
        public static List<string> CamErr = new List<string>();
        public static void CameraErr(object arg1, CameraErrEventArg arg2)
        {
            string Err = string.Empty;
            switch (arg2.Reason)
            {
                case CallService.Enum.CameraErrEnum.Camera_Captrue_Fail:
                    Err= ResourceHelper.LoadLanFromKey("VideoView_CamCaptureFailed");
                    break;
                case CallService.Enum.CameraErrEnum.Camera_Open_Fail:
                    Err = ResourceHelper.LoadLanFromKey("VideoView_OpenCamFailed");
                    break;
                default:
                    return;
            }
            // The notice window is created through the dispatcher because the view must be built
            // on the UI thread. Invoke blocks the caller until it is shown.
            Application.Current.Dispatcher.Invoke(() =>
            {
                NoticeView noteView = new NoticeView(Err);
                noteView.Show();
            });
        }
    }
}
