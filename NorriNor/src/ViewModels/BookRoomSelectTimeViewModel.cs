/*
 * A WPF view model for a meeting-room booking window. It holds the bound state for the chosen
 * date, the full room list and its filtered view, the room-name search, the group filter, the time
 * and password fields, and the custom maximize and restore chrome. Most user actions, such as
 * time-selector mouse events, adding or removing a room, confirm, cancel, complete, date change
 * and scrolling, are forwarded to BookRoomSelectTimeViewModelService. Both load commands show a
 * loading overlay and await that service's WinLoadAysnc before enabling completion. The room-name
 * search and the group choice clear each other, and both reapply a predicate on
 * BookDetailInfosView.
 */
using MControls;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.ViewModels.Services;
using NorriNor.Views;
using System.Security.Cryptography;
using System.Windows.Media;
using System.Runtime.InteropServices;

using PointF = System.Windows.Point;  //替换 PointF 为 Point

namespace NorriNor.ViewModels
{
    /// <summary>
    /// Only three base-class hooks are used: InitializedCommand, InitializedAttribute and
    /// RegisterLanguageHandle. The last two are overridden with empty bodies.
    /// </summary>
    public class BookRoomSelectTimeViewModel : BaseViewModel
    {
        //编辑预约时用 当前预约信息
        public AppointMeetingInfoModel EditBookInfo { get; set; } = new AppointMeetingInfoModel();

        public bool IsEditBookInfo { get; set; }

        //页面上需要修改的属性
        private DateTime selectDate;
        /// <summary>
        /// The setter does nothing when the value is unchanged. On a real change it raises the
        /// notification and asks the service to reload for the new date, unless
        /// ignoreSelectedDateChanged is true. That flag starts true and is set back to true in
        /// winClosing, so assignments during loading do not start a query. The list scrolls to the
        /// top on every real change, whatever the flag says.
        /// </summary>
        public DateTime SelectDate
        {
            get { return selectDate; }
            set
            {
                if (selectDate != value)
                {
                    selectDate = value;
                    RaisePropertyChanged("SelectDate");
                    if (!ignoreSelectedDateChanged)
                        BookRoomSelectTimeViewModelService.SeletedDateChanged();
                    ScrollToTop();
                }
            }
        }

        //页面上需要修改的属性 全集 包括空闲，不空闲，但页面展示时，需要有条件过滤
        private ObservableCollection<BookRoomDetailInfoModel> bookDetailInfos = new ObservableCollection<BookRoomDetailInfoModel>();
        /// <summary>
        /// Replacing this collection only raises a notification. BookDetailInfosView is a separate
        /// property, so a view built over the old collection keeps showing the old items until a
        /// new view is assigned.
        /// </summary>
        public ObservableCollection<BookRoomDetailInfoModel> BookDetailInfos
        {
            get { return bookDetailInfos; }
            set
            {
                bookDetailInfos = value;
                RaisePropertyChanged("BookDetailInfos");
            }
        }

        //页面上需要修改的属性 实际展示是否有结果
        private ICollectionView bookDetailInfosView;
        /// <summary>
        /// FilterItems installs its predicate on whatever view is here. While this is null, as
        /// after winClosing, FilterItems returns at once and the not-found hint is left unchanged.
        /// Assigning a new view does not reapply the filter.
        /// </summary>
        public ICollectionView BookDetailInfosView
        {
            get { return bookDetailInfosView; }
            set
            {
                bookDetailInfosView = value;
                RaisePropertyChanged("BookDetailInfosView");
            }
        }

        private string selectedRoomName;
        /// <summary>
        /// Searching by name and filtering by group exclude each other. Typing a non-empty name
        /// switches GroupName back to the localized "all groups" text. Choosing a specific group
        /// empties the name.
        /// </summary>
        public string SelectedRoomName
        {
            get { return selectedRoomName; }
            set
            {
                if (selectedRoomName != value)
                {
                    selectedRoomName = value;
                    // The nested GroupName setter sets the group to the all-groups text, so its
                    // own clearing test is false and it does not write back here. It does run
                    // FilterItems once, and this setter runs it again. Example: with group "A"
                    // selected, typing "301" sets the group to all groups and filters twice, both
                    // times by "301".
                    if (!string.IsNullOrEmpty(selectedRoomName) && GroupName != ResourceHelper.LoadLanFromKey("SelectAppointTypeView_AllGroups"))
                        GroupName = ResourceHelper.LoadLanFromKey("SelectAppointTypeView_AllGroups");
                    RaisePropertyChanged("SelectedRoomName");

                    // 搜索框内容发生变化时过滤列表
                    if (value != null)
                        FilterItems();
                }
            }
        }

