/*
 * Fills the appointment-detail window from the chosen meeting and builds its invitation text.
 * WinLoad works out the display dates, the time-zone text and the share link and stores them in
 * the view model. CopyLink puts an invitation that uses those values on the clipboard, so it
 * depends on WinLoad having run first. The other two methods close or drag the window by its name.
 */
using NodaTime;
using System;
using System.Globalization;
using System.Windows;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Services;

namespace NorriNor.ViewModels.Services
{
    public class AppointmentDetailViewModelService
    {
        /// <summary>
        /// 窗口加载
        /// </summary>
        public static void WinLoad()
        {
            var vm = ViewModelLocator.GetInstance().AppointmentDetailVm;
            vm.TipVisibility = Visibility.Collapsed;

            //会议密码
            string passwordDis = vm.CurrentMeetingInfo.MeetingPWD == ResourceHelper.LoadLanFromKey("Common_NoPassword") ? "" : vm.CurrentMeetingInfo.MeetingPWD;
            //会议时间 
            string[] times = vm.CurrentMeetingInfo.MeetingTime.Split('-');
            // MeetingTime is taken to be "HH:mm-HH:mm"; without a '-' the index [1] throws.
            string startTime = times[0];
            string endTime = times[1];
            string meetingdate;
            // Dates come from StartTime/EndTime in "yyyyMMddHHmm" form, shown as "yyyy/MM/dd"; if
            // that fails, MeetingDate "MM-dd" with the current year is used, for example "05-20"
            // becomes "<year>/05/20".
            if (DateTime.TryParseExact(vm.CurrentMeetingInfo.StartTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime startTimeOutput))
                meetingdate = startTimeOutput.Date.ToString("yyyy/MM/dd");
            else
                meetingdate = (DateTime.Now.Year.ToString() + "/" + vm.CurrentMeetingInfo.MeetingDate).Replace('-', '/');
            string endmeetingdate;
            if (DateTime.TryParseExact(vm.CurrentMeetingInfo.EndTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime endTimeOutput))
                endmeetingdate = endTimeOutput.Date.ToString("yyyy/MM/dd");
            else
                endmeetingdate = (DateTime.Now.Year.ToString() + "/" + vm.CurrentMeetingInfo.MeetingDate).Replace('-', '/');
            vm.MeetingData = meetingdate;
            vm.MeetingTimeZone = TimeZoneHelper.GetMeetingTimeZone(vm.CurrentMeetingInfo.TimeZoneId);
            // The link carries the meeting name, number, password (empty when there is none),
            // start and end text, an invite line and the zone id.
            vm.LinkAddress = CommonKey.ShareAddress + NorriNor.Services.RendaLia.GetShareLink(CommonKey.ShareCodeApply, vm.CurrentMeetingInfo.MeetingName, vm.CurrentMeetingInfo.MeetingNumber, passwordDis, meetingdate + " " + startTime, endmeetingdate + " " + endTime, UserInfoDPLService.GetCurrentInfoModel().NickName + ResourceHelper.LoadLanFromKey("Conference_InviteText"), vm.CurrentMeetingInfo.TimeZoneId);
        }
        /// <summary>
        /// 窗体关闭
        /// </summary>
        public static void WinClose()
        {
            WindowOprHelper.CloseWindow("AppointmentDetailView");
        }
        /// <summary>
        /// 窗体拖动
        /// </summary>
        public static void WinMove()
        {
            WindowOprHelper.MoveWindow("AppointmentDetailView");
        }
        /// <summary>
        /// 复制链接
        /// </summary>
        public static void CopyLink()
        {
            var vm = ViewModelLocator.GetInstance().AppointmentDetailVm;
            // This date always uses MeetingDate with the current year, not the StartTime parsing
            // done in WinLoad.
            string meetingdate = (DateTime.Now.Year.ToString() + "/" + vm.CurrentMeetingInfo.MeetingDate).Replace('-', '/');
            try
            {
                // Uses LinkAddress and MeetingTimeZone, which are set in WinLoad; the password
                // line shows the stored MeetingPWD text as it is.
                Clipboard.SetDataObject(
                    UserInfoDPLService.GetCurrentInfoModel().NickName + ResourceHelper.LoadLanFromKey("Conference_InviteText") + "\r\n"
                    + ResourceHelper.LoadLanFromKey("Conference_ThemeTip") + vm.CurrentMeetingInfo.MeetingName + "\r\n"
                    + ResourceHelper.LoadLanFromKey("Conference_Time") + meetingdate + "  " + vm.CurrentMeetingInfo.MeetingTime + " " + vm.MeetingTimeZone + "\r\n\r\n"
                    + ResourceHelper.LoadLanFromKey("Conference_LinkJoinRoom") + "\r\n"
                    + vm.LinkAddress + "\r\n\r\n"
                    + ResourceHelper.LoadLanFromKey("Conference_Number") + MainViewModelService.SetNumberSpacing(vm.CurrentMeetingInfo.MeetingNumber) + "\r\n"
                    + ResourceHelper.LoadLanFromKey("Conference_Password") + vm.CurrentMeetingInfo.MeetingPWD + "\r\n\r\n"
                    + ResourceHelper.LoadLanFromKey("Common_DownLoadAddress") + "\r\n"
                    + ResourceHelper.LoadLanFromKey("Common_DownLoadWebAddress"));
                vm.TipVisibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Only this one COM error code still shows the copied tip; any other exception is
                // swallowed and the tip stays hidden.
                System.Runtime.InteropServices.COMException comException = ex as System.Runtime.InteropServices.COMException;

                if (comException != null && comException.ErrorCode == -2147221040)
                {
                    //忽略掉 因为现实中会产生这样的错误(Requested Clipboard operation did not succeed.)
                    //参考：https://stackoverflow.com/questions/47894694/requested-clipboard-operation-did-not-succeed-in-wpf-app
                    vm.TipVisibility = Visibility.Visible;
                }
            }
        }
    }
}
