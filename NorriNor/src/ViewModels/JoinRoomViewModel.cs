/*
 * Backs the join-meeting window. It holds the typed meeting number and display name, the mic and
 * camera choices, the call-record lists, an error tip and a contacts panel. Most commands are
 * forwarded to static methods on JoinRoomViewModelService, which works with these properties.
 * OnlyShareJoinRoom is the one join path handled here: it validates the inputs, calls
 * CallingInfoService and the conference service, then opens JoiningRoomView as a dialog owned by
 * this window. Setting MeetingNum from anywhere runs the same service text-changed handling as
 * typing. The TogIsChecked toggle decides what Esc and Enter do.
 */
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace NorriNor.ViewModels
{
    public class JoinRoomViewModel : BaseViewModel
    {
        private bool openMicJoin = false;
        public bool OpenMicJoin
        {
            get { return openMicJoin; }
            set { openMicJoin = value; RaisePropertyChanged("OpenMicJoin"); }
        }
        private bool openCamJoin = false;
        public bool OpenCamJoin
        {
            get { return openCamJoin; }
            set { openCamJoin = value; RaisePropertyChanged("OpenCamJoin"); }
        }

        private string meetingNum;
        public string MeetingNum
        {
            get => meetingNum;
            set
            {
                // The equality check prevents a repeat notification and a repeat service call when
                // the same number is assigned again.
                if (meetingNum != value)
                {
                    meetingNum = value;
                    RaisePropertyChanged("MeetingNum");
                    // Calls the handler directly so that numbers set in code, such as a picked
                    // contact, get the same service handling as typed text. Null is passed because
                    // the forwarded service call takes no argument.
                    NumberChanged(null);
                }
            }
        }
        private string meetingNickName;
        public string MeetingNickName
        {
            get => meetingNickName;
            set
            {
                meetingNickName = value;
                RaisePropertyChanged("MeetingNickName");
            }
        }
        private CallRecordItemModel selecteRec;
        public CallRecordItemModel SelecteRec
        {
            get => selecteRec;
            set
            {
                selecteRec = value;
                RaisePropertyChanged("SelecteRec");
            }
        }
        private ObservableCollection<CallRecordItemModel> callRecordList = new ObservableCollection<CallRecordItemModel>();
        public ObservableCollection<CallRecordItemModel> CallRecordList
        {
            get
            {
                return callRecordList;
            }
            set
            {
                // Assigning the same collection instance is ignored, so no notification fires.
                if (callRecordList == value) return;

                callRecordList = value;
                RaisePropertyChanged("CallRecordList");
            }
        }
        /// <summary>
        /// Starts as null, unlike CallRecordList, which starts as an empty collection.
        /// </summary>
        private ObservableCollection<CallRecordItemModel> displayCallRec;
        public ObservableCollection<CallRecordItemModel> DisplayCallRec
        {
            get { return displayCallRec; }
            set { displayCallRec = value; RaisePropertyChanged("DisplayCallRec"); }
        }

        /// <summary>
        /// While true, Enter joins and Esc only unchecks the toggle instead of closing the window.
        /// </summary>
        private bool togIsChecked;
        public bool TogIsChecked
        {
            get { return togIsChecked; }
            set { togIsChecked = value; RaisePropertyChanged("TogIsChecked"); }
        }
        /// <summary>
        /// Collapsed at start. In this class, only the validation in OnlyShareJoinRoom makes the
        /// tip visible.
        /// </summary>
        private Visibility errtipVisibility = Visibility.Collapsed;
        public Visibility ErrtipVisibility
        {
            get => errtipVisibility;
            set { errtipVisibility = value; RaisePropertyChanged("ErrtipVisibility"); }
        }
        private string errTip;
        public string ErrTip
        {
            get => errTip;
            set { errTip = value; RaisePropertyChanged("ErrTip"); }
        }

        private Visibility contactControlVisibility = Visibility.Collapsed;
        public Visibility ContactControlVisibility
        {
            get => contactControlVisibility;
            set { contactControlVisibility = value; RaisePropertyChanged("ContactControlVisibility"); }
        }

        public ICommand LoadedCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand OnlyShareJoinRoomCommand { get; set; }
        public ICommand JoinRoomCommand { get; set; }
        public ICommand RecSelectionChanged { get; set; }
        public ICommand TbxTextChanged { get; set; }       
        public ICommand MouseDownCommand { get; set; }
        public ICommand ClearNumCommand { get; set; }
        public ICommand ClearNickNameCommand { get; set; }
        public ICommand DeleteRecordCommand { get; set; }
        public ICommand ToggleBtnCommand { get; set; }
        public ICommand WinClosingCommand { get; set; }
        public ICommand ESCCommand { get; set; }
        public ICommand EnterCommand { get; set; }
        public ICommand GotoContactCommand { get; set; }
        public ICommand ReturnJoinCommand { get; set; }
        public ICommand SelectContactCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            CloseCommand = new DelegateCommand<object>(WinClose);
            OnlyShareJoinRoomCommand = new DelegateCommand<object>(OnlyShareJoinRoom);
            JoinRoomCommand = new DelegateCommand<object>(JoinRoom);
            RecSelectionChanged = new DelegateCommand<object>(RecordListClick);
            TbxTextChanged = new DelegateCommand<object>(NumberChanged);            
            MouseDownCommand = new DelegateCommand<object>(Mousedown);
            ClearNumCommand = new DelegateCommand<object>(ClearNum);
            ClearNickNameCommand = new DelegateCommand<object>(_=>MeetingNickName="");
            DeleteRecordCommand = new DelegateCommand<object>(DeleteRecord);
            ToggleBtnCommand = new DelegateCommand<object>(ToggleBtnClick);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
            EnterCommand = new DelegateCommand<object>(Enter);
            // Esc works in two stages. With the toggle on, the first press only turns it off, and
            // a second press closes JoinRoomView.
            ESCCommand = new DelegateCommand<object>(obj => { if (TogIsChecked)TogIsChecked = false; else WindowOprHelper.CloseWindow("JoinRoomView"); });
            GotoContactCommand = new DelegateCommand<object>(_ => ContactControlVisibility = Visibility.Visible);
            ReturnJoinCommand = new DelegateCommand<object>(_ => ContactControlVisibility = Visibility.Collapsed);
            // The parameter's ToString() becomes MeetingNum, so it must not be null. Assigning
            // MeetingNum triggers the setter's service call before the contacts panel is hidden.
            SelectContactCommand= new DelegateCommand<object>(obj => 
            {
                MeetingNum = obj.ToString();
                ContactControlVisibility = Visibility.Collapsed;
            });
        }       

        protected override void RegisterLanguageHandle()
        {
        }

        /// <summary>
        /// Joins only while TogIsChecked is true; otherwise the key press has no effect.
        /// </summary>
        private void Enter(object obj)
        {
            if (TogIsChecked)
            {
                JoinRoom(obj);
            }
            else
            {
            }
        }

        private void WinMove(object j)
        {
            WindowOprHelper.MoveWindow("JoinRoomView");
        }

        /// <summary>
        /// Prefers the meeting-specific ConfNickName and falls back to the account NickName when it
        /// is null or empty. This happens before the service's Loaded runs.
        /// </summary>
        private void WinLoad(object j)
        {
            if(string.IsNullOrEmpty(UserInfoDPLService.GetCurrentInfoModel().ConfNickName))
                MeetingNickName = UserInfoDPLService.GetCurrentInfoModel().NickName;
            else MeetingNickName = UserInfoDPLService.GetCurrentInfoModel().ConfNickName;
            JoinRoomViewModelService.Loaded();
        }

        private void WinClose(object j)
        {
            ContactControlVisibility = Visibility.Collapsed;
            JoinRoomViewModelService.Close();
        }       

        private void OnlyShareJoinRoom(object obj)
        {
            // Share data is cleared and the toggle unchecked before validation, so both are reset
            // even when validation fails.
            ShareDataService.Instance.ClearShareData();
            TogIsChecked = false;
            // The name is checked before the number, so when both are blank only the name tip
            // shows. Blank here includes whitespace-only text.
            if (string.IsNullOrWhiteSpace(MeetingNickName))
            {
                TogIsChecked = false;
                ErrTip = ResourceHelper.LoadLanFromKey("JoinRoomView_YourNameNullTip");
                ErrtipVisibility = Visibility.Visible;
            }
            else if (string.IsNullOrWhiteSpace(MeetingNum))
            {
                TogIsChecked = false;
                ErrTip = ResourceHelper.LoadLanFromKey("JoinRoomView_ConfNumNullTip");
                ErrtipVisibility = Visibility.Visible;
            }
            else
            {
                // Stores the name as ConfNickName. The next WinLoad then prefills it, and the
                // conference call below reads it back.
                UserInfoDPLService.GetCurrentInfoModel().ConfNickName = MeetingNickName;
                // Spaces are removed first, so "123 456 789" is sent as "123456789". The same
                // cleanup is repeated for the conference call.
                CallingInfoService.JoinRoom(MeetingNum.Replace(" ", ""),string.Empty,OpenMicJoin,OpenCamJoin,true);
                SelecteRec = null;
                // The mic and camera flags are passed negated to this call, so OpenMicJoin = true
                // goes in as false.
                CallService.ConferenceService.JoinRoom(MeetingNum.Replace(" ", ""), "", UserInfoDPLService.GetCurrentInfoModel().ConfNickName, UserInfoDPLService.GetCurrentInfoModel().IconPath, !OpenMicJoin, !OpenCamJoin, false, false, true,false);
                // Sets the tip before creating the dialog. JoiningRoomViewModel.WinLoad then finds
                // it non-empty and keeps it instead of loading its default.
                ViewModelLocator.GetInstance().JoiningRoomVm.JoinTip = ResourceHelper.LoadLanFromKey("JoiningRoomView_Joining");
                WindowOprHelper.CreateDialogWindowWithOwner("JoiningRoomView", "JoinRoomView");
            }
        }

        private void JoinRoom(object j)
        {
            JoinRoomViewModelService.JoinRoom();
        }

        private void RecordListClick(object j)
        {
            // Any parameter that is not a CallRecordItemModel reaches the service as null.
            JoinRoomViewModelService.SelectionChanged(j as CallRecordItemModel);
        }

        private void NumberChanged(object j)
        {
            JoinRoomViewModelService.TbxTextChanged();
        }

        private void Mousedown(object j)
        {
            JoinRoomViewModelService.MouseDown();
        }

        private void ClearNum(object j)
        {
            JoinRoomViewModelService.ClearMeetingNumText();
        }

        private void DeleteRecord(object j)
        {
            JoinRoomViewModelService.DeleteRecord();
        }
        private void ToggleBtnClick(object j)
        {
            JoinRoomViewModelService.ToggleBtnClick(j);
        }
        private void WinClosing(object j)
        {
            // Drops WindowOprHelper's stored JoinRoomView instance while the window is closing.
            WindowOprHelper.RemoveWindowInstance("JoinRoomView");
        }
    }
}