        //页面上需要修改的属性 是否展示“无会议室”提示
        private Visibility notfoundVisibility = Visibility.Collapsed;
        public Visibility NotfoundVisibility
        {
            get { return notfoundVisibility; }
            set { notfoundVisibility = value; RaisePropertyChanged("NotfoundVisibility"); }
        }


        //页面上需要修改的属性
        private ObservableCollection<string> meetingRoomGroups = new ObservableCollection<string>();
        public ObservableCollection<string> MeetingRoomGroups
        {
            get { return meetingRoomGroups; }
            set { meetingRoomGroups = value; RaisePropertyChanged("MeetingRoomGroups"); }
        }

        private string groupName;
        /// <summary>
        /// Choosing any value other than the all-groups text empties a non-empty SelectedRoomName.
        /// That nested setter sees an empty string, so it leaves GroupName alone. It still calls
        /// FilterItems, so the filter is applied twice.
        /// </summary>
        public string GroupName
        {
            get { return groupName; }
            set
            {
                if (groupName != value)
                {
                    groupName = value;

                    // The comparison uses the localized all-groups text, so this works in either
                    // UI language as long as the resource key returns the same string each time.
                    if (groupName != ResourceHelper.LoadLanFromKey("SelectAppointTypeView_AllGroups") && !string.IsNullOrEmpty(SelectedRoomName))
                        SelectedRoomName = string.Empty;
                    RaisePropertyChanged("GroupName");

                    // 选择会议室组发生变化时过滤列表
                    if (value != null)
                        FilterItems();
                }
            }
        }

        //页面上需要修改的属性
        private ObservableCollection<BookRoomDetailInfoModel> allSeletedRoominfo = new ObservableCollection<BookRoomDetailInfoModel>();
        public ObservableCollection<BookRoomDetailInfoModel> AllSelectedRoomInfo
        {
            get { return allSeletedRoominfo; }
            set
            {
                allSeletedRoominfo = value;
                RaisePropertyChanged("AllSelectedRoomInfo");
            }
        }

        private ObservableCollection<BookRoomDetailInfoModel> allBeAddRoomInfo = new ObservableCollection<BookRoomDetailInfoModel>();
        public ObservableCollection<BookRoomDetailInfoModel> AllBeAddRoomInfo
        {
            get { return allBeAddRoomInfo; }
            set
            {
                allBeAddRoomInfo = value;
                RaisePropertyChanged("AllBeAddRoomInfo");
            }
        }

        //是否页面加载快速移动状态
        public bool ignoreSelectedDateChanged = true;

        //页面上需要修改的属性
        private bool isEnLanguage;
        public bool IsEnLanguage
        {
            get { return isEnLanguage; }
            set
            {
                isEnLanguage = value;
                RaisePropertyChanged("IsEnLanguage");
            }
        }

        //页面上需要修改的属性
        private BookRoomDetailInfoModel selectedRoomInfo;
        public BookRoomDetailInfoModel SelectedRoomInfo
        {
            get { return selectedRoomInfo; }
            set
            {
                selectedRoomInfo = value;
                RaisePropertyChanged("SelectedRoomInfo");
            }
        }

        //页面上需要修改的属性
        private string selectTimeTipText;
        public string SelectTimeTipText
        {
            get { return selectTimeTipText; }
            set
            {
                selectTimeTipText = value;
                RaisePropertyChanged("SelectTimeTipText");
            }
        }

        //页面上需要修改的属性
        private string selectTimeText;
        public string SelectTimeText
        {
            get { return selectTimeText; }
            set
            {
                selectTimeText = value;
                RaisePropertyChanged("SelectTimeText");
            }
        }


        //页面上需要修改的属性
        private Visibility finishiInfoVisibility = Visibility.Visible;
        /// <summary>
        /// While this is Visible, FilterItems keeps the not-found hint hidden even when no rooms
        /// match. A double-click on the title bar also does nothing in winMove.
        /// </summary>
        public Visibility FinishiInfoVisibility
        {
            get { return finishiInfoVisibility; }
            set { finishiInfoVisibility = value; RaisePropertyChanged("FinishiInfoVisibility"); }
        }

