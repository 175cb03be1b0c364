using System.Windows;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using NorriNor.Models.Conference;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// The meeting's member management window: the members (or those a search finds), who is
    /// speaking, the room lock, and the host's controls of each member through
    /// ConferenceManageViewModelService.
    /// </summary>
    public class ConferenceManageViewModel : BaseViewModel
    {
        private bool isJoinLock;
        public bool IsJoinLock
        {
            get { return isJoinLock; }
            set { isJoinLock = value; RaisePropertyChanged("IsJoinLock"); }
        }

        private bool isLockShareScreen;
        public bool IsLockShareScreen
        {
            get { return isLockShareScreen; }
            set { isLockShareScreen = value; RaisePropertyChanged("IsLockShareScreen"); }
        }

        private string speakers;
        /// <summary>
        /// The names of the members who spoke in the last second.
        /// </summary>
        public string Speakers
        {
            get { return speakers; }
            set { speakers = value; RaisePropertyChanged("Speakers"); }
        }

        private string searchPersonText;
        public string SearchPersonText
        {
            get { return searchPersonText; }
            set { searchPersonText = value; RaisePropertyChanged("SearchPersonText"); }
        }

        private bool isSearchPerson;
        public bool IsSearchPerson
        {
            get { return isSearchPerson; }
            set { isSearchPerson = value; RaisePropertyChanged("IsSearchPerson"); }
        }

        private SynchronizedObservableCollection<MemberInfoModel> searchPersonList;
        public SynchronizedObservableCollection<MemberInfoModel> SearchPersonList
        {
            get { return searchPersonList; }
            set { searchPersonList = value; RaisePropertyChanged("SearchPersonList"); }
        }

        private string tipMessage;
        public string TipMessage
        {
            get { return tipMessage; }
            set { tipMessage = value; RaisePropertyChanged("TipMessage"); }
        }

        private Visibility tipVisibility = Visibility.Collapsed;
        public Visibility TipVisibility
        {
            get { return tipVisibility; }
            set { tipVisibility = value; RaisePropertyChanged("TipVisibility"); }
        }

        private Visibility moveToSidebarVisibility = Visibility.Visible;
        public Visibility MoveToSidebarVisibility
        {
            get { return moveToSidebarVisibility; }
            set { moveToSidebarVisibility = value; RaisePropertyChanged("MoveToSidebarVisibility"); }
        }

        public ICommand LoadedCommand { get; set; }
        public ICommand ClosedCommand { get; set; }
        public ICommand SizeChangedCommand { get; set; }
        public ICommand DragMoveCommand { get; set; }
        public ICommand MoveSidebarCommand { get; set; }
        public ICommand JoinLockCommand { get; set; }
        public ICommand RoomCloseMicCommand { get; set; }
        public ICommand RoomOpenMicCommand { get; set; }
        public ICommand SearchPersonChangedCommand { get; set; }
        public ICommand CloseOpenVideoCommand { get; set; }
        public ICommand CloseOpenAudioMicCommand { get; set; }
        public ICommand ComeOutCommand { get; set; }
        public ICommand MoreCommand { get; set; }
        public ICommand SetAdminCommand { get; set; }
        public ICommand CancelCoHostCommand { get; set; }
        public ICommand SetMaxWinCommand { get; set; }
        public ICommand CancelPresentCommand { get; set; }
        public ICommand PrivateChatCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(_ => ConferenceManageViewModelService.Loaded());
            ClosedCommand = new DelegateCommand<object>(_ => ConferenceManageViewModelService.Closed());
            SizeChangedCommand = new DelegateCommand<object>(ConferenceManageViewModelService.WindowSizeChanged);
            DragMoveCommand = new DelegateCommand<object>(_ => ConferenceManageViewModelService.DragMove());
            MoveSidebarCommand = new DelegateCommand<object>(_ => ConferenceManageViewModelService.MoveSidebar());
            JoinLockCommand = new DelegateCommand<object>(_ => ConferenceManageViewModelService.JoinLock());
            RoomCloseMicCommand = new DelegateCommand<object>(_ => ConferenceManageViewModelService.SetRoomCloseMic());
            RoomOpenMicCommand = new DelegateCommand<object>(_ => ConferenceManageViewModelService.UnLockRoomCloseMic());
            SearchPersonChangedCommand = new DelegateCommand<object>(_ => ConferenceManageViewModelService.SearchPersonChanged());
            CloseOpenVideoCommand = new DelegateCommand<MemberInfoModel>(ConferenceManageViewModelService.CloseOpenVideo);
            CloseOpenAudioMicCommand = new DelegateCommand<MemberInfoModel>(ConferenceManageViewModelService.OperationMic);
            ComeOutCommand = new DelegateCommand<string>(ConferenceManageViewModelService.CloseOrOutRoom);
            MoreCommand = new DelegateCommand<string>(ConferenceManageViewModelService.More);
            SetAdminCommand = new DelegateCommand<MemberInfoModel>(ConferenceManageViewModelService.SetAdmin);
            CancelCoHostCommand = new DelegateCommand<MemberInfoModel>(ConferenceManageViewModelService.CancelCoHost);
            SetMaxWinCommand = new DelegateCommand<MemberInfoModel>(ConferenceManageViewModelService.SetMaxWin);
            CancelPresentCommand = new DelegateCommand<MemberInfoModel>(ConferenceManageViewModelService.CancelPresent);
            PrivateChatCommand = new DelegateCommand<string>(ConferenceManageViewModelService.PrivateChat);
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
