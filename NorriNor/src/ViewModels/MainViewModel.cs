/*
 * Drives the main window: it holds the bindable state for the profile, enterprise menus, contacts,
 * booked meetings and transient tips, and maps each UI command to a handler. Most handlers pass
 * straight through to MainViewModelService. The contact actions first turn a contact's number into
 * a dialable form with CallNewNumber, then drive the calling, conference and screen-share
 * services. The window-load command subscribes to event-aggregator topics and the window-close
 * command removes most of them. A network-availability handler keeps
 * MainViewModelService.ContectIsClose current, and several actions check that flag before doing
 * anything and show a network-error notice instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CallService;
using CallService.EventArgs;
using MControls;
using Microsoft.Win32;
using MToolKit.MVVM.Framework;
using NodaTime;
using NorriNor.Controls.Base;
using NorriNor.Consts;
using NorriNor.EventCenter;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using XmppService.EventArgs;
using NorriNor.EventHandlers;
using IxbeTor.EventArg;
using IxbeTor.Models;
using MToolkit.Log;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// Derives from BaseViewModel, which calls the InitializedAttribute, InitializedCommand and
    /// RegisterLanguageHandle overrides below. Every property raises RaisePropertyChanged with its
    /// name as a literal string, so renaming a property also means editing that string, or bindings
    /// stop updating.
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        #region 功能属性-提供公开属性，内部处理。
        /// <summary>
        /// 是否退出登录
        /// </summary>
        public bool isLogout = false;

        /// <summary>
        /// Plain auto-property with no change notification: bindings read it once and do not see
        /// later assignments.
        /// </summary>
        public bool CanShare { get; set; } = true;

        // 缓存的会议详情
        public Dictionary<string, PastMeetingDetailsModel> PastMeetingDetailsCache = new Dictionary<string, PastMeetingDetailsModel>();

        /// <summary>
        /// One flag shared by the enterprise and no-enterprise menus. A popup's mouse-enter sets it
        /// to true and its mouse-leave sets it to false. The delayed button mouse-leave handlers
        /// read it to decide whether the pointer moved into the popup, in which case the menu stays
        /// open.
        /// </summary>
        private bool inHasEnterprise = false;

        /// <summary>
        /// The initializer makes the collection non-null from construction, so bindings never see
        /// null unless a caller assigns null through the setter.
        /// </summary>
        private ObservableCollection<EnterpriseShowModel> enterpriseShowModels = new ObservableCollection<EnterpriseShowModel>();
        /// <summary>
        /// 获取或者设置企业信息
        /// </summary>
        public ObservableCollection<EnterpriseShowModel> EnterpriseShowModels
        {
            get { return enterpriseShowModels; }
            // The setter raises PropertyChanged even when the same instance is assigned again;
            // in-place Add and Remove are reported by ObservableCollection itself.
            set { enterpriseShowModels = value; RaisePropertyChanged("EnterpriseShowModels"); }
        }

        private string enterpriseNumber;
        /// <summary>
        /// 获取或者设置企业编号
        /// </summary>
        public string EnterpriseNumber
        {
            get => enterpriseNumber;
            set { enterpriseNumber = value; RaisePropertyChanged("EnterpriseNumber"); }
        }

        private string enterpriseAdmin;
        /// <summary>
        /// 获取或者设置企业管理员
        /// </summary>
        public string EnterpriseAdmin
        {
            get => enterpriseAdmin;
            set { enterpriseAdmin = value; RaisePropertyChanged("EnterpriseAdmin"); }
        }

        private Visibility exitEnterpriseVisibility;
        /// <summary>
        /// 获取或者设置退出企业可见性
        /// </summary>
        public Visibility ExitEnterpriseVisibility
        {
            get => exitEnterpriseVisibility;
            set { exitEnterpriseVisibility = value; RaisePropertyChanged("ExitEnterpriseVisibility"); }
        }

        /// <summary>
        /// Starts collapsed. Handlers in this class only ever set it to Visible, each time together
        /// with a new FadeTipText.
        /// </summary>
        private Visibility fadeTipVisibility = Visibility.Collapsed;

        public Visibility FadeTipVisibility
        {
            get => fadeTipVisibility;
            set { fadeTipVisibility = value; RaisePropertyChanged("FadeTipVisibility"); }
        }

        private string fadeTipText;
        /// <summary>
        /// 获取或者设置提示文本
        /// </summary>
        public string FadeTipText
        {
            get => fadeTipText;
            set { fadeTipText = value; RaisePropertyChanged("FadeTipText"); }
        }

        private string number;
        /// <summary>
        /// 获取或者设置编号
        /// </summary>
        public string Number
        {
            get => number;
            set { number = value; RaisePropertyChanged("Number"); }
        }

        /// <summary>
        /// Both enterprise strings are loaded from the "Common_NoEnterprise" resource once, when
        /// the view model is built, so they show the no-enterprise text until something assigns a
        /// real value.
        /// </summary>
        private string enterPriseNameTip = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
        /// <summary>
        /// 获取或者设置企业名提示
        /// </summary>
        public string EnterPriseNameTip
        {
            get => enterPriseNameTip;
            set { enterPriseNameTip = value; RaisePropertyChanged("EnterPriseNameTip"); }
        }

        private string enterPriseName = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
        /// <summary>
        /// 获取或者设置企业名称
        /// </summary>
        public string EnterPriseName
        {
            get => enterPriseName;
            set { enterPriseName = value; RaisePropertyChanged("EnterPriseName"); }
        }

        private Visibility noEnterpriseTipVisibility;
        /// <summary>
        /// 获取或者设置无企业提示可见性
        /// </summary>
        public Visibility NoEnterpriseTipVisibility
        {
            get => noEnterpriseTipVisibility;
            set { noEnterpriseTipVisibility = value; RaisePropertyChanged("NoEnterpriseTipVisibility"); }
        }

        /// <summary>
        /// Bound to the video toggle. ChangeStartVideoCommand copies it into the current user info
        /// model, so that copy happens only when the command runs, not when the setter runs.
        /// </summary>
        private bool isStartVideo;

        /// <summary>
        /// 获取或者设置视频状态
        /// </summary>
        public bool IsStartVideo
        {
            get => isStartVideo;
            set { isStartVideo = value; RaisePropertyChanged("IsStartVideo"); }
        }

        /// <summary>
        /// Bound to the personal-number toggle. Like IsStartVideo, it reaches the user info model
        /// only through ChangeUsePersonalNumCommand.
        /// </summary>
        private bool isUsePersonalNum;

        /// <summary>
        /// 获取或者设置是否显示个人id
        /// </summary>
        public bool IsUsePersonalNum
        {
            get => isUsePersonalNum;
            set { isUsePersonalNum = value; RaisePropertyChanged("IsUsePersonalNum"); }
        }

        private string userName;
        /// <summary>
        /// 获取或设置用户昵称
        /// </summary>
        public String UserName
        {
            get => userName;
            set { userName = value; RaisePropertyChanged("UserName"); }
        }

        private string picUrl;
        /// <summary>
        /// 获取或设置用户图像
        /// </summary>
        public String PicUrl
        {
            get => picUrl;
            set { picUrl = value; RaisePropertyChanged("PicUrl"); }
        }

        /// <summary>
        /// Default avatar taken from the application resource "MainDefalutPic". The "as
        /// BitmapImage" cast yields null if that resource is another type. EditUserSetting_Event
        /// falls back to the same resource when an icon download returns null.
        /// </summary>
        private ImageSource picBitmapImage = Application.Current.FindResource("MainDefalutPic") as BitmapImage;
        /// <summary>
        /// 获取或设置用户图像
        /// </summary>
        public ImageSource PicBitmapImage
        {
            get => picBitmapImage;
            set
            {
                // Reference check: assigning the image already held raises no PropertyChanged,
                // which avoids redundant redraws.
                if (picBitmapImage == value) return;
                picBitmapImage = value;
                RaisePropertyChanged("PicBitmapImage");
            }
        }

        /// <summary>
        /// 获取或设置用户类型标记
        /// </summary>
        public String UserType
        {
            get => userType;
            set { userType = value; RaisePropertyChanged("UserType"); }
        }

        /// <summary>
        /// Backing field for UserType. It is declared after the property, which C# permits.
        /// </summary>
        private string userType;

        /// <summary>
        /// Starts as an empty string rather than null, so a binding or search that reads it before
        /// any input gets "".
        /// </summary>
        private string callNumber = "";
        /// <summary>
        /// 获取或设置呼叫号码
        /// </summary>
        public string CallNumber
        {
            get => callNumber;
            set { callNumber = value; RaisePropertyChanged("CallNumber"); }
        }

        private ObservableCollection<ContactItemModel> contactCollection = new ObservableCollection<ContactItemModel>();
        /// <summary>
        /// 获取或设置联系人
        /// </summary>
        public ObservableCollection<ContactItemModel> ContactCollection
        {
            get => contactCollection;
            set { contactCollection = value; RaisePropertyChanged("ContactCollection"); }
        }

        private ObservableCollection<BindingContactModel> bindingContact = new ObservableCollection<BindingContactModel>();
        /// <summary>
        /// 获取或设置主页绑定联系人
        /// </summary>
        public ObservableCollection<BindingContactModel> BindingContact
        {
            get => bindingContact;
            set { bindingContact = value; RaisePropertyChanged("BindingContact"); }
        }

        private ObservableCollection<ContactItemModel> currentContacts = new ObservableCollection<ContactItemModel>();
        /// <summary>
        /// 获取或设置当前联系人
        /// </summary>
        public ObservableCollection<ContactItemModel> CurrentContacts
        {
            get => currentContacts;
            set { currentContacts = value; RaisePropertyChanged("CurrentContacts"); }
        }

        private bool showNoEnterpriseMenu;
        /// <summary>
        /// 获取或设置现实无企业菜单
        /// </summary>
        public bool ShowNoEnterpriseMenu
        {
            get { return showNoEnterpriseMenu; }
            set { showNoEnterpriseMenu = value; RaisePropertyChanged("ShowNoEnterpriseMenu"); }
        }
        private bool showEnterpriseMenu;
        /// <summary>
        /// 获取或设置现实有企业菜单
        /// </summary>
        public bool ShowEnterpriseMenu
        {
            get { return showEnterpriseMenu; }
            set { showEnterpriseMenu = value; RaisePropertyChanged("ShowEnterpriseMenu"); }
        }

        /// <summary>
        /// Written by the NetworkAvailabilityChanged handler in InitializedCommand: Visible while
        /// the network is down, Collapsed when it returns and the heartbeat is intact.
        /// </summary>
        private Visibility contectNetworkVisibility = Visibility.Collapsed;
        /// <summary>
        /// 获取或设置联系网络状态可见性
        /// </summary>
        public Visibility ContectNetworkVisibility
        {
            get => contectNetworkVisibility;
            set
            {
                // Raises only on a real change, so repeated network events carrying the same state
                // cause no UI churn.
                if (contectNetworkVisibility == value) return;
                contectNetworkVisibility = value;
                RaisePropertyChanged("ContectNetworkVisibility");
            }
        }
        private bool isCanLoadUser;
        /// <summary>
        /// 获取或设置能否加载联系人
        /// </summary>
        public bool IsCanLoadUser
        {
            get => isCanLoadUser;
            set
            {
                // Raises only on a real change, like ContectNetworkVisibility.
                if (isCanLoadUser == value) return;
                isCanLoadUser = value;
                RaisePropertyChanged("IsCanLoadUser");
            }
        }
        /// <summary>
        /// The home page starts Visible and the contact page starts Collapsed; ShowHome and
        /// ShowContact delegate the switching to MainViewModelService.
        /// </summary>
        private Visibility homevisibility = Visibility.Visible;
        /// <summary>
        /// 获取或设置主页可见性
        /// </summary>
        public Visibility HomeVisibility
        {
            get => homevisibility;
            set { homevisibility = value; RaisePropertyChanged("HomeVisibility"); }
        }
        private Visibility connectervisibility = Visibility.Collapsed;
        /// <summary>
        /// 获取或设置联系人可见性
        /// </summary>
        public Visibility ConnecterVisibility
        {
            get => connectervisibility;
            set { connectervisibility = value; RaisePropertyChanged("ConnecterVisibility"); }
        }

        private bool openPersonalData;

        public bool OpenPersonalData
        {
            get { return openPersonalData; }
            set { openPersonalData = value; RaisePropertyChanged("OpenPersonalData"); }
        }

        /// <summary>
        /// ReloadRoomBooks replaces this whole collection through the setter, so bindings rebind to
        /// the new instance instead of receiving per-item changes.
        /// </summary>
        private ObservableCollection<AppointMeetingInfoModel> appointMeetingInfos = new ObservableCollection<AppointMeetingInfoModel>();

        public ObservableCollection<AppointMeetingInfoModel> AppointMeetingInfos
        {
            get
            {
                return appointMeetingInfos;
            }
            set
            {
                appointMeetingInfos = value;
                RaisePropertyChanged("AppointMeetingInfos");
            }
        }

        private Visibility copysucVisibility = Visibility.Collapsed;

        public Visibility CopysucVisibility
        {
            get
            {
                return copysucVisibility;
            }
            set
            {
                copysucVisibility = value;
                RaisePropertyChanged("CopysucVisibility");
            }
        }

        /// <summary>
        /// CreateEnterprise reads AbsoluteUri from this value, so it must hold an absolute Uri
        /// before that command runs. A null value throws NullReferenceException and a relative Uri
        /// throws InvalidOperationException.
        /// </summary>
        private Uri createEnterpriseUri;
        /// <summary>
        /// 获取或设置立即创建链接
        /// </summary>
        public Uri CreateEnterpriseUri
        {
            get => createEnterpriseUri;
            set { createEnterpriseUri = value; RaisePropertyChanged("CreateEnterpriseUri"); }
        }

        private Visibility showSearchResult = Visibility.Collapsed;

        public Visibility ShowSearchResult
        {
            get
            {
                return showSearchResult;
            }
            set
            {
                showSearchResult = value;
                RaisePropertyChanged("ShowSearchResult");
            }
        }
        /// <summary>
        /// Holds ContactSearchResult items, one of the three item types the contact handlers below
        /// accept.
        /// </summary>
        private ObservableCollection<ContactSearchResult> conSearchResults = new ObservableCollection<ContactSearchResult>();
        /// <summary>
        /// 搜索号码联系人是否存在
        /// </summary>
        public ObservableCollection<ContactSearchResult> ConSearchResults
        {
            get { return conSearchResults; }
            set { conSearchResults = value; RaisePropertyChanged("ConSearchResults"); }
        }

        /// <summary>
        /// 加载状态
        /// </summary>
        private Visibility loadingVisibility = Visibility.Collapsed;

        /// <summary>
        /// 加载状态
        /// </summary>
        public Visibility LoadingVisibility
        {
            // Shown for the duration of CopyContactMeetingLink, from before its server request
            // until after all outcomes are handled.
            get { return loadingVisibility; }
            set { loadingVisibility = value; RaisePropertyChanged("LoadingVisibility"); }
        }

        #endregion
        #region Command相关
        /// <summary>
        /// 获取或设置界面加载命令
        /// </summary>
        public ICommand WinLoadedCommand { get; set; }

        /// <summary>
        /// Runs the teardown lambda registered in InitializedCommand.
        /// </summary>
        public ICommand WinClosedCommand { get; set; }

        /// <summary>
        /// 获取或设置返回登录界面命令
        /// </summary>
        public ICommand LogoutCommand { get; set; }
        /// <summary>
        /// 获取或设置个人数据命令
        /// </summary>
        public ICommand OpenPersonalDataCommand { get; set; }
        /// <summary>
        /// 获取或设置添加联系人命令
        /// </summary>
        public ICommand AddContactCommand { get; set; }
        /// <summary>
        /// 获取或设置删除联系人命令
        /// </summary>
        public ICommand DeleteContactCommand { get; set; }
        /// <summary>
        /// 获取或设置修改联系人命令
        /// </summary>
        public ICommand UpdateContactCommand { get; set; }
        /// <summary>
        /// 获取或设置视频呼叫联系人命令
        /// </summary>
        public ICommand VideoCallContactCommand { get; set; }

        /// <summary>
        /// 获取或设置联系人屏幕共享命令
        /// </summary>
        public ICommand ContactScreenShareCommand { get; set; }
        /// <summary>
        /// 获取或设置联系人加入会议命令
        /// </summary>
        public ICommand ContactJoinRoomCommand { get; set; }
        /// <summary>
        /// 获取或设置复制联系人会议链接命令
        /// </summary>
        public ICommand CopyContactMeetingLinkCommand { get; set; }
        /// <summary>
        /// 获取或设置复制联系人ixvovo号命令
        /// </summary>
        public ICommand CopyContactIxvovoNumberCommand { get; set; }
        /// <summary>
        /// 获取或设置分享命令
        /// </summary>
        public ICommand ShareCallCommand { get; set; }
        /// <summary>
        /// 获取或设置创建房间命令
        /// </summary>
        public ICommand CreateRoomCommand { get; set; }
        /// <summary>
        /// 获取或设置系统设置命令
        /// </summary>
        public ICommand SystemSettingCommand { get; set; }
        /// <summary>
        /// 获取或设置最小化命令
        /// </summary>
        public ICommand MinCommand { get; set; }
        /// <summary>
        /// 获取或设置关闭命令
        /// </summary>
        public ICommand CloseCommand { get; set; }
        /// <summary>
        /// 获取或设置复制链接命令
        /// </summary>
        public ICommand CopyLinkCommand { get; set; }
        /// <summary>
        /// 获取或设置号码搜索命令
        /// </summary>
        public ICommand CallNumberChangedCommand { get; set; }
        /// <summary>
        /// 获取或设置加入会议命令
        /// </summary>
        public ICommand JoinRoomCommand { get; set; }
        /// <summary>
        /// 获取或设置双击联系人时候呼叫
        /// </summary>
        public ICommand DoubleClickContactCommand { get; set; }
        /// <summary>
        /// 获取或设置鼠标单击左键命令
        /// </summary>
        public ICommand MouseButtonLeftDownClick { get; set; }
        /// <summary>
        /// 获取或设置主页命令
        /// </summary>
        public ICommand ShowHomeComand { get; set; }
        /// <summary>
        /// 获取或设置联系人命令
        /// </summary>
        public ICommand ShowConnecterCommand { get; set; }
        /// <summary>
        /// 获取或设置预约会议命令
        /// </summary>
        public ICommand AppointMeetingComand { get; set; }
        /// <summary>
        /// 获取或设置加入预约会议命令
        /// </summary>
        public ICommand BookJoinRoom { get; set; }
        /// <summary>
        /// 获取或设置删除预约会议
        /// </summary>
        public ICommand DeleteBookmeetingCommand { get; set; }
        /// <summary>
        /// 获取或设置退出预约会议
        /// </summary>
        public ICommand ExitBookmeetingCommand { get; set; }
        /// <summary>
        /// 获取或设置立即创建命令
        /// </summary>
        public ICommand CreateEnterpriseCommand { get; set; }
        /// <summary>
        /// 获取或设置打开预约会议跟多
        /// </summary>
        public ICommand OpenMorePopupCommand { get; set; }

        /// <summary>
        /// 获取或设置打开详细命令
        /// </summary>
        public ICommand ViewDetailCommand { get; set; }
        /// <summary>
        /// 修改预约命令
        /// </summary>
        public ICommand ModifyAppointmentCommand { get; set; }
        /// <summary>
        /// 获取或设置展示无企业菜单命令
        /// </summary>
        public ICommand ShowNoEnterpriseCommand { get; set; }
        /// <summary>
        /// 获取或设置展示有企业菜单命令
        /// </summary>
        public ICommand ShowHasEnterpriseCommand { get; set; }
        /// <summary>
        /// 获取或设置鼠标离开有企业按钮事件
        /// </summary>
        public ICommand HasEnterpriseBtnMouseLeaveCommand { get; set; }
        /// <summary>
        /// 获取或设置鼠标进入有企业菜单事件
        /// </summary>
        public ICommand HasEnterprisePopMouseEnterCommand { get; set; }
        /// <summary>
        /// 获取或设置鼠标离开有企业菜单事件
        /// </summary>
        public ICommand HasEnterprisePopMouseLeaveCommand { get; set; }
        /// <summary>
        /// 获取或设置鼠标离开无企业菜单菜单事件
        /// </summary>
        public ICommand NoEnterpriseBtnMouseLeaveCommand { get; set; }
        /// <summary>
        /// 获取或设置鼠标进入无企业菜单菜单事件
        /// </summary>
        public ICommand NoEnterprisePopMouseEnterCommand { get; set; }
        /// <summary>
        /// 获取或设置鼠标离开无企业菜单菜单事件
        /// </summary>
        public ICommand NoEnterprisePopMouseLeaveCommand { get; set; }
        /// <summary>
        /// 加入企业事件
        /// </summary>
        public ICommand JoinEnterpriseCommand { get; set; }
        /// <summary>
        /// 退出企业事件
        /// </summary>
        public ICommand ExitEnterpriseCommand { get; set; }

        /// <summary>
        /// 打开假发送图片视图事件
        /// </summary>
        public ICommand OpenFakeSendingViewCommand { get; set; }
        /// <summary>
        /// 打开往期列表视图事件
        /// </summary>
        public ICommand OpenPastMeetingsWindowCommand { get; set; }
        /// <summary>
        /// 监听视频改变事件
        /// </summary>
        public ICommand ChangeStartVideoCommand { get; set; }
        /// <summary>
        /// 监听个人id设置改变事件
        /// </summary>
        public ICommand ChangeUsePersonalNumCommand { get; set; }
        #endregion
        #region Command方法相关
        /// <summary>
        /// 初始化属性
        /// </summary>
        protected override void InitializedAttribute()
        {
        }
        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {
            // The base class calls this method. Most commands forward their parameter to a private
            // handler in this class, and the menu commands are inline lambdas.
            WinLoadedCommand = new DelegateCommand<object>(WinLoad);
            // Window teardown: removes the aggregator handlers registered in WinLoad, clears the
            // meeting-details cache, then lets MainViewModelService run its own close logic.
            WinClosedCommand = new DelegateCommand<object>(_ => {
                // The null key and the "SpeedToNormal" key match the ones passed to Subscribe in
                // WinLoad, so the same registrations are removed.
                XmppService.EventAggregator.EventAggregator<RoomBookChangedEventArgs>.Instance.Unsubscribe(ReloadRoomBooks, null);
                XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Unsubscribe(this.SpeedToNormalHandle,"SpeedToNormal");
                EventAggregator<LanguageChangedEventArg>.Instance.Event -= LoginLanguageChangedEvent;
                // Cached past-meeting details do not outlive the window; after a reopen they are
                // fetched again into an empty dictionary.
                this.PastMeetingDetailsCache.Clear();

                MainViewModelService.WinClosed();
            });
            LogoutCommand = new DelegateCommand<object>(Logout);
            OpenPersonalDataCommand = new DelegateCommand<object>(OpenPersonData);
            AddContactCommand = new DelegateCommand<object>(AddContact);
            DeleteContactCommand = new DelegateCommand<object>(DeleteContact);
            UpdateContactCommand = new DelegateCommand<object>(UpdateContact);
            VideoCallContactCommand = new DelegateCommand<object>(VideoCall);
            ContactScreenShareCommand = new DelegateCommand<object>(ContactScreenShare);
            ContactJoinRoomCommand = new DelegateCommand<object>(ContactJoinRoom);
            CopyContactMeetingLinkCommand = new DelegateCommand<object>(CopyContactMeetingLink);
            CopyContactIxvovoNumberCommand = new DelegateCommand<object>(CopyContactIxvovoNumber);
            ShareCallCommand = new DelegateCommand<object>(ShareScreen);
            CreateRoomCommand = new DelegateCommand<object>(QuicklyMeeting);
            CopyLinkCommand = new DelegateCommand<object>(Copylink);
            SystemSettingCommand = new DelegateCommand<object>(Setting);
            MinCommand = new DelegateCommand<object>(Min);
            CloseCommand = new DelegateCommand<object>(Close);
            CallNumberChangedCommand = new DelegateCommand<object>(SearchTextChanged);
            JoinRoomCommand = new DelegateCommand<object>(Joinmeeting);
            MouseButtonLeftDownClick = new DelegateCommand<EventCommandParameter>(WinMove);
            ShowHomeComand = new DelegateCommand<object>(ShowHome);
            ShowConnecterCommand = new DelegateCommand<object>(ShowContact);
            AppointMeetingComand = new DelegateCommand<object>(AppointMeeting);
            BookJoinRoom = new DelegateCommand<object>(JoinBookMeeting);
            DeleteBookmeetingCommand = new DelegateCommand<object>(DeleteBookMeeting);
            ExitBookmeetingCommand = new DelegateCommand<object>(ExitBookmeeting);
            CreateEnterpriseCommand = new DelegateCommand<object>(CreateEnterprise);
            OpenMorePopupCommand = new DelegateCommand<object>(OpenMorePopup);
            ViewDetailCommand = new DelegateCommand<object>(ViewDetail);
            ModifyAppointmentCommand = new DelegateCommand<object>(ModifyAppointment);
            // Subscribed once, when commands are initialized, not in WinLoad; WinClosedCommand
            // does not remove it.
            EventAggregator<EditUserSettingEventArgs>.Instance.Event += EditUserSetting_Event;
            // Maintains the offline flag that DeleteContact, UpdateContact, VideoCall,
            // ContactJoinRoom, ContactScreenShare, JoinBookMeeting and OpenMorePopup check before
            // acting.
            NetworkChange.NetworkAvailabilityChanged += (sender, e) =>
            {
                // When the network drops, ContectIsClose becomes 1 and the banner is shown right
                // away, whatever the heartbeat state.
                if (!e.IsAvailable)
                {
                    MainViewModelService.ContectIsClose = 1;
                    ContectNetworkVisibility = Visibility.Visible;
                }
                else
                {
                    // When the network returns, the flag and banner are cleared only if
                    // LoginStateEvent reports no heartbeat break. Otherwise the offline state
                    // stays until something else clears it.
                    if (!LoginStateEvent.HeartBeatHasBreak)
                    {
                        MainViewModelService.ContectIsClose = 0;
                        ContectNetworkVisibility = Visibility.Collapsed;
                    }
                }
            };
            ShowNoEnterpriseCommand = new DelegateCommand<object>((obj) =>
            {
                ShowNoEnterpriseMenu = true;
            });
            ShowHasEnterpriseCommand = new DelegateCommand<object>((obj) =>
            {
                ShowEnterpriseMenu = true;
            });
            // Opens the join-enterprise window, then closes both the no-enterprise menu and the
            // personal-data popup so neither stays over the new window.
            JoinEnterpriseCommand = new DelegateCommand<object>((obj) =>
            {
                WindowOprHelper.CreateWindow("JoinEnterpriseView");
                ShowNoEnterpriseMenu = false;
                OpenPersonalData = false;
            });
            ExitEnterpriseCommand = new DelegateCommand<object>(exitEnterprise);
            HasEnterprisePopMouseEnterCommand = new DelegateCommand<object>((obj) =>
            {
                // The pointer reached the enterprise popup. This cancels the pending close started
                // by HasEnterpriseBtnMouseLeaveCommand.
                inHasEnterprise = true;
            });
            HasEnterprisePopMouseLeaveCommand = new DelegateCommand<object>((obj) =>
            {
                // Leaving the popup clears the flag and closes the menu at once, with no delay.
                inHasEnterprise = false;
                ShowEnterpriseMenu = false;
            });
            HasEnterpriseBtnMouseLeaveCommand = new DelegateCommand<object>((obj) =>
            {
                // The close runs on a worker task after a 100 ms pause. This gives the pointer
                // time to move from the button into the popup, whose mouse-enter sets
                // inHasEnterprise to true and so keeps the menu open.
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(100);
                    if (!inHasEnterprise)
                    {
                        ShowEnterpriseMenu = false;
                    }
                });
            });
            // The no-enterprise popup sets the same inHasEnterprise flag, so both menus use one
            // hover state.
            NoEnterprisePopMouseEnterCommand = new DelegateCommand<object>((obj) =>
            {
                inHasEnterprise = true;
            });
            NoEnterprisePopMouseLeaveCommand = new DelegateCommand<object>((obj) =>
            {
                inHasEnterprise = false;
                ShowNoEnterpriseMenu = false;
            });
            NoEnterpriseBtnMouseLeaveCommand = new DelegateCommand<object>((obj) =>
            {
                // Same 100 ms grace period as the enterprise button, here for the no-enterprise
                // menu.
                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(100);
                    if (!inHasEnterprise)
                    {
                        ShowNoEnterpriseMenu = false;
                    }
                });
            });

            OpenFakeSendingViewCommand = new DelegateCommand<object>((obj) =>
            {
                // The window is created or re-shown with the shared view model from
                // ViewModelLocator, so its state carries over between openings.
                var fakeSendingViewModel = ViewModelLocator.GetInstance().FakeSendingViewVM;
                WindowOprHelper.CreateOrShowWindowWithDataContext("FakeSendingView", fakeSendingViewModel);
            });
            OpenPastMeetingsWindowCommand = new DelegateCommand<object>((obj) =>
            {
                // Uses the locator's PastMeetingsWindowViewModel and the "Normal" variant of the
                // window helper.
                var fakeSendingViewModel = ViewModelLocator.GetInstance().PastMeetingsWindowViewModel;
                WindowOprHelper.CreateOrShowWindowNormalWithDataContext("PastMeetingsWindow", fakeSendingViewModel);
            });
            ChangeStartVideoCommand = new DelegateCommand<object>((obj) =>
            {
                // Copies the bound IsStartVideo value into the current user info model. The
                // command must fire after the binding has updated the property, or it writes the
                // old value.
                UserInfoDPLService.GetCurrentInfoModel().IsStartVideo = IsStartVideo;
            });
            ChangeUsePersonalNumCommand= new DelegateCommand<object>((obj) =>
            {
                // Same pattern as ChangeStartVideoCommand, for IsUsePersonalNum.
                UserInfoDPLService.GetCurrentInfoModel().IsUsePersonalNum = IsUsePersonalNum;
            });
        }
        #endregion
        /// <summary>
        /// Backs ExitEnterpriseCommand and passes straight to the service.
        /// </summary>
        private void exitEnterprise(object obj)
        {
            MainViewModelService.ExitEnterprise();
        }

        /// <summary>
        /// 创建企业
        /// </summary>
        /// <param name="j"></param>
        private void CreateEnterprise(object j)
        {
            // UseShellExecute = true hands the URL to the shell, which opens it with the
            // registered default handler instead of trying to run it as an executable.
            Process.Start(new ProcessStartInfo(CreateEnterpriseUri.AbsoluteUri) { UseShellExecute = true });
        }

        /// <summary>
        /// Wires the aggregator topics this window needs. ReloadRoomBooks and the two BoolEventArg
        /// topics are keyed, and WinClosedCommand removes ReloadRoomBooks, SpeedToNormal and the
        /// language handler.
        /// </summary>
        private void WinLoad(object j)
        {
            XmppService.EventAggregator.EventAggregator<RoomBookChangedEventArgs>.Instance.Subscribe(ReloadRoomBooks, null);
            EventAggregator<LanguageChangedEventArg>.Instance.Event += LoginLanguageChangedEvent;
            // The "BeginSelectShare" key routes only that topic's BoolEventArg events here;
            // "SpeedToNormal" uses the same argument type under a different key.
            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Subscribe(this.BeginSelectShareHandle,"BeginSelectShare");
            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Subscribe(this.SpeedToNormalHandle, "SpeedToNormal");
            // The service's load logic runs after the subscriptions are in place.
            MainViewModelService.WinLoaded();
        }

        /// <summary>
        /// Acts only when the current share was started from the main window; ContactScreenShare
        /// sets IsMainShare to true for that. It then hides the share-screen window and opens the
        /// share selection view.
        /// </summary>
        private void BeginSelectShareHandle(object arg1, BoolEventArg arg)
        {
            if (ShareDataService.Instance.IsMainShare)
            {
                // Both window calls run on the application dispatcher, so they execute on the UI
                // thread whichever thread raised the event.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    WindowOprHelper.HideWindow("ShareScreenWindow");
                    WindowOprHelper.CreateWindow("SelectShareView");
                });
            }
        }

        /// <summary>
        /// Raised when room bookings change. It fetches the bookings for the current account number
        /// and Jid, converts them through MainViewModelService, and swaps in a new collection.
        /// </summary>
        private async void ReloadRoomBooks(object arg1, RoomBookChangedEventArgs args)
        {
            var meetings = await NorriNor.Services.RendaLia.GetBookMeetingsAsync(CommonKey.RoomBook, UserInfoDPLService.UserAccount.Number, UserInfoDPLService.Jid);
            var bookModels = MainViewModelService.ToProcessAppointmentInformation(meetings);
            // The collection is replaced, not edited item by item, so the view rebinds to the
            // whole new list.
            AppointMeetingInfos = bookModels.ToObservableCollection();
        }

        private void ShowHome(object j)
        {
            MainViewModelService.ShowHome();
        }

        private void ShowContact(object j)
        {
            MainViewModelService.ShowConnecter();
        }

        private void Logout(object j)
        {
            MainViewModelService.Logout();
        }

        private void OpenPersonData(object j)
        {
            MainViewModelService.OpenPersonalData();
        }

        /// <summary>
        /// 添加联系人
        /// </summary>
        /// <param name="j"></param>
        private void AddContact(object j)
        {
            MainViewModelService.AddContact();
        }

        /// <summary>
        /// 删除联系人
        /// </summary>
        private void DeleteContact(object j)
        {
            // While the offline flag is 1, a topmost notice with the network-error text is shown
            // modally and the delete is not attempted.
            if (MainViewModelService.ContectIsClose == 1)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                   
                    var view = new NoticeView(ResourceHelper.LoadLanFromKey("Common_NetErrTip")) { Topmost = true };
                    view.ShowDialog();

                });
            }
            else
                MainViewModelService.DeleteContact(j);

        }

        /// <summary>
        /// 修改联系人
        /// </summary>
        private void UpdateContact(object j)
        {
            if (MainViewModelService.ContectIsClose == 1)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    
                    var view = new NoticeView(ResourceHelper.LoadLanFromKey("Common_NetErrTip")) { Topmost = true };
                    view.ShowDialog();

                });
            }
            else
                MainViewModelService.UpdateContact(j);
        }
        /// <summary>
        /// Starts a one-to-one video call to a contact, an enterprise member or a search result. It
        /// fills CallingVM's display fields, registers the P2P parameters, then places the call
        /// through MainViewModelService.
        /// </summary>
        private void VideoCall(object j)
        {
            // A null parameter does nothing, not even the offline notice.
            if (j == null) return;
            // CallingVM is fetched before the offline check, but it is written to only on the
            // online path.
            var callingViewModel = ViewModelLocator.GetInstance().CallingVM;
            if (MainViewModelService.ContectIsClose == 1)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    var view = new NoticeView(ResourceHelper.LoadLanFromKey("Common_NetErrTip")) { Topmost = true };
                    view.ShowDialog();

                });
            }
            else
            {
                // ContactItemModel and EnterpriseShowModel return early when the number is null,
                // before touching CallingVM. Any other parameter type falls through every branch
                // and nothing happens.
                if (j is ContactItemModel item)
                {
                    if (item.MzNumber == null)
                    {
                        return;
                    }
                    callingViewModel.CallingName = item.Name;
                    // CallingVM stores the converted number, for example "13800000000" becomes
                    // "38613800000000". MainViewModelService.VideoCall, however, receives the raw
                    // MzNumber.
                    callingViewModel.CallingNumber = CallNewNumber(item.MzNumber);
                    callingViewModel.CallingAvaterId = item.AvatarId;
                    callingViewModel.IsDevice = item.IsDevice;

                    // The P2P parameters are registered before VideoCall is invoked and use the
                    // converted number, the same one stored in CallingVM.
                    CallingInfoService.SetP2PParameter(callingViewModel.CallingNumber, item.Name, true);
                    MainViewModelService.VideoCall(item.MzNumber);
                }
                else if (j is EnterpriseShowModel esModel)
                {
                    if (esModel.Number == null)
                    {
                        return;
                    }
                    callingViewModel.CallingName = esModel.Name;
                    callingViewModel.CallingNumber = CallNewNumber(esModel.Number);
                    callingViewModel.CallingAvaterId = esModel.AvatarId;
                    callingViewModel.IsDevice = esModel.IsDevice;

                    CallingInfoService.SetP2PParameter(callingViewModel.CallingNumber, esModel.Name, true);
                    MainViewModelService.VideoCall(esModel.Number);
                }
                else if (j is ContactSearchResult csrModel)
                {
                    // For a search result, CallingVM's fields are filled before the number is
                    // checked; an empty number leaves them set but places no call.
                    callingViewModel.CallingName = csrModel.Name;
                    callingViewModel.CallingNumber = CallNewNumber(csrModel.Number);
                    callingViewModel.CallingAvaterId = csrModel.AvatarId;
                    callingViewModel.IsDevice = csrModel.IsDevice;
                    if (!string.IsNullOrEmpty(csrModel.Number))
                    {
                        CallingInfoService.SetP2PParameter(callingViewModel.CallingNumber, csrModel.Name, true);
                        MainViewModelService.VideoCall(csrModel.Number);
                    }
                }

            }
        }
        /// <summary>
        /// Joins the meeting room identified by a contact's number. The number is converted by
        /// CallNewNumber and stripped of spaces, then passed to both the calling and conference
        /// services, and the joining dialog is opened.
        /// </summary>
        private void ContactJoinRoom(object obj)
        {
            if (obj == null)
                return;
            if (MainViewModelService.ContectIsClose == 1)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                   
                    var view = new NoticeView(ResourceHelper.LoadLanFromKey("Common_NetErrTip")) { Topmost = true };
                    view.ShowDialog();

                });
            }
            else
            {
                // Starts empty, so a parameter of any other type leaves it empty, and the check
                // below then skips the join silently.
                string contactNumber = string.Empty;
                if (obj is ContactItemModel item)
                    contactNumber = CallNewNumber(item.MzNumber);
                else if (obj is EnterpriseShowModel esModel)
                    contactNumber = CallNewNumber(esModel.Number);
                else if (obj is ContactSearchResult csrModel)
                    contactNumber = CallNewNumber(csrModel.Number);
                // Removes inner spaces as well, for example "386 1380 0000000" becomes
                // "38613800000000"; CallNewNumber only trims the ends.
                contactNumber = contactNumber.Replace(" ", "");
                if (!string.IsNullOrEmpty(contactNumber))
                {
                    // CallingInfoService is told about the room before ConferenceService.JoinRoom
                    // starts the join with the user's nickname and icon path.
                    CallingInfoService.JoinRoom(contactNumber, string.Empty, false, false, false);
                    ConferenceService.JoinRoom(contactNumber, "", UserInfoDPLService.GetCurrentInfoModel().NickName, UserInfoDPLService.GetCurrentInfoModel().IconPath, true, true, false, false, false, false);
                    // The joining tip text is set before the dialog opens, so the dialog shows it
                    // from its first frame.
                    ViewModelLocator.GetInstance()
                            .JoiningRoomVm.JoinTip = ResourceHelper.LoadLanFromKey("JoiningRoomView_Joining");
                    WindowOprHelper.CreateDialogWindowWithOwner("JoiningRoomView", "MainView");
                }
            }
        }
        /// <summary>
        /// Starts a screen share to a contact. It converts and strips the number, records the call,
        /// sets the shared share state, then calls WirelessShare.
        /// </summary>
        private void ContactScreenShare(object obj)
        {
            if (obj == null)
                return;
            if (MainViewModelService.ContectIsClose == 1)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    
                    var view = new NoticeView(ResourceHelper.LoadLanFromKey("Common_NetErrTip")) { Topmost = true };
                    view.ShowDialog();

                });
            }
            else
            {
                string contactNumber = string.Empty;
                if (obj is ContactItemModel item)
                    contactNumber = CallNewNumber(item.MzNumber);
                else if (obj is EnterpriseShowModel esModel)
                    contactNumber = CallNewNumber(esModel.Number);
                else if (obj is ContactSearchResult csrModel)
                    contactNumber = CallNewNumber(csrModel.Number);
                // Spaces are removed so that, for example, "386 1380 0000000" becomes
                // "38613800000000" before the empty check and every later use.
                string noSpaceConNum = contactNumber.Replace(" ", "");
                // An empty number shows the conference-number-missing tip and stops before any
                // share state is changed.
                if (string.IsNullOrEmpty(noSpaceConNum))
                {
                    this.FadeTipText = ResourceHelper.LoadLanFromKey("JoinRoomView_ConfNumNullTip");
                    FadeTipVisibility = Visibility.Visible;
                    return;
                }
                CallingInfoService.Share(noSpaceConNum, "", true, true);
                // The call record is saved with the stripped number as both of the first two
                // arguments, before the share starts.
                CallRecordDPLService.SaveCallRecord("Wireless", noSpaceConNum, noSpaceConNum, SoftwareInfoModel.Instance.GetSysConfigUrl);
                
                // ConfNickName must be set here, because it is read below as the display-name
                // argument to WirelessShare.
                UserInfoDPLService.GetCurrentInfoModel().ConfNickName = UserInfoDPLService.GetCurrentInfoModel().NickName;
                // The select-share view is set to show its PC-sound and smoothness options, for
                // use when BeginSelectShareHandle opens it during this share.
                ViewModelLocator.GetInstance()
                               .SelectShareVm.ShowCollectPCSoundVisibility = Visibility.Visible;

                ViewModelLocator.GetInstance()
                        .SelectShareVm.VideoSmoothnessFristVisibility = Visibility.Visible;

                // Clears any earlier selected region and stores the target number on the
                // share-screen view model.
                ViewModelLocator.GetInstance().ShareScreenVM.SelecteRec = null;
                ViewModelLocator.GetInstance().ShareScreenVM.MeetingNum = noSpaceConNum;
                // ShareDataService is global state read by other handlers. IsMainShare = true is
                // what lets BeginSelectShareHandle open the selection view for this share, and
                // IsSpeedShare = false marks it as a normal share.
                ShareDataService.Instance.ShareNumber = noSpaceConNum;
                ShareDataService.Instance.IsSpeedShare = false;
                ShareDataService.Instance.IsMainShare = true;
                // A contact share is marked as a single-to-single display.
                ShareDataService.Instance.CurrentDisplayMode = EventHandlers.DisplayMode.SingleToSingle;
                // Passes IntPtr.Zero as the window handle together with the nickname set above;
                // the remaining flags are fixed for contact shares.
                CallService.ShareScreenService.WirelessShare(noSpaceConNum,
                    IntPtr.Zero, UserInfoDPLService.GetCurrentInfoModel().ConfNickName,
                    false, false, "", false, "", true,false);

            }
        }
        /// <summary>
        /// Builds an invitation text for the contact's personal meeting room and copies it to the
        /// clipboard. It fetches the contact's profile, requests a share code, then assembles the
        /// message. Every outcome ends in a fade tip, and LoadingVisibility wraps the whole
        /// sequence.
        /// </summary>
        private async void CopyContactMeetingLink(object obj)
        {
            string contactNumber = string.Empty;
            if (obj is ContactItemModel item)
                contactNumber = CallNewNumber(item.MzNumber);
            else if (obj is EnterpriseShowModel esModel)
                contactNumber = CallNewNumber(esModel.Number);
            else if (obj is ContactSearchResult csrModel)
                contactNumber = CallNewNumber(csrModel.Number);
            // Spaces are removed from the converted number; an unmatched parameter type leaves it
            // empty and the request is still sent.
            string oNumber = contactNumber.Replace(" ", "");
            // The loading indicator turns on before the awaited request. The catch below absorbs
            // all exceptions, so the collapse at the end always runs.
            this.LoadingVisibility = Visibility.Visible;
            try
            {
                ContactAvatarInfoModel conListReply = new ContactAvatarInfoModel();
                // Batch profile lookup with a one-element array. Only the first record of the
                // reply is used.
                var mycontact = await NorriNor.Services.RendaLia.GetOtherInfoBatch(CommonKey.MyIfBatch, UserInfoDPLService.Jid, new string[] { oNumber });

                // An empty or null reply means copy failed. A reply with no data records means the
                // user does not exist.
                if (!string.IsNullOrEmpty(mycontact))
                {
                    conListReply = JsonConvert.DeserializeObject<ContactAvatarInfoModel>(mycontact);
                    if (conListReply?.Data != null && conListReply?.Data.Count() > 0)
                    {
                        // The room number comes from the server's record, not from the number that
                        // was passed in.
                        string userName = conListReply.Data[0].NickName;
                        string meetingNumber = conListReply.Data[0].Number;
                        // The theme is the contact's nickname followed by the localized default
                        // room-name suffix.
                        string meetingTheme = userName + ResourceHelper.LoadLanFromKey("Conference_DefaultRoomName");
                        string joinPwd = conListReply.Data[0].joinPsw;

                        // Treats the literal text "null" like an empty password, so an empty join
                        // password is sent to the share-link request.
                        joinPwd = string.IsNullOrEmpty(joinPwd) || joinPwd == "null" ? "" : joinPwd;
                        // The password line in the copied text shows the localized no-password
                        // text instead of a blank.
                        string meetingPwd = string.IsNullOrEmpty(joinPwd) ? ResourceHelper.LoadLanFromKey("Common_NoPassword") : joinPwd;
                        string userName_ = UserInfoDPLService.GetCurrentInfoModel().NickName;
                        string linkAddress = string.Empty;
                        // NodaTime's system-default IANA zone id is sent so the link can present
                        // times in the inviter's zone.
                        string timezone = DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
                        // Unlike the profile lookup, this request is synchronous. A null or empty
                        // result means the copy failed.
                        string shareCode = NorriNor.Services.RendaLia.GetShareLink(CommonKey.ShareCodeApply, meetingTheme, meetingNumber, joinPwd, "", "", userName_ + ResourceHelper.LoadLanFromKey("Conference_InviteText"),timezone);

                        // 获取分享链接地址
                        if (!string.IsNullOrEmpty(shareCode))
                        {
                            // The link is the ShareAddress prefix with the share code appended.
                            linkAddress = CommonKey.ShareAddress + shareCode;
                            // 复制到剪切板
                            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                            {
                                try
                                {
                                    // The message runs: invite line, theme, link block, room
                                    // number (spaced by SetNumberSpacing), password, then the
                                    // download address, with blank lines between blocks. It is
                                    // written on the dispatcher thread, as clipboard access
                                    // requires.
                                    Clipboard.SetText(userName_ + ResourceHelper.LoadLanFromKey("Conference_InviteText") + "\r\n" +
                                                      ResourceHelper.LoadLanFromKey("Conference_ThemeTip") + meetingTheme + "\r\n\r\n" +
                                                      ResourceHelper.LoadLanFromKey("Conference_LinkJoinRoom") + "\r\n" + linkAddress + "\r\n\r\n" +
                                                      ResourceHelper.LoadLanFromKey("Conference_Number") + MainViewModelService.SetNumberSpacing(meetingNumber) + "\r\n" +
                                                      ResourceHelper.LoadLanFromKey("Conference_Password") + meetingPwd + "\r\n\r\n" +
                                                      ResourceHelper.LoadLanFromKey("Common_DownLoadAddress") + "\r\n" + ResourceHelper.LoadLanFromKey("Common_DownLoadWebAddress"));
                                    FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopySuc");
                                    FadeTipVisibility = Visibility.Visible;
                                }
                                catch (Exception e)
                                {
                                    // A COMException with this specific error code is reported as
                                    // a successful copy; any other exception gives the copy-failed
                                    // tip.
                                    if (e is System.Runtime.InteropServices.COMException && ((System.Runtime.InteropServices.COMException)e).ErrorCode == -2147221040)
                                    {
                                        FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopySuc");
                                        FadeTipVisibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopyFailed");
                                        FadeTipVisibility = Visibility.Visible;
                                    }
                                }

                            });
                        }
                        else
                        {
                            FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopyFailed");
                            FadeTipVisibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        // The reply parsed but held no records, so the contact is reported as not
                        // existing instead of as a copy failure.
                        FadeTipText = ResourceHelper.LoadLanFromKey("CallingView_UserNoExist");
                        FadeTipVisibility = Visibility.Visible;
                    }
                }
                else
                {
                    FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopyFailed");
                    FadeTipVisibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged at info level with a fixed prefix, and the user sees the
                // generic copy-failed tip.
                LogHelper.LogInfo("联系人右键分享会议链接异常:" + ex?.ToString());
                FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopyFailed");
                FadeTipVisibility = Visibility.Visible;
            }
            // Runs after every path, including handled exceptions, so the indicator never stays
            // on.
            this.LoadingVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Copies only the contact's converted, space-free number. It handles clipboard errors the
        /// same way as CopyContactMeetingLink but makes no network call.
        /// </summary>
        private void CopyContactIxvovoNumber(object obj)
        {
            string contactNumber = string.Empty;
            if (obj is ContactItemModel item)
                contactNumber = CallNewNumber(item.MzNumber);
            else if (obj is EnterpriseShowModel esModel)
                contactNumber = CallNewNumber(esModel.Number);
            else if (obj is ContactSearchResult csrModel)
                contactNumber = CallNewNumber(csrModel.Number);
            // An unmatched parameter type leaves this empty, so an empty string is copied.
            string noSpaceConNum = contactNumber.Replace(" ", "");
            try
            {
                // Called directly, not through the dispatcher; command handlers are invoked on the
                // UI thread.
                Clipboard.SetText(noSpaceConNum);
                FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopySuc");
                FadeTipVisibility = Visibility.Visible;
            }
            catch (Exception e)
            {
                // The same special COMException code is treated as success here too.
                if (e is System.Runtime.InteropServices.COMException && ((System.Runtime.InteropServices.COMException)e).ErrorCode == -2147221040)
                {
                    FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopySuc");
                    FadeTipVisibility = Visibility.Visible;
                }
                else
                {
                    FadeTipText = ResourceHelper.LoadLanFromKey("Conference_CopyFailed");
                    FadeTipVisibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// 号码转换
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public string CallNewNumber(string number)
        {

            // A null number gives an empty string. Otherwise it is trimmed before each
            // test, so surrounding spaces never change which rule matches. Example: "13800000000"
            // has 11 characters and starts with "1", so it becomes "38613800000000".
            if (number == null) return string.Empty;
            // Rule order matters. An 11-character number starting with "1" gets "386" prepended.
            // Otherwise, a 15-character number starting "00861" or a 14-character one starting
            // "0861" loses its leading zeros and gets "3" prepended. Since && binds tighter than
            // ||, each prefix is paired with its own length. For example, "008613800000000"
            // becomes "8613800000000" after TrimStart('0'), and then "38613800000000", the same
            // result as for "13800000000".
            if (number.Trim().Length == 11 && number.Trim().StartsWith("1"))
            {
                //SIP
                return "386" + number.Trim();
            }
            else if (number.Trim().StartsWith("00861") && number.Trim().Length == 15 || number.Trim().StartsWith("0861") && number.Trim().Length == 14)
            {
                //Device
                return "3" + number.TrimStart('0');
            }
            else
            {
                // Any other number is returned trimmed and otherwise unchanged, for example "
                // 12345 " becomes "12345".
                return number.Trim();
            }
        }
        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="j"></param>
        private void ShareScreen(object j)
        {
            // Screen sharing from the main toolbar is handled entirely by the service.
            MainViewModelService.ShareCall();
        }

        /// <summary>
        /// 创建房间
        /// </summary>
        /// <param name="j"></param>
        private void QuicklyMeeting(object j)
        {
            // Quick meeting creation is delegated to the service.
            MainViewModelService.CreateRoom();
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="j"></param>
        private void Copylink(object j)
        {
            // The parameter is passed through unchanged to the service's copy logic.
            MainViewModelService.CopyLink(j);
        }
        /// <summary>
        /// 配置
        /// </summary>
        /// <param name="j"></param>
        private void Setting(object j)
        {
            MainViewModelService.SystemSetting();
        }
        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="j"></param>
        private void Min(object j)
        {
            MainViewModelService.Min();
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="j"></param>
        private void Close(object j)
        {
            MainViewModelService.Close();
        }
        /// <summary>
        /// 号码改变
        /// </summary>
        /// <param name="j"></param>
        private void SearchTextChanged(object j)
        {
            // The service reads the search text itself; the command parameter is ignored.
            MainViewModelService.CallNumberChanged();
        }
        /// <summary>
        /// 加入会议
        /// </summary>
        /// <param name="j"></param>
        private void Joinmeeting(object j)
        {
            MainViewModelService.JoinRoom();
        }
        /// <summary>
        /// 拖动窗体
        /// </summary>
        /// <param name="j"></param>
        private void WinMove(object j)
        {
            // The EventCommandParameter is ignored; the service performs the window drag.
            MainViewModelService.MouseButtonLeftDown();
        }

        /// <summary>
        /// 预约会议
        /// </summary>
        /// <param name="j"></param>
        private void AppointMeeting(object j)
        {
            MainViewModelService.AppointMeeting();
        }
        /// <summary>
        /// Joins a booked meeting unless the offline flag is set, in which case the topmost
        /// network-error notice is shown instead.
        /// </summary>
        private void JoinBookMeeting(object j)
        {
            if (MainViewModelService.ContectIsClose == 1)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    
                    var view = new NoticeView(ResourceHelper.LoadLanFromKey("Common_NetErrTip")) { Topmost = true };
                    view.ShowDialog();

                });
            }
            else
                MainViewModelService.BookJoinRoom(j);
        }

        private void DeleteBookMeeting(object j)
        {
            // No offline check here, unlike JoinBookMeeting; the parameter goes straight to the
            // service.
            MainViewModelService.DeleteBookmeeting(j);
        }
        /// <summary>
        /// Leaves a booked meeting after confirmation and refreshes the booking list only if the
        /// server reports success.
        /// </summary>
        private async void ExitBookmeeting(object obj)
        {
            AppointMeetingInfoModel info = obj as AppointMeetingInfoModel;
            // Any parameter that is not an AppointMeetingInfoModel is ignored.
            if (info == null)
                return;
            // Closes the row's "more" popup first so it does not remain open behind the modal
            // confirmation.
            info.MorePopupIsOpen = false;
            // The dialog is owned by MainView and uses the localized delete text for its confirm
            // button and cancel text for the other.
            CustomOkCancelBox box = new CustomOkCancelBox("", ResourceHelper.LoadLanFromKey("Conference_IsExitConf"),
                ResourceHelper.LoadLanFromKey("Common_Delete"),
                ResourceHelper.LoadLanFromKey("Common_Cancel"))
            { Owner = WindowOprHelper.GetWindow("MainView") };
            box.ShowDialog();
            // DialogResult.Value is read directly after the modal dialog closes; only true
            // continues.
            if (box.DialogResult.Value)
            {
                // The request uses the booking id with the current account number and Jid.
                bool exit = await NorriNor.Services.RendaLia.ExitBookmeetingAsync(CommonKey.ExitBook,
                                    info.BookId,
                                    UserInfoDPLService.GetCurrentInfoModel().Number,
                                    UserInfoDPLService.Jid);
                // On success the list is reloaded through the service, which receives this view
                // model as its target.
                if (exit)
                    await MainViewModelService.GetBookConfInfosAsync(this);
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// 打开预约会议跟多
        /// </summary>
        /// <param name="j"></param>
        private void OpenMorePopup(object j)
        {
            // Shows the network-error notice when offline; otherwise the service opens the
            // booking's "more" popup.
            if (MainViewModelService.ContectIsClose == 1)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    
                    var view = new NoticeView(ResourceHelper.LoadLanFromKey("Common_NetErrTip")) { Topmost = true };
                    view.ShowDialog();

                });
            }
            else
                MainViewModelService.OpenMorePopup(j);
        }

        /// <summary>
        /// 查看详细
        /// </summary>
        /// <param name="j"></param>
        private void ViewDetail(object j)
        {
            // A parameter of any other type reaches the service as null because of the "as" cast.
            MainViewModelService.ViewMeetingDetail(j as AppointMeetingInfoModel);
        }
        /// <summary>
        /// 修改会议
        /// </summary>
        /// <param name="j"></param>
        private void ModifyAppointment(object j)
        {
            // As with ViewDetail, the "as" cast passes null for any other parameter type.
            MainViewModelService.ModifyAppointment(j as AppointMeetingInfoModel);
        }
        /// <summary>
        /// 设置返回事件触发
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private async void EditUserSetting_Event(object arg1, EditUserSettingEventArgs arg2)
        {
            // Raised when a user-settings edit completes. A failure shows a notice; a success
            // reloads the profile and avatar from the server.
            if (!arg2.Result)
            {
                // The failure notice is started from a new thread that invokes the dispatcher, so
                // the dialog runs on the UI thread while this handler returns at once.
                var t = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        var view = new NoticeView(ResourceHelper.LoadLanFromKey("MainView_UserSettingFailTip"));
                        view.ShowDialog();
                    });
                }));
                t.Start();
            }
            else
            {
                // Fetches the saved settings; the avatar key below falls back to the cached
                // IconPath when the settings or their avatar are null.
                var setting = await NorriNor.Services.RendaLia.GetUserSetting(CommonKey.MyInfo, UserInfoDPLService.Jid);
                var img = await NorriNor.Services.RendaLia.GetIcon(CommonKey.GetIconAddress, setting?.avatar ?? UserInfoDPLService.GetCurrentInfoModel().IconPath);
                // If no image comes back, the default "MainDefalutPic" resource is used, so the
                // avatar is never set to null here unless that resource cast fails.
                if (img == null)
                {
                    img = Application.Current.FindResource("MainDefalutPic") as BitmapImage;
                }
                // Goes through the PicBitmapImage setter, which skips notification when the same
                // image instance is assigned.
                PicBitmapImage = img;
                // Nickname, passwords and room name in the shared user info model change only when
                // settings were actually returned; otherwise the previous values stay.
                if (setting != null)
                {
                    UserName = setting.nickName;
                    UserInfoDPLService.GetCurrentInfoModel().NickName = setting.nickName;
                    UserInfoDPLService.GetCurrentInfoModel().JoinPwd = setting.joinPsw;
                    UserInfoDPLService.GetCurrentInfoModel().HostPwd = setting.hostPsw;
                    UserInfoDPLService.GetCurrentInfoModel().RoomName = setting.roomName;
                }
            }
        }


        /// <summary>
        /// 语言改变处理事件
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private async void LoginLanguageChangedEvent(object arg1, LanguageChangedEventArg arg2)
        {
            // Registered in WinLoad and removed in WinClosedCommand, so it reacts to language
            // changes only while the main window is loaded.
            await MainViewModelService.LanguageChanged();
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="arg1"></param>
        private void Base_LogoutNotice(object arg1)
        {
        }

        /// <summary>
        /// 语言改变注册
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            //联系人对象
            ContactPoolModel.GetInstance().UpdateLanguage();
            // Refreshes the contact pool's language first, then the account information.
            UpdateAccountInfoLanguage();
        }


        /// <summary>
        /// 更新语言账户信息
        /// </summary>
        public void UpdateAccountInfoLanguage()
        {
        }

        /// <summary>
        /// Handler for the "SpeedToNormal" topic: it clears the speed-share flag and resets the
        /// sharing state to None.
        /// </summary>
        private void SpeedToNormalHandle(object arg1, BoolEventArg arg)
        {
            ShareDataService.Instance.IsSpeedShare = false;
            VShareService.Instance.SharingState = SharingState.None;
            // The event's Boolean value sets whether the call continues as screen-only.
            CallingInfoService.IsScreenOnly = arg.Boolean;
        }
    }

}