        //页面上需要修改的属性
        private string startTimeText;
        public string StartTimeText
        {
            get { return startTimeText; }
            set
            {
                startTimeText = value;
                RaisePropertyChanged("StartTimeText");
            }
        }

        //页面上需要修改的属性
        private string endTimeText;
        public string EndTimeText
        {
            get { return endTimeText; }
            set
            {
                endTimeText = value;
                RaisePropertyChanged("EndTimeText");
            }
        }



        private bool isNeedPwd;
        //页面上需要修改的属性
        public bool IsNeedPwd
        {
            get { return isNeedPwd; }
            set
            {
                isNeedPwd = value;
                RaisePropertyChanged("IsNeedPwd");
            }
        }

        //页面上需要修改的属性
        private string meetingThemeText;
        public string MeetingThemeText
        {
            get { return meetingThemeText; }
            set
            {
                meetingThemeText = value;
                RaisePropertyChanged("MeetingThemeText");
            }
        }

        private string _timeZone;
        //页面上需要修改的属性
        public string TimeZone
        {
            get => _timeZone;
            set
            {
                if (_timeZone != value)
                {
                    _timeZone = value;
                    RaisePropertyChanged(nameof(TimeZone));
                }
            }
        }

        private string displayTimeZone;
        public string DisplayTimeZone
        {
            get => displayTimeZone;
            set
            {
                if (displayTimeZone != value)
                {
                    displayTimeZone = value;
                    RaisePropertyChanged(nameof(DisplayTimeZone));
                }
            }
        }

        public string TimeZoneId { get; set; }


        //页面上需要修改的属性
        private int useMettingNumSelectIndex;
        /// <summary>
        /// Index 0 hides the password box and every other index shows it. The same rule appears in
        /// the selection-changed command and in both load methods.
        /// </summary>
        public int UseMettingNumSelectIndex
        {
            get { return useMettingNumSelectIndex; }
            set
            {
                useMettingNumSelectIndex = value;
                RaisePropertyChanged("UseMettingNumSelectIndex");
            }
        }


        //页面上需要修改的属性
        private string passwordText = "";
        public string PasswordText
        {
            get { return passwordText; }
            set
            {
                passwordText = value;
                RaisePropertyChanged("PasswordText");
            }
        }

        //页面上需要修改的属性
        private Visibility errVisibility = Visibility.Collapsed;
        public Visibility ErrVisibility
        {
            get { return errVisibility; }
            set
            {
                errVisibility = value;
                RaisePropertyChanged("ErrVisibility");
            }
        }

        //页面上需要修改的属性
        private string errTip;
        public string ErrTip
        {
            get { return errTip; }
            set
            {
                errTip = value;
                RaisePropertyChanged("ErrTip");
            }
        }


        //页面上需要修改的属性
        private Visibility goBackVisibility;
        public Visibility GoBackVisibility
        {
            get { return goBackVisibility; }
            set
            {
                goBackVisibility = value;
                RaisePropertyChanged("GoBackVisibility");
            }
        }

        //页面上需要修改的属性
        private Visibility pswVisibility;
        public Visibility PswVisibility
        {
            get { return pswVisibility; }
            set
            {
                pswVisibility = value;
                RaisePropertyChanged("PswVisibility");
            }
        }

        //页面上需要修改的属性
        private Visibility isModifyVisibility;
        public Visibility IsModifyVisibility
        {
            get { return isModifyVisibility; }
            set
            {
                isModifyVisibility = value;
                RaisePropertyChanged("IsModifyVisibility");
            }
        }


        private Visibility loadingVisibility = Visibility.Collapsed;
        public Visibility LoadingVisibility
        {
            get { return loadingVisibility; }
            set { loadingVisibility = value; RaisePropertyChanged("LoadingVisibility"); }
        }

        //页面上需要修改的属性
        private Visibility miniSizeVisibility = Visibility.Visible;
        public Visibility MiniSizeVisibility
        {
            get { return miniSizeVisibility; }
            set
            {
                miniSizeVisibility = value;
                RaisePropertyChanged("MiniSizeVisibility");
            }
        }

        //页面上需要修改的属性
        private Visibility maxSizeGridVisibility = Visibility.Visible;
        public Visibility MaxSizeGridVisibility
        {
            get { return maxSizeGridVisibility; }
            set
            {
                maxSizeGridVisibility = value;
                RaisePropertyChanged("MaxSizeGridVisibility");
            }
        }

