/*
 * Holds the bindable state of a conference-invite window and routes its commands to the static
 * ConferenceInviteViewModelService. The meeting details, the typed number, the invite, contact and
 * call-record collections and the button flags are fields exposed through properties. Every setter
 * raises a change notification whether or not the value changed, except two: CallRecordList skips
 * an identical reference, and IsOK raises none. InitializedCommand wires each command to a private
 * handler that makes one service call. Only the add-contact, add-call-record and delete handlers
 * pass the command parameter on; the others pass nothing.
 */
using MToolKit.MVVM.Framework;
using System.Windows.Input;
using System.Collections.ObjectModel;
using NorriNor.Models;
using System.Windows;
using NorriNor.Services;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
   public class ConferenceInviteViewModel:BaseViewModel
    {
        /// <summary>
        /// Plain backing field whose setter raises no change notification, so a binding reads IsOK
        /// once and does not see later assignments.
        /// </summary>
        private bool isOk;
        public bool IsOK
        {
            get { return isOk; }
            set { isOk = value; }
        }

        /// <summary>
        /// The collections here are created with the object, so they are non-null until a setter
        /// replaces them. Replacing a collection raises its notification, while adding or removing
        /// items is reported by ObservableCollection itself.
        /// </summary>
        ObservableCollection<RoomInviteModel> roomInviteNumbers = new ObservableCollection<RoomInviteModel>();//邀请成员
        private string meetingTimeZone;
        private string inputNumber;
        private RoomInviteModel currentInviteModel;
        private string userName;//当前用户名
        private string meetingTheme;//会议主题
        private string meetingTime;//会议时间
        private string meetingNumber;//会议号
        private string meetingPwd;//会议密码

        /// <summary>
        /// 会议时区
        /// </summary>
        public string MeetingTimeZone
        {
            get { return meetingTimeZone; }
            set
            {
                meetingTimeZone = value;
                RaisePropertyChanged("MeetingTimeZone");
            }
        }
        /// <summary>
        /// 手动输入的联系人号码
        /// </summary>
        public string InputNumber
        {
            get { return inputNumber; }
            set
            {
                inputNumber = value;
                RaisePropertyChanged("InputNumber");
            }
        }
        /// <summary>
        /// 邀请成员集合
        /// </summary>
        public ObservableCollection<RoomInviteModel> RoomInviteNumbers
        {
            get { return roomInviteNumbers; }
            set
            {
                roomInviteNumbers = value;
                RaisePropertyChanged("RoomInviteNumbers");

            }
        }
        /// <summary>
        /// 当前选中的邀请成员
        /// </summary>
        public RoomInviteModel CurrentInviteModel
        {
            get { return currentInviteModel; }
            set
            {
                currentInviteModel = value;
                RaisePropertyChanged("CurrentInviteModel");
            }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                RaisePropertyChanged("UserName");
            }
        }
        /// <summary>
        /// 会议主题
        /// </summary>
        public string MeetingTheme
        {
            get { return meetingTheme; }
            set
            {
                meetingTheme = value;
                RaisePropertyChanged("MeetingTheme");
            }
        }
        /// <summary>
        /// 会议时间
        /// </summary>
        public string MeetingTime
        {
            get { return meetingTime; }
            set
            {
                meetingTime = value;
                RaisePropertyChanged("MeetingTime");
            }
        }
        /// <summary>
        /// 会议号
        /// </summary>
        public string MeetingNumber
        {
            get { return meetingNumber; }
            set
            {
                meetingNumber = value;
                RaisePropertyChanged("MeetingNumber");
            }
        }
        /// <summary>
        /// 会议密码
        /// </summary>
        public string MeetingPwd
        {
            get { return meetingPwd; }
            set
            {
                meetingPwd = value;
                RaisePropertyChanged("MeetingPwd");
            }
        }
        /// <summary>
        /// Starts Collapsed, so the copy-success element stays hidden until something sets it to
        /// Visible.
        /// </summary>
        private Visibility copysucVisibility = Visibility.Collapsed;
        public Visibility CopysucVisibility
        {
            get { return copysucVisibility; }
            set
            {
                copysucVisibility = value;
                RaisePropertyChanged("CopysucVisibility");
            }
        }
        private string linkAddress;
        public string LinkAddress
        {
            get { return linkAddress; }
            set
            {
                linkAddress = value;
                RaisePropertyChanged("LinkAddress");
            }
        }
        /// <summary>
        /// Each command stays null until InitializedCommand assigns it, so a view that binds before
        /// then gets no command.
        /// </summary>
        public System.Windows.Input.ICommand LoadedCommand { get; set; }
        public System.Windows.Input.ICommand ClosedCommand { get; set; }
        public System.Windows.Input.ICommand AddInptuToInviteListCommand { get; set; }
        public System.Windows.Input.ICommand OkCommand { get; set; }
        public System.Windows.Input.ICommand AddContactToInviteCommand { get; set; }
        public System.Windows.Input.ICommand AddCallRecordToInviteCommand { get; set; }
        public System.Windows.Input.ICommand DeleteInviteCommand { get; set; }
        public System.Windows.Input.ICommand InvitTextChanged { get; set; }
        public System.Windows.Input.ICommand RoomInvitesSelectChanged { get; set; }
        public System.Windows.Input.ICommand MouseLeftButtonDownCommand { get; set; }
        public System.Windows.Input.ICommand CopyLinkComand { get; set; }


        /// <summary>
        /// Both button flags start false, the bool default, so the call-out and add-invite buttons
        /// stay disabled until a setter runs.
        /// </summary>
        private bool callingOutBtnEnabled;
        /// <summary>
        /// 拨出按钮是否可用
        /// </summary>
        public bool CallingOutBtnEnabled
        {
            get { return callingOutBtnEnabled; }
            set
            {
                callingOutBtnEnabled = value;
                RaisePropertyChanged("CallingOutBtnEnabled");
            }
        }
        private bool addInviteBtnEnabled;
        /// <summary>
        /// 添加邀请按钮是否可用
        /// </summary>
        public bool AddInviteBtnEnabled
        {
            get { return addInviteBtnEnabled; }
            set
            {
                addInviteBtnEnabled = value;
                RaisePropertyChanged("AddInviteBtnEnabled");
            }
        }
        private ContactItemModel currentContact;
        /// <summary>
        /// 当前联系人项
        /// </summary>
        public ContactItemModel CurrentConatct
        {
            get { return currentContact; }
            set
            {
                currentContact = value;
                RaisePropertyChanged("CurrentConatct");
            }
        }

        ObservableCollection<ContactItemModel> contactCollection = new ObservableCollection<ContactItemModel>();
        /// <summary>
        /// 联系人集合
        /// </summary>
        public ObservableCollection<ContactItemModel> ContactCollection
        {
            get { return contactCollection; }
            set
            {
                contactCollection = value;
                RaisePropertyChanged("ContactCollection");
            }
        }

        private CallRecordItemModel currentRecordItem;
        /// <summary>
        /// 当前通话记录项
        /// </summary>
        public CallRecordItemModel CurrrentRecordItem
        {
            get { return currentRecordItem; }
            set
            {
                currentRecordItem = value;
                RaisePropertyChanged("CurrrentRecordItem");
            }
        }
        ObservableCollection<CallRecordItemModel> callRecordList = new ObservableCollection<CallRecordItemModel>();
        /// <summary>
        /// 通话记录集合
        /// </summary>
        public ObservableCollection<CallRecordItemModel> CallRecordList
        {
            get { return callRecordList; }
            set
            {
                // Returns early when the same instance is assigned again, so no notification is
                // raised. A different instance with equal contents still notifies.
                if (callRecordList == value)
                    return;
                callRecordList = value;
                RaisePropertyChanged("CallRecordList");
            }
        }

        /// <summary>
        /// Kept as a string and starting at "1", so a bound view shows one selected before anything
        /// updates it.
        /// </summary>
        string hasSelectedCount = "1";
        /// <summary>
        /// 已选数量
        /// </summary>
        public string HasSelectedCount
        {
            get { return hasSelectedCount; }
            set
            {
                hasSelectedCount = value;
                RaisePropertyChanged("HasSelectedCount");
            }
        }
        /// <summary>
        /// Empty override of a BaseViewModel hook; the fields get their starting values from their
        /// own initializers instead.
        /// </summary>
        protected override void InitializedAttribute()
        {
            
        }

        /// <summary>
        /// Creates every command this class assigns; all but CopyLinkComand take an object
        /// parameter and wrap a private forwarder.
        /// </summary>
        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            ClosedCommand = new DelegateCommand<object>(WinClose);
            AddInptuToInviteListCommand = new DelegateCommand<object>(AddMemberToInviteList);
            OkCommand = new DelegateCommand<object>(Ok);
            AddContactToInviteCommand = new DelegateCommand<object>(AddContactToInvitelist);
            AddCallRecordToInviteCommand = new DelegateCommand<object>(AddCallRecordtoInvitelist);
            DeleteInviteCommand = new DelegateCommand<object>(DeleteFromInviteList);
            InvitTextChanged = new DelegateCommand<object>(InputChanged);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
            // CopyLinkComand is typed for EventCommandParameter, while CopyLink takes object and
            // discards it, so the service call receives no argument.
            CopyLinkComand = new DelegateCommand<EventCommandParameter>(CopyLink);
        }

        protected override void RegisterLanguageHandle()
        {
            
        }
        /// <summary>
        /// WinLoad and WinClose ignore the event argument and only report the loaded and closed
        /// events to the service.
        /// </summary>
        private void WinLoad(object j)
        {
            ConferenceInviteViewModelService.Loaded();
        }
        private void WinClose(object j)
        {
            ConferenceInviteViewModelService.Closed();
        }
        /// <summary>
        /// Passes nothing, not even InputNumber, to the service.
        /// </summary>
        private void AddMemberToInviteList(object j)
        {
            ConferenceInviteViewModelService.AddInptuToInviteList();
        }
        private void Ok(object j)
        {
            ConferenceInviteViewModelService.OK();
        }
        /// <summary>
        /// This handler, AddCallRecordtoInvitelist and DeleteFromInviteList pass the command
        /// parameter through unchanged, so its type is whatever the view binds as CommandParameter.
        /// </summary>
        private void AddContactToInvitelist(object j)
        {
            ConferenceInviteViewModelService.AddContactToInvite(j);
        }
        private void AddCallRecordtoInvitelist(object j)
        {
            ConferenceInviteViewModelService.AddCallRecordToInvite(j);
        }
        private void DeleteFromInviteList(object j)
        {
            ConferenceInviteViewModelService.DeleteInvite(j);
        }
        private void InputChanged(object j)
        {
            ConferenceInviteViewModelService.InvitTextChanged();
        }
        /// <summary>
        /// Passes no mouse data, only the signal that the left button went down.
        /// </summary>
        private void WinMove(object j)
        {
            ConferenceInviteViewModelService.MouseLeftButtonDown();
        }
        private void CopyLink(object j)
        {
            ConferenceInviteViewModelService.CopyLink();
        }
    }
}
