/*
 * Holds the bindable state of the incoming-call window: caller name and number, room details,
 * member list, ringtone path and avatar. Window events and the answer and reject buttons go
 * through commands that forward to static IncomingViewModelService methods, so call handling
 * itself happens there rather than in this class. The avatar loads lazily in two steps: binding
 * TaskValueForIconPath starts a download of IconPath, and the property is raised again once a
 * local path comes back. Closing the window removes its "IncomingView" registration and stops the
 * optional Timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Serialization;
using NorriNor.Helpers;
using MToolKit.MVVM.Framework;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class IncomingViewModel : BaseViewModel
    {
        public string RoomID { get; set; }

        private string incomingName = "";

        public string IncomingName
        {
            get { return incomingName; }
            set
            {
                incomingName = value;
                RaisePropertyChanged("IncomingName");
            }
        }

        private bool isAudioCalling;
        public bool IsAudioCalling
        {
            get { return isAudioCalling; }
            set
            {
                isAudioCalling = value;
                RaisePropertyChanged("IsAudioCalling");
            }
        }

        private string callNumber;
        public string CallNumber
        {
            get { return callNumber; }
            set
            {
                callNumber = value;
                RaisePropertyChanged("CallNumber");
            }
        }

        private string inviteTip;

        public string InviteTip
        {
            get { return inviteTip; }
            set
            {
                inviteTip = value;
                RaisePropertyChanged("InviteTip");
            }
        }

        private string roomName;
        public string RoomName
        {
            get { return roomName; }
            set
            {
                roomName = value;
                RaisePropertyChanged("RoomName");
            }
        }

        /// <summary>
        /// Plain stored value; unlike most properties here, setting it raises no change
        /// notification, so a bound view does not refresh when it changes.
        /// </summary>
        private bool incomingJoin;
        public bool IncomingJoin
        {
            get { return incomingJoin; }
            set
            {
                incomingJoin = value;
            }
        }

        /// <summary>
        /// Also a plain stored value with no change notification.
        /// </summary>
        private string inComingMobile;
        public string InComingMobile
        {
            get { return inComingMobile; }
            set
            {
                inComingMobile = value;
            }
        }

        public ICommand LoadedCommand { get; set; }
        public ICommand ClosedCommand { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }
        public ICommand VideoAnswerCallCommand { get; set; }
        public ICommand RejectCallCommand { get; set; }

        public ICommand WinClosingCommand { get; set; }

        private bool isConference;

        public bool IsConference
        {
            get { return isConference; }
            set
            {
                isConference = value;
                RaisePropertyChanged("IsConference");
            }
        }

        private Uri musicPath;

        public Uri MusicPath
        {
            get { return musicPath; }
            set
            {
                musicPath = value;
                RaisePropertyChanged("MusicPath");
            }
        }

        /// <summary>
        /// Starts as an empty collection, so bindings never see null unless a caller assigns null.
        /// </summary>
        private ObservableCollection<InComingMemberModel> memberModels = new ObservableCollection<InComingMemberModel>();

        public ObservableCollection<InComingMemberModel> MemberModels
        {
            get { return memberModels; }
            set
            {
                memberModels = value;
                RaisePropertyChanged("MemberModels");
            }
        }

        private ImageSource icon;
        /// <summary>
        /// 头像图片
        /// </summary>
        public ImageSource Icon
        {
            get { return icon; }
            set { icon = value; RaisePropertyChanged("Icon"); }
        }

        /// <summary>
        /// 头像地址
        /// </summary>
        private string iconPath;
        public string IconPath
        {
            get
            {
                return iconPath;
            }
            set
            {
                // Only a real change resets the cached local avatar path. Assigning the same URL
                // again keeps the image already downloaded.
                if (iconPath != value)
                {
                    iconPath = value;
                    RaisePropertyChanged("IconPath");
                    // Clearing the cache makes the next read of TaskValueForIconPath start a
                    // download for the new IconPath, and raises a change so bound views read it
                    // again.
                    TaskValueForIconPath = null;
                }
            }
        }

        private string taskValueForiconPath;
        /// <summary>
        /// Holds a downloaded local file path derived at runtime, so it is left out of XML
        /// serialization.
        /// </summary>
        [XmlIgnore]
        public string TaskValueForIconPath
        {
            get
            {
                // A read triggers loading only while nothing is cached and a source URL exists. An
                // empty IconPath just returns null.
                if ((taskValueForiconPath == null) &&
                    (!String.IsNullOrEmpty(IconPath)))
                {
                    LoadAvatarImageAsync();
                }
                // The first read returns null because the download runs asynchronously. The
                // binding picks up the path later through the setter's change notification.
                return taskValueForiconPath;
            }
            private set
            {
                taskValueForiconPath = value;
                RaisePropertyChanged("TaskValueForIconPath");
            }
        }

        /// <summary>
        /// Fire-and-forget loader called from the TaskValueForIconPath getter. Its result comes
        /// back only by assigning the property, never by a return value.
        /// </summary>
        private async void LoadAvatarImageAsync()
        {
            var imagePath = await DownloadAvatarService.DownloadImageAsync(IconPath);
            // A null or empty result leaves the cache null, so a later read of
            // TaskValueForIconPath tries the download again.
            if (!String.IsNullOrEmpty(imagePath))
                TaskValueForIconPath = imagePath;
        }

        private bool isDevice;

        public bool IsDevice
        {
            get { return isDevice; }
            set
            {
                isDevice = value;
                RaisePropertyChanged("IsDevice");
            }
        }

        /// <summary>
        /// Optional timer owned by this view model; it may be null, which WinClosing allows for.
        /// </summary>
        public DispatcherTimer Timer { get; set; }

        /// <summary>
        /// 获取群组成员
        /// </summary>
        /// <returns>群组成员</returns>
        private List<string> GetMembers()
        {
            // Builds display names in a fixed order: every entry in Members first, then waiting
            // members. Duplicates are not removed.
            var member = new List<string>();

            foreach (var item in CallingInfoService.Members)
            {
                member.Add(item.NameConferer);
            }
            foreach (var item in CallingInfoService.WaitMember)
            {
                // Leaves the signed-in user out of the waiting list by comparing numbers. For
                // example, with waiting numbers A and B and the user's number B, only A's name is
                // added.
                if (item.MzNumber != UserInfoDPLService.UserAccount.Number)
                {
                    member.Add(item.NameConferer);
                }
            }
            return member;
        }
        protected override void InitializedAttribute()
        {
        }

        /// <summary>
        /// Every command ignores its parameter and just calls the matching IncomingViewModelService
        /// method, or WinClosing.
        /// </summary>
        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            ClosedCommand = new DelegateCommand<object>(WinClose);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
            VideoAnswerCallCommand = new DelegateCommand<object>(AnswerCall);
            RejectCallCommand = new DelegateCommand<object>(RejectCall);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinLoad(object j)
        {
            IncomingViewModelService.WinLoad();
        }

        private void WinClose(object j)
        {
            IncomingViewModelService.WinClosed();
        }

        private void WinMove(object j)
        {
            IncomingViewModelService.MouseLeftButtonDown();
        }

        private void AnswerCall(object j)
        {
            IncomingViewModelService.VideoAnswerCall();
        }

        private void RejectCall(object j)
        {
            IncomingViewModelService.RejectCall();
        }

        private void WinClosing(object j)
        {
            // Unregisters the window by its key name before it closes, so the helper no longer
            // tracks a closing instance.
            WindowOprHelper.RemoveWindowInstance("IncomingView");
            // The null-conditional call lets a window that never started a timer close without
            // error.
            Timer?.Stop();
        }
    }
}
