/*
 * Drives the meeting-booking window: it fills the shared view model when the window loads, keeps
 * the start and end pickers consistent as the user edits them, and checks and submits the booking.
 * WinLoad must run before the change handlers and CommitAppoint, because it builds the 48
 * half-hour slot lists, the time-zone list and the meeting-number choices that they index into.
 * CommitAppoint checks the input, normalises the times through ValidateSelectTime, syncs the
 * account's room password with the server when the user's own number is involved, and then uploads
 * either a new booking or an edit. Static fields hold the generated-password flags and the last
 * validation message across calls and window openings.
 */
using MToolkit.Log;
using NodaTime;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using NorriNor.Consts;
using NorriNor.Controls.Base;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Services;
using IxbeTor.Models;

namespace NorriNor.ViewModels.Services
{
    public class AppointMeetingViewModelService
    {
        #region Private Field

        /// <summary>
        /// True while the random-number choice still needs a fresh four-digit password; it is
        /// static, so one generated password is kept across window openings until UserNumberChanged
        /// sets this back to true.
        /// </summary>
        private static bool needRandomPwd = true;
        /// <summary>
        /// Same one-shot flag for the own-number choice: it is set back to true whenever the
        /// random-number choice is picked.
        /// </summary>
        private static bool myselfneedRandomPwd = true;
        private static DispatcherTimer timer;
        /// <summary>
        /// Last validation message; ValidateSelectTime and CommitAppoint write it and ShowErr
        /// copies it to the view model.
        /// </summary>
        private static string reason;
        #endregion Private Field