        //页面上需要修改的属性
        private Visibility maxSizeVisibility = Visibility.Visible;
        public Visibility MaxSizeVisibility
        {
            get { return maxSizeVisibility; }
            set
            {
                maxSizeVisibility = value;
                RaisePropertyChanged("MaxSizeVisibility");
            }
        }

        //页面上需要修改的属性
        private Visibility toNormalSizeVisibility = Visibility.Collapsed;
        public Visibility ToNormalSizeVisibility
        {
            get { return toNormalSizeVisibility; }
            set
            {
                toNormalSizeVisibility = value;
                RaisePropertyChanged("ToNormalSizeVisibility");
            }
        }

        //页面上需要修改的属性
        private bool isMaxScreen = false;
        public bool IsMaxScreen
        {
            get { return isMaxScreen; }
            set
            {
                isMaxScreen = value;
                RaisePropertyChanged("IsMaxScreen");
            }
        }


        //页面上需要修改的属性
        private Thickness chromeThickness = new Thickness(4);
        public Thickness ChromeThickness
        {
            get { return chromeThickness; }
            set
            {
                chromeThickness = value;
                RaisePropertyChanged("ChromeThickness");
            }
        }


        /// <summary>
        /// This is false while the service is loading rooms and becomes true only after
        /// WinLoadAysnc completes and the waiting window is closed.
        /// </summary>
        private bool canComplete;
        public bool CanComplete
        {
            get { return canComplete; }
            set
            {
                canComplete = value;
                RaisePropertyChanged("CanComplete");
            }
        }

        /// <summary>
        /// The window position captured in winLoad. confirm uses it to put the window back where it
        /// first appeared. It is static, so every instance shares it.
        /// </summary>
        private static double DefaultWinLeft, DefaultWinTop;

        /// <summary>
        /// The bounds saved by MaxSize and restored by ToNormalSize. They are static, so the last
        /// window maximized in the process decides what any later restore uses.
        /// </summary>
        private static double WinLeft = 0, WinTop = 0, WinWidth = 0, WinHeight = 0;

        public ICommand MiniSizeCommand { get; set; }
        public ICommand MaxSizeCommand { get; set; }
        public ICommand ToNormalSizeCommand { get; set; }

        protected override void InitializedAttribute()
        {

        }

        /// <summary>
        /// The view assigns this delegate to scroll its list. It is a plain field, so each
        /// assignment replaces the previous handler, and ScrollToTop does nothing while it is
        /// unset.
        /// </summary>
        public System.Action ScrollToTopRequested;

        public ICommand WinLoadCommand { get; set; }
        public ICommand BackLoadCommand { get; set; }
        public ICommand WinMoveCommand { get; set; }
        public ICommand WinClosingCommand { get; set; }

        public ICommand WinCloseComand { get; set; }

        public ICommand TimeSelectorMouseMoveCommand { get; set; }
        public ICommand TimeSelectorClickCommand { get; set; }
        public ICommand TimeSelectorMouseEnterCommand { get; set; }
        public ICommand TimeSelectorMouseLeaveCommand { get; set; }


        public ICommand CancelCommand { get; set; }
        public ICommand ConfirmCommand { get; set; }
        public ICommand ConfirmMouseEnterCommand { get; set; }
        public ICommand CompleteCommand { get; set; }


        public ICommand AddDeviceToMeetingCommand { get; set; }
        public ICommand RemoveDeviceFromMeetingCommand { get; set; }

        public ICommand DatePickerSelectedChangedCommand { get; set; }
        public ICommand CbxSelectionChangedCommand { get; set; }
        public ICommand ScrollViwerChangedCommand { get; set; }
        public ICommand ScrollViewerScrollChangedCommand { get; set; }

        public ICommand TbxTextChanged { get; set; }

        public List<TimeZoneJson> TimeZoneJsonList = new List<TimeZoneJson>();

        public ICommand CloseLoadingCommand { get; set; }

