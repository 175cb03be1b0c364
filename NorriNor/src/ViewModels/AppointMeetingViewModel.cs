/*
 * Backs the window for booking or editing a meeting appointment. It holds bindable state for the
 * subject, personal meeting number, password, start and end dates and times, time zone, error tip
 * and loading overlay, and forwards most window events to static methods of
 * AppointMeetingViewModelService. InitializedCommand wires each command to a private handler that
 * ignores its parameter. ValidateStartTime and ValidateEndTime parse typed times against a date
 * and the current time in TimeZoneId, and store a localized failure message in a static field.
 * ShowErr later publishes whatever message that field holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MToolkit.Log;
using MToolKit.MVVM;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.ViewModels.Services;
namespace NorriNor.ViewModels
{
    public class AppointMeetingViewModel : BaseViewModel
    {
        /// <summary>
        /// Both dates start as the construction moment, time of day included, but validation only
        /// uses their yyyyMMdd part.
        /// </summary>
        private DateTime startDate = DateTime.Now;
        private DateTime endDate = DateTime.Now;
        /// <summary>
        /// A public field, not a property, so assigning a new list raises no change notification.
        /// </summary>
        public List<TimeZoneJson> TimeZoneJsonList = new List<TimeZoneJson>();
        private ObservableCollection<string> starttimeCollection;
        private ObservableCollection<string> endtimeCollection;
        private int starttimeIndex;
        private int endtimeIndex;
        private string meetingTheme;
        private string personalNum;
        private bool isUsePersonalNum;
        private bool isEnLanguage;
        private bool isNeedPwd;
        private string meetingpwd;
        private string _startTimeHour;
        private string _startTimeMin;
        private string _endTimeHour;
        private string _endTimeMin;
        private string validateErrTip;
        private Visibility errvisibility = Visibility.Collapsed;
        private Visibility loadingVisibility = Visibility.Collapsed;
        private ObservableCollection<string> useMeetingNumCollection;
        private int useMettingNumSelectIndex;
        /// <summary>
        /// Visibility's default value is Visible, so this and openPwdVisibility show their elements
        /// until something assigns them.
        /// </summary>
        private Visibility isModifyVisibility;
        private AppointMeetingInfoModel currentMeetingInfo;
        private Visibility openPwdVisibility;
        private int timeZoneSelectIndex;
        private CalendarBlackoutDatesCollection _blackoutDates;
        /// <summary>
        /// When false, both Validate methods return true at once and leave reason untouched.
        /// </summary>
        public bool _isNeedValidate = true;
        /// <summary>
        /// Static, so the last failure message is shared by every instance of this view model;
        /// ShowErr reads whatever was stored last.
        /// </summary>
        private static string reason;

        /// <summary>
        /// 开始时间选择集合
        /// </summary>
        public ObservableCollection<string> StartTimeCollection
        {
            get
            {
                return starttimeCollection;
            }
            set
            {
                starttimeCollection = value;
                RaisePropertyChanged("StartTimeCollection");
            }
        }
        /// <summary>
        /// 结束时间选择集合
        /// </summary>
        public ObservableCollection<string> EndtimeCollection
        {
            get
            {
                return endtimeCollection;
            }
            set
            {
                endtimeCollection = value;
                RaisePropertyChanged("EndtimeCollection");
            }
        }
        /// <summary>
        /// 开始时间索引
        /// </summary>
        public int StarttimeIndex
        {
            get
            {
                return starttimeIndex;
            }
            set
            {
                // Raises only on a real change, so setting the same index again does not notify
                // bindings a second time.
                if (starttimeIndex != value)
                {
                    starttimeIndex = value;
                    RaisePropertyChanged("StarttimeIndex");
                }
            }
        }
        /// <summary>
        /// 结束时间索引
        /// </summary>
        public int EndtimeIndex
        {
            get
            {
                return endtimeIndex;
            }
            set
            {
                if (endtimeIndex != value)
                {
                    endtimeIndex = value;
                    RaisePropertyChanged("EndtimeIndex");
                }
            }
        }

        /// <summary>
        /// 会议主题
        /// </summary>
        public string MeetingTheme
        {
            get
            {
                return meetingTheme;
            }
            set
            {
                meetingTheme = value;
                RaisePropertyChanged("MeetingTheme");
            }
        }
        /// <summary>
        /// 个人会议号
        /// </summary>
        public string PersonalNum
        {
            get
            {
                return personalNum;
            }
            set
            {
                personalNum = value;
                RaisePropertyChanged("PersonalNum");
            }
        }
        /// <summary>
        /// 是否使用个人会议号
        /// </summary>
        public bool IsUsePersonalNum
        {
            get
            {
                return isUsePersonalNum;
            }
            set
            {
                isUsePersonalNum = value;
                RaisePropertyChanged("IsUsePersonalNum");
            }
        }
        /// <summary>
        /// 是否启用英语
        /// </summary>
        public bool IsEnLanguage
        {
            get
            {
                return isEnLanguage;
            }
            set
            {
                isEnLanguage = value;
                RaisePropertyChanged("IsEnLanguage");
            }
        }
        /// <summary>
        /// 是否需要密码
        /// </summary>
        public bool IsNeedPwd
        {
            get
            {
                return isNeedPwd;
            }
            set
            {
                isNeedPwd = value;
                RaisePropertyChanged("IsNeedPwd");
            }
        }
        /// <summary>
        /// 会议密码
        /// </summary>
        public string MeetingPwd
        {
            get
            {
                return meetingpwd;
            }
            set
            {
                meetingpwd = value;
                RaisePropertyChanged("MeetingPwd");
            }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
                RaisePropertyChanged("StartDate");
            }
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
                RaisePropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// 开始时间时
        /// </summary>
        public string StartTimeHour
        {
            get => _startTimeHour;
            set
            {
                // Unlike most setters here, the four hour and minute setters skip notification
                // when the text is unchanged.
                if (_startTimeHour != value)
                {
                    _startTimeHour = value;
                    RaisePropertyChanged("StartTimeHour");
                }
            }
        }
        /// <summary>
        /// 开始时间分
        /// </summary>
        public string StartTimeMin
        {
            get => _startTimeMin;
            set
            {
                if (_startTimeMin != value)
                {
                    _startTimeMin = value;
                    RaisePropertyChanged("StartTimeMin");
                }
            }
        }
        /// <summary>
        /// 结束时间时
        /// </summary>
        public string EndTimeHour
        {
            get => _endTimeHour;
            set
            {
                if (_endTimeHour != value)
                {
                    _endTimeHour = value;
                    RaisePropertyChanged("EndTimeHour");
                }
            }
        }
        /// <summary>
        /// 结束时间分
        /// </summary>
        public string EndTimeMin
        {
            get => _endTimeMin;
            set
            {
                if (_endTimeMin != value)
                {
                    _endTimeMin = value;
                    RaisePropertyChanged("EndTimeMin");
                }
            }
        }
        /// <summary>
        /// 时间验证错误提示
        /// </summary>
        public string ValidateErrTip
        {
            get
            {
                return validateErrTip;
            }
            set
            {
                validateErrTip = value;
                RaisePropertyChanged("ValidateErrTip");
            }
        }
        /// <summary>
        /// 报错显示
        /// </summary>
        public Visibility ErrVisibility
        {
            get
            {
                return errvisibility;
            }
            set
            {
                errvisibility = value;
                RaisePropertyChanged("ErrVisibility");
            }
        }
        /// <summary>
        /// 提示用的会议号集合
        /// </summary>
        public ObservableCollection<string> UseMeetingNumCollection
        {
            get
            {
                return useMeetingNumCollection;
            }
            set
            {
                useMeetingNumCollection = value;
                RaisePropertyChanged("UseMeetingNumCollection");
            }
        }
        /// <summary>
        /// 会议号选择索引
        /// </summary>
        public int UseMettingNumSelectIndex
        {
            get
            {
                return useMettingNumSelectIndex;
            }
            set
            {
                useMettingNumSelectIndex = value;
                RaisePropertyChanged("UseMettingNumSelectIndex");
            }
        }
        /// <summary>
        /// 修改按钮是否显示
        /// </summary>
        public Visibility IsModifyVisibility
        {
            get
            {
                return isModifyVisibility;
            }
            set
            {
                isModifyVisibility = value;
                RaisePropertyChanged("IsModifyVisibility");
            }
        }
        /// <summary>
        /// 只有修改预约时,会赋值
        /// </summary>
        public AppointMeetingInfoModel CurrentMeetingInfo
        {
            get
            {
                return currentMeetingInfo;
            }
            set
            {
                currentMeetingInfo = value;
                RaisePropertyChanged("CurrentMeetingInfo");
            }
        }
        /// <summary>
        /// 会议密码 的状态 检测是否存在展示
        /// </summary>
        public Visibility OpenPwdVisibility
        {
            get
            {
                return openPwdVisibility;
            }
            set
            {
                openPwdVisibility = value;
                RaisePropertyChanged("OpenPwdVisibility");
            }
        }
        public int TimeZoneSelectIndex
        {
            get
            {
                return timeZoneSelectIndex;
            }
            set
            {
                if (timeZoneSelectIndex != value)
                {
                    timeZoneSelectIndex = value;
                    RaisePropertyChanged("TimeZoneSelectIndex");
                }
            }
        }
        /// <summary>
        /// A plain auto-property without notification; validation passes it to
        /// TimeZoneHelper.GetTimeFromTimeZone to get "now".
        /// </summary>
        public string TimeZoneId { get; set; }
        /// <summary>
        /// loading状态
        /// </summary>
        public Visibility LoadingVisibility
        {
            get
            {
                return loadingVisibility;
            }
            set
            {
                loadingVisibility = value;
                RaisePropertyChanged("LoadingVisibility");
            }
        }
        /// <summary>
        /// Replaced as a whole by SetBlackoutDates, so the setter's notification is what tells
        /// bindings about the new ranges.
        /// </summary>
        public CalendarBlackoutDatesCollection BlackoutDates
        {
            get { return _blackoutDates; }
            set
            {
                _blackoutDates = value;
                RaisePropertyChanged("BlackoutDates");
            }
        }

        #region 命令
        public ICommand CloseCommand { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }
        public ICommand WinLoadCommand { get; set; }
        public ICommand ConfirmCommand { get; set; }
        public ICommand StartTChangedCommand { get; set; }
        public ICommand StartTimeComboChanged { get; set; }
        public ICommand EndTimeComboChanged { get; set; }
        public ICommand WinClosingCommand { get; set; }
        public ICommand UseNumberChangedCommand { get; set; }
        public ICommand CloseLoadingCommand { get; set; }
        #endregion
        /// <summary>
        /// 初始化属性
        /// </summary>
        #region 初始化属性
        protected override void InitializedAttribute()
        {

        }
        #endregion

        /// <summary>
        /// 初始化命令
        /// </summary>
        #region 初始化命令
        protected override void InitializedCommand()
        {
            // Every handler takes an object parameter only to fit DelegateCommand<object>; none of
            // them reads it.
            CloseCommand = new DelegateCommand<object>(Close);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
            WinLoadCommand = new DelegateCommand<object>(WinLoad);
            ConfirmCommand = new DelegateCommand<object>(Comfirm);
            StartTChangedCommand = new DelegateCommand<object>(StartDataChanged);
            StartTimeComboChanged = new DelegateCommand<object>(StartTimeChanged); 
            EndTimeComboChanged = new DelegateCommand<object>(EndTimeChanged);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
            UseNumberChangedCommand = new DelegateCommand<object>(UseNumberChanged);
            // Only hides the loading overlay; it does not cancel any commit in progress.
            CloseLoadingCommand =
                new DelegateCommand<object>((_) => LoadingVisibility = Visibility.Collapsed);
        }
        #endregion
        /// <summary>
        /// 注册消息和多语言
        /// </summary>
        #region 注册消息和多语言
        protected override void RegisterLanguageHandle()
        {

        }

        #endregion
        /// <summary>
        /// The service load runs first, then the language flag is set. Only the exact,
        /// case-sensitive string "zh-cn" counts as Chinese; any other value, null included, selects
        /// English.
        /// </summary>
        private void WinLoad(object j)
        {
            AppointMeetingViewModelService.WinLoad();
            if (SoftwareInfoModel.Instance.Language == "zh-cn")
                IsEnLanguage = false;
            else
                IsEnLanguage = true;
        }

        private void Close(object j)
        {
            AppointMeetingViewModelService.Close();
        }
      
        private void WinMove(object j)
        {
            AppointMeetingViewModelService.MouseLeftButtonDown();
        }

        /// <summary>
        /// Async void, so the command returns at the first incomplete await, before CommitAppoint
        /// finishes.
        /// </summary>
        private async void Comfirm(object j)
        {
            await AppointMeetingViewModelService.CommitAppoint();
        }
        private void StartDataChanged(object j)
        {
            AppointMeetingViewModelService.StartTChanged();
        }
        private void StartTimeChanged(object j)
        {
            AppointMeetingViewModelService.StartTimeComboChanged();
        }
        private bool StartTimeCanExecute(object arg)
        {
            return true;
        }
        private bool EndTimeCanExecute(object arg)
        {
            return true;
        }
        /// <summary>
        /// Copies the chosen "HH:mm" entry into the end hour and minute fields. For example,
        /// "09:30" gives EndTimeHour "09" and EndTimeMin "30".
        /// </summary>
        private void EndTimeChanged(object obj)
        {
            try
            {
                // A negative index means nothing is selected, so the fields are left as they are.
                if (EndtimeIndex < 0)
                    return;
                // An index past the end of the collection, or an entry without a colon, throws
                // here; the catch below only logs it.
                string[] value = EndtimeCollection[EndtimeIndex].Split(':');
                EndTimeHour = value[0];
                EndTimeMin = value[1];
            }
            catch (Exception e)
            {
                LogHelper.LogError(e.Message);
            }
        }
        /// <summary>
        /// Hides the overlays before the window is unregistered, so the view model's visible state
        /// is reset on close.
        /// </summary>
        private void WinClosing(object j)
        {
            LoadingVisibility = Visibility.Collapsed;
            ErrVisibility = Visibility.Collapsed;
            // Removes the window's entry under the key "AppointmentMeetingView" from
            // WindowOprHelper.
            WindowOprHelper.RemoveWindowInstance("AppointmentMeetingView");
        }
        private void UseNumberChanged(object j)
        {
            AppointMeetingViewModelService.UserNumberChanged();
        }
        /// <summary>
        /// 设置预约的时间
        /// </summary>
        /// <param name="newStartTime">开始时间</param>
        /// <param name="newEndTime">结束时间</param>
        public void SetNewDateTimeInfo(DateTime newStartTime, DateTime newEndTime)
        {
            // Sets both dates first, then tries to match each time of day against the preset
            // "HH:mm" entries. StartTimeCollection must already be filled, or IndexOf throws.
            StartDate = newStartTime;
            EndDate = newEndTime;
            int tmpstart = StartTimeCollection.IndexOf(newStartTime.ToString("HH:mm"));
            int tmpend= StartTimeCollection.IndexOf(newEndTime.ToString("HH:mm"));
            // If the time is not a preset entry, its hour and minute go into the text fields
            // unpadded. For example, 9:05 becomes "9" and "5"; validation pads them back later.
            if (tmpstart<0)
            {
                StartTimeHour = newStartTime.Hour.ToString();
                StartTimeMin = newStartTime.Minute.ToString();
            }
            else
            {
                StarttimeIndex = tmpstart; ;
            }
            if (tmpend < 0)
            {
                EndTimeHour = newEndTime.Hour.ToString();
                EndTimeMin = newEndTime.Minute.ToString();
            }
            else
            {
                EndtimeIndex = tmpend; ;
            }

        }

        /// <summary>
        /// 只有修改预约的时候,会赋予仅限日期
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public void SetBlackoutDates(DateTime startTime, DateTime endTime)
        {
            // CalendarDateRange includes both end days, so every day from startTime to endTime
            // inclusive becomes blacked out.
            var disEnableDate = new CalendarDateRange(startTime, endTime);
            // CalendarBlackoutDatesCollection needs an owning Calendar, so a new one is created
            // here just to own the collection.
            var calendar = new System.Windows.Controls.Calendar();
            BlackoutDates = new CalendarBlackoutDatesCollection(calendar) { disEnableDate };
        }
        /// <summary>
        /// 验证开始时间
        /// </summary>
        /// <param name="start"></param>
        /// <param name="startDate"></param>
        /// <returns></returns>
        public bool ValidateStartTime(string start, DateTime startDate)
        {
            // FormatInput runs before the try, so a null start throws out of this method instead
            // of returning false.
            if (_isNeedValidate)
            {
                start = FormatInput(start);
                try
                {
                    // Only the first two parts are used, so "9:30:15" is read as 9:30. Input
                    // without any separator leaves one part, and indexing the second one throws
                    // into the catch, which reports an input error.
                    string[] Timestart = start.Split(':');
                    if (Timestart[0] == "" || Timestart[1] == "")
                    {
                        throw new ArgumentException();
                    }
                    // Single digits are padded so the exact format matches. For example, "9:5"
                    // becomes "09" and "05" and is parsed as yyyyMMdd0905 on startDate's day.
                    if (Timestart[0].Length == 1)
                    {
                        Timestart[0] = "0" + Timestart[0];
                    }
                    if (Timestart[1].Length == 1)
                    {
                        Timestart[1] = "0" + Timestart[1];
                    }
                    // ParseExact rejects hours above 23, minutes above 59 and three-digit parts;
                    // those failures land in the catch as input errors.
                    DateTime starttime = DateTime.ParseExact(startDate.ToString("yyyyMMdd") + Timestart[0] + Timestart[1],
                        "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                    DateTime now = TimeZoneHelper.GetTimeFromTimeZone(TimeZoneId);
                    // A start equal to the current zone time still passes; only a start strictly
                    // earlier than now fails.
                    if (DateTime.Compare(now, starttime) > 0)
                    {
                        reason = ResourceHelper.LoadLanFromKey("AppointmentView_TimeEarlyNow");
                        return false;
                    }
                    return true;
                }
                catch (Exception)
                {
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_InputErrTip");
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 验证结束时间
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public bool ValidateEndTime(string start, string end, DateTime startDate, DateTime endDate)
        {
            // Applies the same parsing and padding as ValidateStartTime to both times. Each time
            // is combined with its own date, so a meeting can cross midnight, for example 23:30 to
            // 00:30 on the next day.
            if (_isNeedValidate)
            {
                start = FormatInput(start);
                end = FormatInput(end);
                try
                {
                    string[] Timestart = start.Split(':');
                    string[] Timeend = end.Split(':');
                    if (Timestart[0] == "" || Timestart[1] == "" || Timeend[0] == "" || Timeend[1] == "")
                    {
                        throw new ArgumentException();
                    }
                    if (Timestart[0].Length == 1)
                    {
                        Timestart[0] = "0" + Timestart[0];
                    }
                    if (Timestart[1].Length == 1)
                    {
                        Timestart[1] = "0" + Timestart[1];
                    }
                    if (Timeend[0].Length == 1)
                    {
                        Timeend[0] = "0" + Timeend[0];
                    }
                    if (Timeend[1].Length == 1)
                    {
                        Timeend[1] = "0" + Timeend[1];
                    }
                    DateTime starttime = DateTime.ParseExact(startDate.ToString("yyyyMMdd") + Timestart[0] + Timestart[1],
                        "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                    DateTime now = TimeZoneHelper.GetTimeFromTimeZone(TimeZoneId);
                    DateTime endtime = DateTime.ParseExact(endDate.ToString("yyyyMMdd") + Timeend[0] + Timeend[1],
                        "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                    // The span is end minus start; the checks below run in order, and the first
                    // one that fails sets the reason.
                    var dt = endtime.Subtract(starttime);
                    if (DateTime.Compare(now, starttime) > 0)
                    {
                        reason = ResourceHelper.LoadLanFromKey("AppointmentView_TimeEarlyNow");
                        return false;
                    }
                    // A span of 24 hours or more is rejected, so 10:00 to 10:00 on the next day
                    // gives the over-a-day message.
                    if (dt.Days >= 1)
                    {
                        reason = ResourceHelper.LoadLanFromKey("AppointmentView_TimeOverDay");
                        return false;
                    }
                    // A negative TimeSpan has negative Hours and Minutes; for example, end 30
                    // minutes before start gives Minutes -30.
                    if (dt.Hours < 0 || dt.Minutes < 0)
                    {
                        reason = ResourceHelper.LoadLanFromKey("AppointmentView_EndEarlyStart");
                        return false;
                    }
                    if (dt.Days == 0 && dt.Hours == 0 && dt.Minutes == 0)
                    {
                        reason = ResourceHelper.LoadLanFromKey("AppointmentView_StartEqualEnd");
                        return false;
                    }
                    // At this point the span is positive and under a day. Spans under 15 minutes
                    // fail: 10:00 to 10:10 is rejected, and 10:00 to 11:05 passes because Hours is
                    // 1.
                    if (dt.Hours <= 0 && dt.Minutes < 15)
                    {
                        reason = ResourceHelper.LoadLanFromKey("AppointmentView_TimeTooShort");
                        return false;
                    }
                    start = starttime.ToString("yyyyMMddHHmm");
                    end = endtime.ToString("yyyyMMddHHmm");
                    return true;
                }
                catch (Exception)
                {
                    reason = ResourceHelper.LoadLanFromKey("AppointmentView_InputErrTip");
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Only the first separator found is converted, checked in this order: full-width colon,
        /// '.', '。', ','. For example, "9.30" becomes "9:30". A string that mixes two of them keeps
        /// the later-listed one unchanged.
        /// </summary>
        private static string FormatInput(string inputstr)
        {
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
        /// Shows whatever the last failed validation stored. It does not check that validation ran
        /// or failed, so the message may be null or left over from an earlier call.
        /// </summary>
        public void ShowErr()
        {
            ValidateErrTip = reason;
            ErrVisibility = Visibility.Visible;
        }
    }
}