        #region Private Methods
        /// <summary>
        /// 关闭窗体
        /// </summary>
        public static void Close()
        {
            // The window is found by its name string, so this must match the view's registered
            // name.
            WindowOprHelper.CloseWindow("AppointmentMeetingView");
        }
        /// <summary>
        /// 窗体移动
        /// </summary>
        public static void MouseLeftButtonDown()
        {
            WindowOprHelper.MoveWindow("AppointmentMeetingView");
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        public static void WinLoad()
        {
            // Fills the shared view model for either editing the meeting in CurrentMeetingInfo or
            // creating a new one, and returns at once if the view model is not created.
            AppointMeetingViewModel vm = ViewModelLocator.GetInstance().AppointMeetingVM;
            if (vm == null)
            {
                return;
            }
            //重新获取用户的密码信息
            ReLoadPersonData();
            // Start and end get separate collection instances built from the same 48 slots, so a
            // slot index means the same time in both lists.
            vm.StartTimeCollection = GetTimeCollection();
            vm.EndtimeCollection = GetTimeCollection();
            // The time-zone list is loaded only once; later loads reuse it, so indexes found with
            // FindIndex stay valid.
            if (vm.TimeZoneJsonList.Count == 0)
            {
                vm.TimeZoneJsonList = JsonHelper.GetTimeZoneJson();
            }

            //如果会议密码为空，那么再重新生成
            if (needRandomPwd)
            {
                // Only generated while the flag is set, so reopening the window keeps the password
                // shown last time.
                vm.MeetingPwd = NextRandomPwd();
                needRandomPwd = false;
            }
            vm.IsNeedPwd = false;
            vm.OpenPwdVisibility = Visibility.Visible;

            string userNumber = UserInfoDPLService.GetCurrentInfoModel().Number;
            string displayMeetingNum = FormatPhoneNumber(userNumber);

            // Index 0 is always the random-number entry and index 1 the fixed-number entry;
            // CommitAppoint and UserNumberChanged rely on this order.
            if (vm.UseMeetingNumCollection == null)
            {
                vm.UseMeetingNumCollection = new ObservableCollection<string>
                {
                    ResourceHelper.LoadLanFromKey("AppointmentView_UseRandomNumber")
                };
            }
            else
            {
                vm.UseMeetingNumCollection.Clear();
                vm.UseMeetingNumCollection.Add(ResourceHelper.LoadLanFromKey("AppointmentView_UseRandomNumber"));
            }
            vm.UseMeetingNumCollection.Add(ResourceHelper.LoadLanFromKey("AppointmentView_UseFixNumber") + " (" + displayMeetingNum + ")");

            //展示的是一个固定的数据，客户端只使用固定编号
            vm.UseMettingNumSelectIndex = 0;

            // Cleared while the fields are filled in and set back to true at the end;
            // StartTimeComboChanged saves and restores it the same way around its own index
            // change.
            vm._isNeedValidate = false;

            if (vm.CurrentMeetingInfo != null)
            {
                //修改预约
                vm.Title = ResourceHelper.LoadLanFromKey("AppointmentView_ModifyTitle");
                vm.IsModifyVisibility = Visibility.Collapsed;
                vm.MeetingTheme = vm.CurrentMeetingInfo.MeetingName;
                string olsonTimeZoneId = vm.CurrentMeetingInfo.TimeZoneId;
                // If the stored zone is not in the list, it falls back to the system zone; the
                // index can still be -1, which CommitAppoint later rejects.
                vm.TimeZoneSelectIndex = vm.TimeZoneJsonList.FindIndex(t => t.zone_Id == olsonTimeZoneId);
                if (vm.TimeZoneSelectIndex < 0)
                {
                    olsonTimeZoneId = NodaTime.DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
                    vm.TimeZoneSelectIndex = vm.TimeZoneJsonList.FindIndex(t => t.zone_Id == olsonTimeZoneId);
                }
                vm.TimeZoneId = olsonTimeZoneId;

                //黑名单日期范围
                var time = TimeZoneHelper.GetTimeFromTimeZone(olsonTimeZoneId);
                // Blacks out every date from DateTime.MinValue up to yesterday in the meeting's
                // own time zone, so only today or later can be picked.
                CalendarDateRange range = new CalendarDateRange(new DateTime(), time.AddDays(-1));
                vm.BlackoutDates = new CalendarBlackoutDatesCollection(new System.Windows.Controls.Calendar()) { range };

                // MeetingTime is taken to be "HH:mm-HH:mm"; the two halves are matched against the
                // slot strings, and an index is left unchanged if no slot matches.
                string[] starttimes = vm.CurrentMeetingInfo.MeetingTime.Split('-');
                for (int i = 0; i < vm.StartTimeCollection.Count; i++)
                {
                    if (vm.StartTimeCollection[i] == starttimes[0])
                    {
                        vm.StarttimeIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < vm.EndtimeCollection.Count; i++)
                {
                    if (vm.EndtimeCollection[i] == starttimes[1])
                    {
                        vm.EndtimeIndex = i;
                        break;
                    }
                }
                //开始日期

                string[] meetingDate = vm.CurrentMeetingInfo.MeetingDate.Split('-');
                // Dates come from StartTime/EndTime in "yyyyMMddHHmm" form; if that fails, both
                // dates are built from MeetingDate "MM-dd" in the current year.
                if (DateTime.TryParseExact(vm.CurrentMeetingInfo.StartTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime startTime))
                    vm.StartDate = startTime.Date;
                else
                    vm.StartDate = new DateTime(DateTime.Now.Year, Convert.ToInt32(meetingDate[0]), Convert.ToInt32(meetingDate[1]));
                if (DateTime.TryParseExact(vm.CurrentMeetingInfo.EndTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime endTime))
                    vm.EndDate = endTime.Date;
                else
                    vm.EndDate = new DateTime(DateTime.Now.Year, Convert.ToInt32(meetingDate[0]), Convert.ToInt32(meetingDate[1]));

                //开始时间
                string[] times = vm.CurrentMeetingInfo.MeetingTime.Split('-');
                string[] timess = times[0].Split(':');
                string[] timesss = times[1].Split(':');
                vm.StartTimeHour = timess[0];
                vm.StartTimeMin = timess[1];
                vm.EndTimeHour = timesss[0];
                vm.EndTimeMin = timesss[1];


                // Any stored password other than the localized "no password" text turns password
                // protection on with that value.
                if (vm.CurrentMeetingInfo.MeetingPWD != ResourceHelper.LoadLanFromKey("Common_NoPassword"))
                {
                    //需要验证密码
                    vm.IsNeedPwd = true;
                    vm.MeetingPwd = vm.CurrentMeetingInfo.MeetingPWD;
                }
            }
            else
            {
                //预约会议
                vm.Title = ResourceHelper.LoadLanFromKey("MainView_AppointMeeting");
                vm.IsModifyVisibility = Visibility.Visible;
                vm.MeetingTheme = ViewModelLocator.GetInstance().MainVM.UserName + ResourceHelper.LoadLanFromKey("Conference_DefaultTheme");
                //黑名单日期范围
                CalendarDateRange range = new CalendarDateRange(new DateTime(), DateTime.Now.AddDays(-1));
                // Same blackout range as above, but measured against the machine's local clock.
                vm.BlackoutDates = new CalendarBlackoutDatesCollection(new System.Windows.Controls.Calendar()) { range };

                vm.StartDate = DateTime.Today;
                vm.EndDate = DateTime.Today;
                var olsonTimeZoneId = DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
                vm.TimeZoneSelectIndex = vm.TimeZoneJsonList.FindIndex(t => t.zone_Id == olsonTimeZoneId);
                vm.TimeZoneId = olsonTimeZoneId;

                // At 23:45 GetStartTime returns 48, which wraps to slot 0 ("00:00") and moves the
                // start date to tomorrow.
                int startIndex = GetStartTime();
                if (startIndex >= vm.StartTimeCollection.Count)
                {
                    startIndex -= vm.StartTimeCollection.Count;
                    vm.StartDate = vm.StartDate.AddDays(1);
                }
                vm.StarttimeIndex = startIndex;
                // The end defaults to the slot after the start, wrapping the same way: a start at
                // 23:30 (index 47) gives end 0 on the next day.
                int endIndex = startIndex + 1;
                vm.EndDate = vm.StartDate;
                if (endIndex >= vm.EndtimeCollection.Count)
                {
                    endIndex -= vm.EndtimeCollection.Count;
                    vm.EndDate = vm.StartDate.AddDays(1);
                }
                vm.EndtimeIndex = endIndex;
                // Slots past 23:30 wrap to the start of the next day, so these indexings stay
                // within the 48 slots.
                string[] timess = vm.StartTimeCollection[vm.StarttimeIndex].Split(':');
                vm.StartTimeHour = timess[0];
                vm.StartTimeMin = timess[1];

                string[] timesss = vm.EndtimeCollection[vm.EndtimeIndex].Split(':');
                vm.EndTimeHour = timesss[0];
                vm.EndTimeMin = timesss[1];
            }
            // Validation is turned back on only after all fields hold consistent values.
            vm._isNeedValidate = true;
        }

        /// <summary>
        /// 生成四位随机会议密码
        /// </summary>
        /// <returns></returns>
        static string NextRandomPwd()
        {
            // Four random bytes give a uint, which is reduced to a four-digit password.
            byte[] bytes = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            // The modulo gives 0..8998, so the result is 1000..9998; for example a uint of 9000
            // gives 9000 % 8999 = 1 and the result is "1001".
            return (1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 8999)).ToString();
        }

        /// <summary>
        /// 格式化号码显示
        /// </summary>
        /// <param name="Number"></param>
        /// <returns></returns>
        static string FormatPhoneNumber(string Number)
        {
            // Null or empty gives an empty string, so the fixed-number entry then shows " ()".
            if (string.IsNullOrEmpty(Number))
            {
                return string.Empty;
            }
            string phoneNumber = Number;
            // A 10-character value "0123456789" becomes "012 345 6789"; the second Insert counts
            // the first space, so index 7 falls after six digits.
            if (Number.Length == 9 || Number.Length == 10)
            {
                phoneNumber = Number.Insert(3, " ").Insert(7, " ");
            }
            else if (Number.Length == 14)
            {
                // A 14-character value "01234567890123" becomes "012 345 6789 0123"; other lengths
                // are returned unchanged.
                phoneNumber = Number.Insert(3, " ").Insert(7, " ").Insert(12, " ");
            }
            return phoneNumber;
        }
        /// <summary>
        /// 重新加载个人信息
        /// </summary>
        static async Task ReLoadPersonData()
        {
            // Fetches the user's settings and copies nickname, join and host passwords and room
            // name into the main view model and the current user model; UserNumberChanged and
            // CommitAppoint read JoinPwd from that model.
            UserSetting model = await NorriNor.Services.RendaLia.GetUserSetting(CommonKey.MyInfo, UserInfoDPLService.Jid);
            if (model == null)
            {
                LogHelper.LogError("AppointmentMeetingView Load Personinfo ERR");
                return;
            }
            if (model != null)
            {
                MainViewModel mainView = ViewModelLocator.GetInstance().MainVM;
                mainView.UserName = model.nickName;
                UserInfoDPLService.GetCurrentInfoModel().NickName = model.nickName;
                UserInfoDPLService.GetCurrentInfoModel().JoinPwd = model.joinPsw;
                UserInfoDPLService.GetCurrentInfoModel().HostPwd = model.hostPsw;
                UserInfoDPLService.GetCurrentInfoModel().RoomName = model.roomName;
            }
        }
        /// <summary>
        /// 语言替换时发生变化
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private static void Instance_Event(object arg1, LanguageChangedEventArg arg2)
        {
            // Rebuilds the two number choices in the new language, keeping index 0 as random and
            // index 1 as fixed.
            AppointMeetingViewModel vm = ViewModelLocator.GetInstance().AppointMeetingVM;
            vm.UseMeetingNumCollection.Clear();
            vm.UseMeetingNumCollection.Add(ResourceHelper.LoadLanFromKey("AppointmentView_UseRandomNumber"));
            // Unlike FormatPhoneNumber this always inserts spaces at 3 and 7 whatever the length,
            // and it needs a number of at least 6 characters.
            var userNumber = UserInfoDPLService.GetCurrentInfoModel().Number.Insert(3, " ").Insert(7, " ");
            vm.UseMeetingNumCollection.Add(ResourceHelper.LoadLanFromKey("AppointmentView_UseFixNumber") + " (" + userNumber + ")");
        }
        /// <summary>
        /// 获取会议时间
        /// </summary>
        /// <returns></returns>
        static ObservableCollection<string> GetTimeCollection()
        {
            // Builds 48 "HH:mm" slots from "00:00" to "23:30" in half-hour steps, so slot i is
            // hour i/2 and minute 30*(i%2); for example slot 21 is "10:30".
            ObservableCollection<string> timeCollection = new ObservableCollection<string>();

            int hour = 0;
            int min = 0;
            for (int i = 0; i < 48; i++)
            {
                if (i == 0)
                {
                    hour = 0;
                    min = 0;
                }
                else
                {
                    if (min == 0)
                    {
                        min = 30;
                    }
                    else
                    {
                        min = 0;
                        hour++;
                    }
                }
                // Zero-pads to two digits so the strings match the "HH:mm" text stored in
                // meetings.
                string hourstr = hour.ToString().Length == 1 ? "0" + hour.ToString() : hour.ToString();
                string minstr = min.ToString().Length == 1 ? "0" + min.ToString() : min.ToString();
                timeCollection.Add(hourstr + ":" + minstr);
            }
            return timeCollection;
        }
        /// <summary>
        /// 预约会议
        /// </summary>
        public static async Task CommitAppoint()
        {
            // A value of 1 means the connection is down; the notice is shown on the UI thread and
            // nothing is sent.
            if (MainViewModelService.ContectIsClose == 1)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    NoticeView a = new NoticeView(ResourceHelper.LoadLanFromKey("Common_NoNetTip"));
                    a.ShowDialog();
                }));
                return;
            }
            AppointMeetingViewModel vm = ViewModelLocator.GetInstance().AppointMeetingVM;
            if (vm != null)
            {
                //输入验证
                if (string.IsNullOrEmpty(vm.MeetingTheme.Trim()))
                {
                    // The order of checks decides which message the user sees: theme, then a
                    // missing password, then the password's form.
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_ThemeNull");
                    ShowErr(vm);
                    return;
                }
                if (vm.IsNeedPwd && string.IsNullOrEmpty(vm.MeetingPwd))
                {
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_PwdNullTip");
                    ShowErr(vm);
                    return;
                }
                if (vm.IsNeedPwd)
                {
                    // A required password must parse as an int and be exactly four characters
                    // long.
                    if (!(int.TryParse(vm.MeetingPwd, out int roomtype)) || !(vm.MeetingPwd.Length == 4))
                    {
                        reason = ResourceHelper.LoadLanFromKey("AppointmentView_PwdLengthErrTip");
                        ShowErr(vm);
                        return;
                    }
                }

                string start = string.Empty;
                string end = string.Empty;

                //开始结束时间先修正一下
                start = vm.StartTimeHour + ":" + vm.StartTimeMin;
                end = vm.EndTimeHour + ":" + vm.EndTimeMin;

                // On success start and end are rewritten as "yyyyMMddHHmm" strings, which are the
                // values uploaded below; on failure reason already holds the message.
                if (ValidateSelectTime(ref start, ref end, vm.StartDate, vm.EndDate, vm.TimeZoneId))
                {
                    var startT = start;
                    var endT = end;
                    if (vm.TimeZoneSelectIndex < 0)
                    {
                        reason = ResourceHelper.LoadLanFromKey("AppointmentView_InputErrTip");
                        ShowErr(vm);
                        return;
                    }
                    // Expects a valid TimeZoneSelectIndex, checked just above.
                    var timeZone = vm.TimeZoneJsonList[vm.TimeZoneSelectIndex].time + " " + vm.TimeZoneJsonList[vm.TimeZoneSelectIndex].zone;
                    var timeZoneId = vm.TimeZoneJsonList[vm.TimeZoneSelectIndex].zone_Id;
                    // Index 1 (fixed number) books on the account's own number; "0" is sent for a
                    // random number.
                    var roomId = vm.UseMettingNumSelectIndex == 1 ? UserInfoDPLService.UserAccount.Number : "0";
                    var joinpsw = "";


                    vm.LoadingVisibility = Visibility.Visible;

                    // When the account's own room is used, its join password is stored in the
                    // account settings, so it is pushed to the server before booking.
                    if (vm.UseMettingNumSelectIndex == 1 || (vm.CurrentMeetingInfo != null && vm.CurrentMeetingInfo.MeetingNumber == UserInfoDPLService.UserAccount.Number))
                    {
                        joinpsw = vm.IsNeedPwd ? vm.MeetingPwd : "";
                        // The protection flag changed, so the setting is sent; on success the
                        // local model is updated so later checks compare against the new state.
                        if (vm.IsNeedPwd != UserInfoDPLService.GetCurrentInfoModel().IsNeedRoomPWD)
                        {
                            bool res = await NorriNor.Services.RendaLia.EditUserSettingAsync(CommonKey.MyIfSet, null, null, joinpsw, "", UserInfoDPLService.Jid);
                            if (!res)
                            {
                                vm.LoadingVisibility = Visibility.Collapsed;
                                vm.ErrVisibility = Visibility.Visible;
                                vm.ValidateErrTip = ResourceHelper.LoadLanFromKey("Common_ServerErr");
                                return;
                            }
                            UserInfoDPLService.GetCurrentInfoModel().IsNeedRoomPWD = vm.IsNeedPwd;
                            if (vm.IsNeedPwd)
                                UserInfoDPLService.GetCurrentInfoModel().JoinPwd = joinpsw;
                        }
                        else
                        {
                            if (!vm.IsNeedPwd)
                            {

                            }
                            else
                            {
                                // The flag is unchanged, but a different required password still
                                // has to be sent; when no password is required nothing is sent.
                                if (vm.MeetingPwd != UserInfoDPLService.GetCurrentInfoModel().JoinPwd)
                                {
                                    bool res = await NorriNor.Services.RendaLia.EditUserSettingAsync(CommonKey.MyIfSet, null, null, joinpsw, "", UserInfoDPLService.Jid);
                                    if (!res)
                                    {
                                        vm.LoadingVisibility = Visibility.Collapsed;
                                        vm.ErrVisibility = Visibility.Visible;
                                        vm.ValidateErrTip = ResourceHelper.LoadLanFromKey("Common_ServerErr");
                                        return;
                                    }
                                    UserInfoDPLService.GetCurrentInfoModel().IsNeedRoomPWD = vm.IsNeedPwd;
                                    UserInfoDPLService.GetCurrentInfoModel().JoinPwd = joinpsw;

                                }
                            }
                        }
                    }
                    else
                        joinpsw = vm.IsNeedPwd ? vm.MeetingPwd : "";

                    string roomName = UserInfoDPLService.UserAccount.UserName + ResourceHelper.LoadLanFromKey("Conference_DefaultRoomName");
                    // A new booking sends the room id and no book id; an edit sends the existing
                    // BookId and no room id.
                    if (vm.CurrentMeetingInfo == null)
                    {
                        bool issuccess = await NorriNor.Services.RendaLia.UploadBookMeetingAsync("0", roomName, vm.MeetingTheme, startT, endT, roomId, joinpsw, "", null, UserInfoDPLService.Jid, CommonKey.RoombookSet, timeZone, timeZoneId, null);
                        if (!issuccess)
                        {
                            vm.LoadingVisibility = Visibility.Collapsed;
                            vm.ErrVisibility = Visibility.Visible;
                            vm.ValidateErrTip = ResourceHelper.LoadLanFromKey("Common_ServerErr");
                        }
                    }
                    else
                    {
                        bool issuccess = await NorriNor.Services.RendaLia.UploadBookMeetingAsync("0", roomName, vm.MeetingTheme, startT, endT, null, joinpsw, "", vm.CurrentMeetingInfo.BookId, UserInfoDPLService.Jid, CommonKey.RoombookSet, timeZone, timeZoneId, null);
                        if (!issuccess)
                        {
                            vm.LoadingVisibility = Visibility.Collapsed;
                            vm.ErrVisibility = Visibility.Visible;
                            vm.ValidateErrTip = ResourceHelper.LoadLanFromKey("Common_ServerErr");
                        }
                    }
                }
                else
                {
                    ShowErr(vm);
                    return;
                }
            }
        }
        /// <summary>
        /// 显示输入验证错误信息
        /// </summary>
        /// <param name="vm"></param>
        private static void ShowErr(AppointMeetingViewModel vm)
        {
            // Shows whatever reason the last failed check stored.
            vm.ValidateErrTip = reason;
            vm.ErrVisibility = Visibility.Visible;
        }
        /// <summary>
        /// 获取当前时间，返回当前时间的下30分钟的时间选项，若是当前时间为0几就不进动了，就进到下一个
        /// 只限开始时间使用
        /// </summary>
        /// <returns></returns>
        static int GetStartTime()
        {
            // Returns the index of the first slot after the current time, skipping the slot the
            // clock is in.
            int hour = DateTime.Now.Hour;
            int min = DateTime.Now.Minute;
            ObservableCollection<string> timeCollection = GetTimeCollection();
            int timeIndex = 0;
            for (int i = 0; i < 48; i++)
            {
                var starttime = timeCollection[i].Split(':');
                int timehour = Convert.ToInt16(starttime[0]);
                int timemin = Convert.ToInt16(starttime[1]);
                // At 10:15 the loop stops at slot 20 ("10:00") and returns 21 ("10:30"); at 10:45
                // it returns 22 ("11:00").
                if (min >= 0 && min < 30)
                {
                    if (hour - timehour == 0)
                    {
                        timeIndex = i + 1;
                        break;
                    }
                }
                else
                {
                    if (hour - timehour == 0)
                    {
                        timeIndex = i + 2;
                        break;
                    }
                }
            }
            // The result can be 47 or 48; callers must wrap 48 to slot 0 on the next day.
            return timeIndex;
        }
        /// <summary>
        /// 输入值验证
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="localTimeZone"></param>
        /// <returns></returns>
        static bool ValidateSelectTime(ref string start, ref string end, DateTime startDate, DateTime endDate, string localTimeZone)
        {
            // Turns free-typed "H:m" text plus the picked dates into full timestamps, checks them
            // against the rules below, and on failure leaves the message in reason.
            start = FormatInput(start);
            end = FormatInput(end);
            try
            {
                string[] starts = start.Split(':');
                string[] ends = end.Split(':');
                if (starts[0] == "" || starts[1] == "" || ends[0] == "" || ends[1] == "")
                {
                    throw new ArgumentException();
                }
                // Single digits are padded so "9:5" becomes "09:05" and can match the exact "HHmm"
                // format.
                if (starts[0].Length == 1)
                {
                    starts[0] = "0" + starts[0];
                }
                if (starts[1].Length == 1)
                {
                    starts[1] = "0" + starts[1];
                }
                if (ends[0].Length == 1)
                {
                    ends[0] = "0" + ends[0];
                }
                if (ends[1].Length == 1)
                {
                    ends[1] = "0" + ends[1];
                }
                // A missing separator or a non-numeric part makes the split or ParseExact throw,
                // which ends in the generic input-error message below.
                DateTime startT = DateTime.ParseExact(startDate.ToString("yyyyMMdd") + starts[0] + starts[1], "yyyyMMddHHmm", CultureInfo.CurrentCulture);

                //比较这次选定的开始时间是否大于S当前时区下的时间
                var timeNow = TimeZoneHelper.GetTimeFromTimeZone(localTimeZone);
                DateTime endT = DateTime.ParseExact(endDate.ToString("yyyyMMdd") + ends[0] + ends[1], "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                TimeSpan ts = endT.Subtract(startT);

                // The start must not be earlier than the current time in the chosen zone.
                if (DateTime.Compare(timeNow, startT) > 0)
                {
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_TimeEarlyNow");
                    return false;
                }
                // A span of a full day or more is rejected; for example 09:00 to 09:00 the next
                // day gives Days = 1.
                if (ts.Days >= 1)
                {
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_TimeOverDay");
                    return false;
                }
                // An end before the start gives a negative span, whose Hours or Minutes part is
                // then negative.
                if (ts.Hours < 0 || ts.Minutes < 0)
                {
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_EndEarlyStart");
                    return false;
                }
                if (ts.Days == 0 && ts.Hours == 0 && ts.Minutes == 0)
                {
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_StartEqualEnd");
                    return false;
                }
                // Spans under 15 minutes are refused: 10:00 to 10:10 gives Hours 0 and Minutes 10,
                // which fails here.
                if (ts.Hours <= 0 && ts.Minutes < 15)
                {
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_TimeTooShort");
                    return false;
                }
                // Only after every check passes are the ref strings replaced with the full
                // "yyyyMMddHHmm" values.
                start = startT.ToString("yyyyMMddHHmm");
                end = endT.ToString("yyyyMMddHHmm");
                return true;
            }
            catch (Exception)
            {
                // Any parse or index failure above is reported as an input error rather than
                // thrown to the caller.
                reason = ResourceHelper.LoadLanFromKey("AppointmentView_InputErrTip");
                return false;
            }
        }

        /// <summary>
        /// 开始时间choosechanged事件
        /// </summary>
        public static void StartTChanged()
        {
            // Keeps the end date on the start date or the day after: an end date already later
            // than the start moves to start + 1 day, otherwise it matches the start.
            AppointMeetingViewModel viewModel = ViewModelLocator.GetInstance().AppointMeetingVM;
            if (viewModel.EndDate > viewModel.StartDate)
            {
                viewModel.EndDate = viewModel.StartDate.AddDays(1);
            }
            else
            {
                viewModel.EndDate = viewModel.StartDate;
            }
        }
        /// <summary>
        /// 开始时间combo时间改变了的时间发生时，就去修正下结束时间为开始时间的下一个30分钟
        /// </summary>
        public static void StartTimeComboChanged()
        {
            // Copies the picked start slot into the hour and minute fields and moves the end to
            // the next slot; -1 means no slot is selected.
            AppointMeetingViewModel vm = ViewModelLocator.GetInstance().AppointMeetingVM;
            if (vm == null)
            {
                return;
            }
            if (vm.StarttimeIndex == -1)
            {
                return;
            }
            var starttimes = vm.StartTimeCollection[vm.StarttimeIndex].Split(':');
            vm.StartTimeHour = starttimes[0];
            vm.StartTimeMin = starttimes[1];
            // The end index is set with validation off, and the earlier flag value is restored
            // afterwards.
            bool isneed = vm._isNeedValidate;
            // Slot 47 is "23:30", so the next slot is "00:00" on the following day.
            if (vm.StarttimeIndex == 47)
            {
                vm._isNeedValidate = false;
                vm.EndtimeIndex = 0;
                vm.EndDate = vm.StartDate.AddDays(1);
                vm._isNeedValidate = isneed;
            }
            else
            {
                vm._isNeedValidate = false;
                vm.EndtimeIndex = vm.StarttimeIndex + 1;
                vm._isNeedValidate = isneed;
            }
        }
        /// <summary>
        /// 处理输入的时间，可以加点
        /// </summary>
        /// <param name="inputstr"></param>
        /// <returns></returns>
        static string FormatInput(string inputstr)
        {
            // Only the first separator kind found is replaced, so mixed separators are left as
            // typed and fail to parse later.
            if (inputstr.Contains("："))
            {
                inputstr = inputstr.Replace("：", ":");
            }
            else if (inputstr.Contains("."))
            {
                inputstr = inputstr.Replace(".", ":");
            }
            else if (inputstr.Contains("。"))
            {
                inputstr = inputstr.Replace("。", ":");
            }
            else if (inputstr.Contains(","))
            {
                inputstr = inputstr.Replace(",", ":");
            }
            return inputstr;
        }
        /// <summary>
        /// 与会议密码的处理值有关，与服务器无关系
        /// </summary>
        public static void UserNumberChanged()
        {
            // Switching the number choice changes the password fields locally; nothing is sent to
            // the server here.
            AppointMeetingViewModel vm = ViewModelLocator.GetInstance().AppointMeetingVM;

            if (vm.UseMettingNumSelectIndex == 0)
            {
                //使用可配置编号
                vm.IsNeedPwd = false;
                if (needRandomPwd)
                {
                    vm.MeetingPwd = NextRandomPwd();
                    needRandomPwd = false;
                }
                myselfneedRandomPwd = true;
            }
            else
            {
                //使用自己的编号
                string password = UserInfoDPLService.GetCurrentInfoModel().JoinPwd;
                // Protection is turned on exactly when the account already has a join password,
                // and the user model's flag is set to match.
                vm.IsNeedPwd = UserInfoDPLService.GetCurrentInfoModel().IsNeedRoomPWD = !string.IsNullOrEmpty(password);
                if (string.IsNullOrEmpty(password))
                {
                    if (myselfneedRandomPwd)
                    {
                        vm.MeetingPwd = NextRandomPwd();
                        myselfneedRandomPwd = false;
                    }
                }
                else
                    vm.MeetingPwd = password;
                // Choosing the own number lets a new random password be generated the next time
                // the random-number choice is picked.
                needRandomPwd = true;
            }
        }
        #endregion Private Methods
    }
}