        /// <summary>
        /// Every command takes an object parameter except WinMoveCommand. That one expects an
        /// EventCommandParameter that carries the window and the mouse-button event arguments.
        /// </summary>
        protected override void InitializedCommand()
        {
            WinLoadCommand = new DelegateCommand<object>(winLoad);
            BackLoadCommand = new DelegateCommand<object>(BackLoad);
            WinCloseComand = new DelegateCommand<object>(winClosed);
            WinMoveCommand = new DelegateCommand<EventCommandParameter>(winMove);
            WinClosingCommand = new DelegateCommand<object>(winClosing);

            TimeSelectorMouseMoveCommand = new DelegateCommand<object>(timeselectorMouseMove);
            TimeSelectorClickCommand = new DelegateCommand<object>(timeSelectorClick);
            TimeSelectorMouseEnterCommand = new DelegateCommand<object>(timeSelectorMouseEnter);
            TimeSelectorMouseLeaveCommand = new DelegateCommand<object>(timeSelectorMouseLeave);

            CancelCommand = new DelegateCommand<object>(cancel);
            ConfirmCommand = new DelegateCommand<object>(confirm);
            ConfirmMouseEnterCommand = new DelegateCommand<object>(confirmMouseEnter);
            CompleteCommand = new DelegateCommand<object>(complete);

            AddDeviceToMeetingCommand = new DelegateCommand<object>(addDeviceToMeeting);
            RemoveDeviceFromMeetingCommand = new DelegateCommand<object>(removeDeviceFromMeeting);


            DatePickerSelectedChangedCommand = new DelegateCommand<object>(datePickerSelectedChanged);
            // The command parameter is ignored. The password box visibility is worked out from the
            // bound UseMettingNumSelectIndex, which the binding has already updated.
            CbxSelectionChangedCommand = new DelegateCommand<object>(selection =>
            {
                if (UseMettingNumSelectIndex == 0)
                {
                    PswVisibility = Visibility.Collapsed;
                }
                else
                {
                    PswVisibility = Visibility.Visible;
                }
            });
            ScrollViewerScrollChangedCommand = new DelegateCommand<object>(ScrollViewerScrollChanged);

            MiniSizeCommand = new DelegateCommand<object>(MiniSize);
            MaxSizeCommand = new DelegateCommand<object>(MaxSize);
            ToNormalSizeCommand = new DelegateCommand<object>(ToNormalSize);
            TbxTextChanged = new DelegateCommand<object>(SelectedByRoomName);
            // This lets the user close the overlay by hand. It does not touch CanComplete.
            CloseLoadingCommand = new DelegateCommand<object>(_ => LoadingVisibility = Visibility.Collapsed);
        }

        public BookRoomSelectTimeViewModel()
        {
        }

        /// <summary>
        /// This runs the same sequence as winLoad, but it does not capture the default window
        /// position. First it resets the chrome to the normal-size state: a 4-pixel chrome border,
        /// the maximize button shown and the restore button hidden. IsMaxScreen and the actual
        /// window bounds are not changed here.
        /// </summary>
        private async void BackLoad(object obj)
        {
            ChromeThickness = new Thickness(4);
            MaxSizeVisibility = System.Windows.Visibility.Visible;
            ToNormalSizeVisibility = System.Windows.Visibility.Collapsed;

            //窗体关闭时 当前查询的会议室也取消
            CanComplete = false;
            LoadingVisibility = Visibility.Visible;
            // If the awaited call throws, the steps below are skipped. The overlay then stays
            // visible and CanComplete stays false.
            await BookRoomSelectTimeViewModelService.WinLoadAysnc();

            LoadingVisibility = Visibility.Collapsed;

            if (UseMettingNumSelectIndex == 0)
                PswVisibility = Visibility.Collapsed;
            else
                PswVisibility = Visibility.Visible;

            // The exact, case-sensitive text "zh-cn" selects Chinese. Any other value, including
            // "zh-CN", sets IsEnLanguage to true.
            if (SoftwareInfoModel.Instance.Language == "zh-cn")
                IsEnLanguage = false;
            else
                IsEnLanguage = true;

            //最后把等待窗体关闭掉
            if (WindowOprHelper.IsExist("WaittingView"))
                WindowOprHelper.CloseWindow("WaittingView");

            CanComplete = true;
        }

