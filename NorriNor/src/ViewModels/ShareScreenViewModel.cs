/*
 * Backs the screen-sharing window. It holds the meeting number, meeting nickname, call-record
 * lists, toggle and error-tip state the view binds to, and forwards most commands to the static
 * ShareScreenViewModelService. On load, the nickname is filled from the current user's conference
 * nickname, falling back to the plain nickname. It is written back to the user model right before
 * sharing starts. Any actual change of the meeting number, whether typed, set from a selected
 * contact or set in code, runs the service's text-changed handler. A contacts panel is shown and
 * hidden by flipping ContactControlVisibility.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Input;
using NorriNor.Models;
using NorriNor.Services;
using System.Windows.Threading;
using NorriNor.ViewModels.Services;
using System.Collections.ObjectModel;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using CallService;
using MToolkit.Log;

namespace NorriNor.ViewModels
{
    public class ShareScreenViewModel : BaseViewModel
    {
        public DispatcherTimer timer;


        #region 属性
        /// <summary>
        /// 开启麦克风加入会议
        /// </summary>
        private bool openMicJoin = false;
        public bool OpenMicJoin
        {
            get { return openMicJoin; }
            set
            {
                openMicJoin = value;
                RaisePropertyChanged("OpenMicJoin");
            }
        }

        private bool openCamJoin = false;
        /// <summary>
        /// 开启摄像头加入
        /// </summary>
        public bool OpenCamJoin
        {
            get { return openCamJoin; }
            set
            {
                openCamJoin = value;
                RaisePropertyChanged("OpenCamJoin");
            }
        }


        public ICommand MouseLeftButtonDownCommand { get; set; }

        public ICommand LoadedCommand { get; set; }

        public ICommand CloseCommand { get; set; }

        public ICommand ShareCommand { get; set; }

        private string meetingNum;
        /// <summary>
        /// 会议号
        /// </summary>
        public string MeetingNum
        {
            get
            {
                return meetingNum;
            }
            set
            {
                // The equality guard means assigning the same number again raises no change
                // notification and does not rerun the service's text-changed logic.
                if (meetingNum != value)
                {
                    meetingNum = value;
                    RaisePropertyChanged("MeetingNum");
                    // Runs the same handler as TbxTextChanged, so numbers set from code, such as
                    // by SelectContactCommand, get the same processing as typed ones.
                    TextChanged(null);
                }
            }
        }
        private CallRecordItemModel selecteRec;
        public CallRecordItemModel SelecteRec
        {
            get { return selecteRec; }
            set { selecteRec = value; RaisePropertyChanged("SelecteRec"); }
        }


        /// <summary>
        /// 通话记录
        /// </summary>
        private ObservableCollection<CallRecordItemModel> callRecordList = new ObservableCollection<CallRecordItemModel>();
        public ObservableCollection<CallRecordItemModel> CallRecordList
        {
            get
            {
                return callRecordList;
            }
            set
            {
                // Assigning the same collection instance again is ignored and raises no
                // notification.
                if (callRecordList == value)
                    return;

                callRecordList = value;
                RaisePropertyChanged("CallRecordList");
            }
        }

        /// <summary>
        /// 用于显示的记录列表
        /// </summary>
        private ObservableCollection<CallRecordItemModel> displayCallRec;
        /// <summary>
        /// Starts null, unlike CallRecordList, so the view shows no records until something assigns
        /// it.
        /// </summary>
        public ObservableCollection<CallRecordItemModel> DisplayCallRec
        {
            get
            {
                return displayCallRec;
            }
            set
            {
                displayCallRec = value;
                RaisePropertyChanged("DisplayCallRec");
            }
        }

        public ICommand RecSelectionChanged { get; set; }

        public ICommand TbxTextChanged { get; set; }

        private bool togIsChecked;
        /// <summary>
        /// 开关状态
        /// </summary>
        public bool TogIsChecked
        {
            // Also read by ESCCommand to decide whether Escape closes the toggle or the window.
            get
            {
                return togIsChecked;
            }
            set
            {
                togIsChecked = value;
                RaisePropertyChanged("TogIsChecked");
            }
        }
        public ICommand MouseDownCommand { get; set; }

        private Visibility errtipVisibility = Visibility.Collapsed;
        /// <summary>
        /// 提示
        /// </summary>
        public Visibility ErrtipVisibility
        {
            get
            {
                return errtipVisibility;
            }
            set
            {
                errtipVisibility = value;
                RaisePropertyChanged("ErrtipVisibility");
            }
        }
        public ICommand ClearNumCommand { get; set; }

        private string _errTip;
        public string ErrTip
        {
            get { return _errTip; }
            set { _errTip = value; RaisePropertyChanged("ErrTip"); }
        }

        private string shareScreenErrText;
        public string ShareScreenErrText
        {
            get { return shareScreenErrText; }
            set { shareScreenErrText = value; RaisePropertyChanged("ShareScreenErrText"); }
        }
        private bool shareScreenErrTextVisibility = false;

        public bool ShareScreenErrTextVisibility
        {
            get { return shareScreenErrTextVisibility; }
            set { shareScreenErrTextVisibility = value; RaisePropertyChanged("ShareScreenErrTextVisibility"); }
        }

        private string meetingNickName;

        /// <summary>
        /// 会议昵称
        /// </summary>
        public string MeetingNickName
        {
            get { return meetingNickName; }
            set
            {
                meetingNickName = value;
                RaisePropertyChanged("MeetingNickName");
            }
        }

        public ICommand ClearNickNameCommand { get; set; }

        public ICommand DeleteRecordCommand { get; set; }

        public ICommand ToggleBtnCommand { get; set; }

        private Visibility contactControlVisibility = Visibility.Collapsed;
        /// <summary>
        /// 联系人列表
        /// </summary>
        public Visibility ContactControlVisibility
        {
            get { return contactControlVisibility; }
            set { contactControlVisibility = value; RaisePropertyChanged("ContactControlVisibility"); }
        }


        #endregion

        /// <summary>
        ///  初始化要使用的属性
        /// </summary>
        protected override void InitializedAttribute()
        {
        }

        public ICommand WinClosingCommand { get; set; }


        public ICommand ESCCommand { get; set; }

        /// <summary>
        ///  初始化要使用的Command
        /// </summary>
        protected override void InitializedCommand()
        {
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            CloseCommand = new DelegateCommand<object>(WinClose);
            ShareCommand = new DelegateCommand<object>(ShareScreen);
            RecSelectionChanged = new DelegateCommand<object>(RecordSelectionChanged);
            TbxTextChanged = new DelegateCommand<object>(TextChanged);
            MouseDownCommand = new DelegateCommand<object>(MouseDown);
            ClearNumCommand = new DelegateCommand<object>(ClearText);
            // Clears the nickname only in this view model. The cleared value reaches the user
            // model only if sharing is then started.
            ClearNickNameCommand = new DelegateCommand<object>(obj => MeetingNickName = "");
            DeleteRecordCommand = new DelegateCommand<object>(DeleteCallRecord);
            ToggleBtnCommand = new DelegateCommand<object>(TogBtnClick);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
            // Escape works in two steps. A press while the toggle is checked only unchecks it; a
            // press with the toggle unchecked closes the window through WindowOprHelper.
            ESCCommand = new DelegateCommand<object>(obj =>
            {
                if (TogIsChecked)
                {
                    TogIsChecked = false;
                }
                else
                {
                    WindowOprHelper.CloseWindow("ShareScreenWindow");
                }
            });
            // The contacts panel is only a visibility switch inside this window: Goto shows it and
            // ReturnJoin hides it again.
            GotoContactCommand = new DelegateCommand<object>(_ => { ContactControlVisibility = Visibility.Visible; });
            ReturnJoinCommand = new DelegateCommand<object>(_ => { ContactControlVisibility = Visibility.Collapsed; });
            // The parameter must be non-null. Its string form becomes the meeting number, which
            // also triggers the text-changed handler, and then the contacts panel is hidden.
            SelectContactCommand = new DelegateCommand<object>(obj =>
            {
                MeetingNum = obj.ToString();
                ContactControlVisibility = Visibility.Collapsed;
            });
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinMove(object j)
        {
            ShareScreenViewModelService.MouseLeftButtonDown();
        }

        private void WinLoad(object j)
        {
            // Prefers the conference nickname and falls back to the account nickname when that is
            // null or empty. For example, ConfNickName "" with NickName "A" gives "A".
            if (string.IsNullOrEmpty(UserInfoDPLService.GetCurrentInfoModel().ConfNickName))
                MeetingNickName = UserInfoDPLService.GetCurrentInfoModel().NickName;
            else
                MeetingNickName = UserInfoDPLService.GetCurrentInfoModel().ConfNickName;
            ShareScreenViewModelService.Loaded();
        }

        private void WinClose(object j)
        {
            // Resets the contacts panel before closing, so this view model does not keep it marked
            // visible.
            ContactControlVisibility = Visibility.Collapsed;
            ShareScreenViewModelService.Close();
        }

        private void ShareScreen(object j)
        {
            // Stores the edited nickname on the current user model before the service starts
            // sharing, so the next WinLoad reads it back as ConfNickName.
            UserInfoDPLService.GetCurrentInfoModel().ConfNickName = MeetingNickName;
            ShareScreenViewModelService.ShareScreen();
        }

        private void RecordSelectionChanged(object j)
        {
            // A parameter that is not a CallRecordItemModel reaches the service as null.
            ShareScreenViewModelService.SelectionChanged(j as CallRecordItemModel);
        }

        private void TextChanged(object j)
        {
            ShareScreenViewModelService.TbxTextChanged();
        }

        private void MouseDown(object j)
        {
            ShareScreenViewModelService.MouseDown();
        }

        private void ClearText(object j)
        {
            ShareScreenViewModelService.ClearMeetingNumText();
        }

        private void DeleteCallRecord(object j)
        {
            ShareScreenViewModelService.DeleteRecord();
        }

        private void TogBtnClick(object j)
        {
            // Unlike the other handlers here, this one passes the command parameter through to the
            // service.
            ShareScreenViewModelService.ToggleBtnClick(j);
        }

        private void WinClosing(object j)
        {
            // Runs while the window is closing and removes the stored instance under
            // "ShareScreenWindow", the same name ESCCommand uses to close it.
            WindowOprHelper.RemoveWindowInstance("ShareScreenWindow");
        }

        public ICommand SelectContactCommand { get; set; }

        public ICommand GotoContactCommand { get; set; }

        public ICommand ReturnJoinCommand { get; set; }

    }
}