        /// <summary>
        /// The refresh is pushed to a thread-pool task and then queued back onto the UI dispatcher,
        /// so it runs after the current text-change handling has finished. It reruns the predicate
        /// already installed, which reads SelectedRoomName as it is at that moment. It does not
        /// update NotfoundVisibility.
        /// </summary>
        private void SelectedByRoomName(object obj)
        {
            _ = Task.Run(() =>
            {
                Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    BookDetailInfosView.Refresh();
                }));
            });
        }

        /// <summary>
        /// The predicate reads SelectedRoomName and GroupName each time it runs, not when it is
        /// created. Any later Refresh therefore uses the current search values without reinstalling
        /// the filter.
        /// </summary>
        private void FilterItems()
        {
            if (BookDetailInfosView == null) return;
            ScrollToTop();
            BookDetailInfosView.Filter = (item) =>
            {
                // Items that are not BookRoomDetailInfoModel are always hidden.
                if (item is not BookRoomDetailInfoModel model) return false;

                // 组合搜索条件（原有逻辑）
                if(!string.IsNullOrEmpty(SelectedRoomName))
                {
                    bool nameMatch = model.DeviceName.IndexOf(SelectedRoomName, StringComparison.OrdinalIgnoreCase) >= 0;
                    // Contains here uses ordinal, case-sensitive matching, unlike the IndexOf call
                    // above, which ignores case.
                    bool nameNumber = model.DeviceNumber.Contains(SelectedRoomName);
                    return nameMatch || nameNumber;
                }
                // With no name, a specific group keeps only rooms whose GroupName is exactly equal
                // to it. An empty or all-groups value keeps every room.
                if (!string.IsNullOrEmpty(GroupName) && GroupName != ResourceHelper.LoadLanFromKey("SelectAppointTypeView_AllGroups"))
                    return model.GroupName == GroupName;

                return true;
            };
            BookDetailInfosView.Refresh();
            // When no room matches, the not-found hint is shown only if FinishiInfoVisibility is
            // not Visible.
            if (BookDetailInfosView.IsEmpty)
                NotfoundVisibility = FinishiInfoVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            else
                NotfoundVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// This is static, so it only acts on the window passed in. Any other parameter type is
        /// ignored.
        /// </summary>
        public static void MiniSize(object parameter)
        {
            if (parameter is not BookRoomSelectTimeView window) return;
            window.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// This maximizes by setting the window bounds to a screen's working area rather than
        /// setting WindowState, so the taskbar stays visible. The current bounds are saved first,
        /// for ToNormalSize.
        /// </summary>
        public static void MaxSize(object parameter)
        {
            if (parameter is not BookRoomSelectTimeView window) return;
            if (window.DataContext is not BookRoomSelectTimeViewModel viewModel) return;

            // 保存窗口当前位置和大小
            WinLeft = window.Left;
            WinTop = window.Top;
            WinWidth = window.ActualWidth;
            WinHeight = window.ActualHeight;

            viewModel.MaxSizeVisibility = Visibility.Collapsed;
            viewModel.ToNormalSizeVisibility = Visibility.Visible;

            // System.Windows.Forms.Screen reports device pixels, while WPF sizes are
            // device-independent units. For example, at 150% scaling PixelsPerDip is 1.5, so toPix
            // is about 0.667 and a 1920x1040 working area becomes about 1280x693.
            double toPix = 1;
            var allScreens = System.Windows.Forms.Screen.AllScreens;

            DpiScale dpi = VisualTreeHelper.GetDpi(window);
            toPix = 1 / dpi.PixelsPerDip;
            // Only the first two entries of AllScreens are considered. The screen is chosen by
            // comparing the window's horizontal centre with the scaled left edge of screen 1.
            // Example: screen 1 starts at 1920 and toPix is 1, and a window at Left 1500 and width
            // 800 has its centre at 1900. That is less than 1920, so screen 0 is used.
            if (allScreens != null && allScreens.Length > 1)// 用户配置的主副屏
            {
                // 获取屏幕宽度一半的范围为屏幕位置范围
                // 当前窗口的左边水平位置小于副屏的水平起点，最大化副屏
                if (window.Left + window.ActualWidth / 2 < allScreens[1].Bounds.X * toPix)
                {
                    window.Left = allScreens[0].WorkingArea.X;
                    window.Top = allScreens[0].WorkingArea.Y;
                    window.Width = allScreens[0].WorkingArea.Width * toPix;
                    window.Height = allScreens[0].WorkingArea.Height * toPix;
                }
                else
                {
                    window.Left = allScreens[1].WorkingArea.X * toPix;
                    window.Top = allScreens[1].WorkingArea.Y * toPix;
                    window.Width = allScreens[1].WorkingArea.Width * toPix;
                    window.Height = allScreens[1].WorkingArea.Height * toPix;
                }
            }
            else//主屏
            {
                window.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.X;
                window.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Y;
                window.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * toPix;
                window.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * toPix;
            }
            viewModel.IsMaxScreen = true;
        }

        /// <summary>
        /// Setting WindowState to Normal also undoes a minimize. The bounds saved by the last
        /// MaxSize are then put back.
        /// </summary>
        public static void ToNormalSize(object parameter)
        {
            if (parameter is not BookRoomSelectTimeView window) return;
            if (window.DataContext is not BookRoomSelectTimeViewModel viewModel) return;

            viewModel.MaxSizeVisibility = Visibility.Visible;
            viewModel.ToNormalSizeVisibility = Visibility.Collapsed;

            window.WindowState = System.Windows.WindowState.Normal;
            // 恢复保存的窗口大小
            window.Width = WinWidth;
            window.Height = WinHeight;
            window.Left = WinLeft;
            window.Top = WinTop;
            viewModel.IsMaxScreen = false;
        }
        /// <summary>
        /// The ScrollViewer comes in as the command parameter, and any other parameter type is
        /// ignored.
        /// </summary>
        private void ScrollViewerScrollChanged(object j)
        {
            if (j is System.Windows.Controls.ScrollViewer scroll)//这个参数会自动赋值
            {
                BookRoomSelectTimeViewModelService.ScrollViewerScrollChanged(scroll);
            }
        }

        /// <summary>
        /// Unlike the SelectDate setter, this calls the service without checking
        /// ignoreSelectedDateChanged.
        /// </summary>
        private void datePickerSelectedChanged(object j)
        {
            BookRoomSelectTimeViewModelService.SeletedDateChanged();

        }

        /// <summary>
        /// The as cast passes null to the service when the parameter is not a
        /// BookRoomDetailInfoModel.
        /// </summary>
        private void addDeviceToMeeting(object j)
        {
            BookRoomSelectTimeViewModelService.AddDeviceToMeeting(j as BookRoomDetailInfoModel);
        }

        private void removeDeviceFromMeeting(object j)
        {
            BookRoomSelectTimeViewModelService.RemoveDeviceFromMeeting(j as BookRoomDetailInfoModel);
        }

        /// <summary>
        /// 选择会议室界面完成预约按钮点击事件
        /// </summary>
        /// <param name="j"></param>
        private async void complete(object j)
        {
            // Because this is async void, an exception from Complete goes to the dispatcher and
            // not back to the command.
            await BookRoomSelectTimeViewModelService.Complete();
        }
        private void confirmMouseEnter(object j)
        {
            BookRoomSelectTimeViewModelService.ConfirmMouseEnter();
        }
        /// <summary>
        /// The window goes back to a fixed 900x560 size at the position captured in winLoad, and
        /// then the service confirms. MaxSizeVisibility, ToNormalSizeVisibility and IsMaxScreen are
        /// left as they are.
        /// </summary>
        private void confirm(object j)
        {
            
            //窗口恢复默认大小 需要修改窗口尺寸 居中
            if (j is not BookRoomSelectTimeView window) return;
            window.Width = 900;
            window.Height = 560;
            window.Left = DefaultWinLeft;
            window.Top = DefaultWinTop;

            BookRoomSelectTimeViewModelService.Confirm();
        }

        private void cancel(object j)
        {
            BookRoomSelectTimeViewModelService.Cancel();
        }

        /// <summary>
        /// The time-selector handlers all cast their parameter to TimeDetail and pass null on when
        /// it is of another type.
        /// </summary>
        private void timeSelectorMouseLeave(object j)
        {
            BookRoomSelectTimeViewModelService.TimeSelectorMouseLeave(j as TimeDetail);
        }

        private void timeSelectorMouseEnter(object j)
        {
            BookRoomSelectTimeViewModelService.TimeSelectorMouseEnter(j as TimeDetail);
        }

        private void timeselectorMouseMove(object obj)
        {
            BookRoomSelectTimeViewModelService.TimeSelectorMouseMove(obj as TimeDetail);
        }

        private void timeSelectorClick(object obj)
        {
            BookRoomSelectTimeViewModelService.TimeSelectorClick(obj as TimeDetail);
        }

        protected override void RegisterLanguageHandle()
        {

        }
        /// <summary>
        /// The window's first position is stored before the asynchronous load. confirm can then
        /// return the window there even after the user has moved or maximized it.
        /// </summary>
        private async void winLoad(object j)
        {

            //窗口加载 先保存窗口默认大小 居中
            if (j is not BookRoomSelectTimeView view) return;
            DefaultWinLeft = view.Left;
            DefaultWinTop = view.Top;

            //窗体关闭时 当前查询的会议室也取消
            CanComplete = false;
            LoadingVisibility = Visibility.Visible;
            await BookRoomSelectTimeViewModelService.WinLoadAysnc();

            LoadingVisibility = Visibility.Collapsed;

            if (UseMettingNumSelectIndex == 0)
                PswVisibility = Visibility.Collapsed;
            else
                PswVisibility = Visibility.Visible;

            if (SoftwareInfoModel.Instance.Language == "zh-cn")
                IsEnLanguage = false;
            else
                IsEnLanguage = true;

            //最后把等待窗体关闭掉
            if (WindowOprHelper.IsExist("WaittingView"))
                WindowOprHelper.CloseWindow("WaittingView");

            CanComplete = true;
        }



        /// <summary>
        /// GroupName and SelectedRoomName are set to null after the view is dropped, and their
        /// setters skip FilterItems for null values. Setting GroupName to null first empties any
        /// non-empty SelectedRoomName, and the next line then sets it to null. Setting the flag
        /// back to true stops the next load's date assignment from starting a query.
        /// </summary>
        private void winClosing(object j)
        {
            LoadingVisibility = Visibility.Collapsed;
            BookDetailInfos.Clear();
            BookDetailInfosView = null;
            GroupName = null;
            SelectedRoomInfo = null;
            SelectedRoomName = null;
            ignoreSelectedDateChanged = true;
        }
        /// <summary>
        /// This closes this window and any waiting window that is still open, and resets IsNeedPwd.
        /// </summary>
        private void winClosed(object j)
        {
            WindowOprHelper.CloseWindow("BookRoomSelectTimeView");

            if (WindowOprHelper.IsExist("WaittingView"))
                WindowOprHelper.CloseWindow("WaittingView");

            IsNeedPwd = false;
        }

        /// <summary>
        /// 窗体移动
        /// </summary>
        /// <param name="parameter"></param>
        private void winMove(EventCommandParameter parameter)
        {
            // There are no type or null checks here, so the parameter must wrap this view, with a
            // mouse-button event whose DataContext is this view model. ToNormalSizeVisibility
            // stands for the maximized state, because MaxSize sets it to Visible.
            var window = parameter.Parameter as BookRoomSelectTimeView;
            var viewmodel = window.DataContext as BookRoomSelectTimeViewModel;
            var e = parameter.EventArgs as System.Windows.Input.MouseButtonEventArgs;
            if (viewmodel.ToNormalSizeVisibility == Visibility.Visible)
            {
                // A double-click restores the window unless the finish panel is showing. Any other
                // press drags the window.
                if (e.ClickCount == 2 && viewmodel.FinishiInfoVisibility != Visibility.Visible)
                {
                    ToNormalSize(window);
                }
                else
                {
                    WindowOprHelper.MoveWindow("BookRoomSelectTimeView");
                }
            }
            else
            {
                if (e.ClickCount == 2 && viewmodel.FinishiInfoVisibility != Visibility.Visible)
                {
                    MaxSize(window);
                    // The event is marked handled only after maximizing, so the same double-click
                    // is not handled again elsewhere.
                    e.Handled = true;
                }
                else
                {
                    WindowOprHelper.MoveWindow("BookRoomSelectTimeView");
                }
            }
        }

        /// <summary>
        /// 更新"无会议室"提示的显示状态
        /// </summary>
        private void UpdateNotfoundVisibility()
        {
            if (BookDetailInfos.Count == 0)
            {
                NotfoundVisibility = Visibility.Collapsed;
            }
            else
            {
                var criteria = BookDetailInfos
                               .Where(b => b.DeviceName.Contains(SelectedRoomName ?? "") ||
                                           b.DeviceNumber.Contains(SelectedRoomName ?? ""));

                if (GroupName != null && GroupName != ResourceHelper.LoadLanFromKey("SelectAppointTypeView_AllGroups"))
                {
                    criteria = criteria.Where(i => i.GroupName == GroupName);
                }

                if (criteria.Count() == 0)
                {
                    NotfoundVisibility = FinishiInfoVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    NotfoundVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 滚动到列表顶部
        /// </summary>
        private void ScrollToTop()
        {
            // This reaches the view only through the ScrollToTopRequested delegate, so it does
            // nothing until the view has assigned that delegate.
            ScrollToTopRequested?.Invoke();
        }
    }
}
