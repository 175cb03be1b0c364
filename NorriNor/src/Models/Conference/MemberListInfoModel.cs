/*
 * Holds one conference member's display state as a bindable model whose property setters mostly
 * raise PropertyChanged through RaisePropertyChanged. The avatar image path loads lazily: reading
 * TaskValueForAvatarId while it is null and AvatarId is set starts an asynchronous download, and
 * the result is written back through the private setter so bound views refresh. The IsPlay,
 * IsCloseVideo and IsCloseMic setters also reach the shared VideoVM and copy the first
 * MemberShowInfo entry's flag onto the first AllShowModels entry. Closing video for the member
 * shown large in a conference returns the layout to tiled. MemberStateChangeModel pairs a list of
 * members with one mute or close flag.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels;

namespace NorriNor.Models.Conference
{
    public class MemberListInfoModel : INotifyPropertyChanged
    {
        private string number;
        /// <summary>
        /// 号码
        /// </summary>
        public string Number
        {
            get { return number; }
            set { number = value; this.RaisePropertyChanged("Number"); }
        }

        private string nickName;
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName
        {
            get { return nickName; }
            set { nickName = value; this.RaisePropertyChanged("NickName"); }
        }

        private string avatarId;
        /// <summary>
        /// 头像ID
        /// </summary>
        public string AvatarId
        {
            get { return avatarId; }
            set
            {
                // Only a different ID resets the cached path, so assigning the same ID again
                // starts no new download.
                if (avatarId != value)
                {
                    avatarId = value;
                    this.RaisePropertyChanged("AvatarId");
                    // Setting null raises a change for TaskValueForAvatarId, so bound views read
                    // the getter again, and that read starts the download for the new ID.
                    TaskValueForAvatarId = null;
                }
            }
        }

        /// <summary>
        /// 头像图片路径
        /// </summary>
        private string taskValueForAvatarId;
        /// <summary>
        /// The downloaded local path is not written to XML; a deserialized copy keeps only AvatarId
        /// and loads the image again on its first read.
        /// </summary>
        [XmlIgnore]
        public string TaskValueForAvatarId
        {
            // The getter is not awaited, so the first read returns null and the path arrives later
            // through the setter's notification. Until a non-empty path is stored, every read with
            // a non-empty AvatarId calls LoadAvatarImageAsync again.
            get
            {
                // 如果任务结果为空且头像ID有值，则启动下载
                if (taskValueForAvatarId == null && !string.IsNullOrEmpty(AvatarId))
                {
                    LoadAvatarImageAsync();
                }
                return taskValueForAvatarId;
            }
            private set
            {
                taskValueForAvatarId = value;
                this.RaisePropertyChanged("TaskValueForAvatarId");
            }
        }
        private async void LoadAvatarImageAsync()
        {
            var imagePath = await DownloadAvatarService.DownloadImageAsync(AvatarId);
            // A null or empty result leaves the cache null, so the next read of
            // TaskValueForAvatarId tries again.
            if (!string.IsNullOrEmpty(imagePath))
                TaskValueForAvatarId = imagePath;
        }

        private bool isPlay;
        /// <summary>
        /// 该成员是否有做为在播进行播放了
        /// </summary>
        public bool IsPlay
        {
            get { return isPlay; }
            set { isPlay = value; 
                this.RaisePropertyChanged("IsPlay");
                // The value copied comes from MemberShowInfo[0], not from this instance, so this
                // setter changes the preview only when this member is that first entry. Whenever
                // MemberShowInfo has an entry, AllShowModels must have at least one too, or the
                // index throws.
                var videoVM = ViewModelLocator.GetInstance().VideoVM;
                if (videoVM.MemberShowInfo.Count> 0)
                {
                  // Comparing first means AllShowModels[0] is assigned, and its own change logic
                  // runs, only when the two flags really differ.
                  if(videoVM.VideoPreviewInfo.AllShowModels[0].IsPlay!= videoVM.MemberShowInfo[0].IsPlay)
                        videoVM.VideoPreviewInfo.AllShowModels[0].IsPlay=  videoVM.MemberShowInfo[0].IsPlay;
                }
            }
        }

        private bool isCloseVideo;
        /// <summary>
        /// 是否关闭了视频
        /// </summary>
        public bool IsCloseVideo
        {
            get { return isCloseVideo; }
            set {
                isCloseVideo = value; 
                this.RaisePropertyChanged("IsCloseVideo"); 
                var videoVM = ViewModelLocator.GetInstance().VideoVM;
                if (videoVM.MemberShowInfo.Count > 0)
                {
                    if (videoVM.VideoPreviewInfo.AllShowModels[0].IsCloseVideo != videoVM.MemberShowInfo[0].IsCloseVideo)
                    {
                        videoVM.VideoPreviewInfo.AllShowModels[0].IsCloseVideo = videoVM.MemberShowInfo[0].IsCloseVideo;
                        // The layout resets only if all of these hold: the first shown member has
                        // closed video, the layout is SizeChart, there is a large preview whose
                        // Number contains that member's Number, and the member is not the
                        // presenter (IsPresent). A presenter keeps the large view even with video
                        // off.
                        if (videoVM.IsConference)
                        {
                            if (videoVM.MemberShowInfo[0].IsCloseVideo&&
                                videoVM.VideoPreviewInfo.Mode == Enums.VideoStyleEnum.SizeChart &&
                                videoVM.VideoPreviewInfo.MaxPreviewInfo != null &&
                                videoVM.VideoPreviewInfo.MaxPreviewInfo.Number.Contains(videoVM.MemberShowInfo[0].Number)
                                && !videoVM.MemberShowInfo[0].IsPresent)
                            {
                                // Mode, page, style and both previews are set before
                                // UpdataCurrentMode runs, so the refresh sees the tiled state with
                                // no large or mini preview; the video contact request comes last.
                                videoVM.VideoPreviewInfo.Mode = Enums.VideoStyleEnum.Tiled;
                                videoVM.VideoPreviewInfo.CurrentPage = 0;
                                // FindResource throws if the VideoView window has no resource
                                // keyed "Tiled".
                                videoVM.VideoStyle = (Style)WindowOprHelper.GetWindow("VideoView").FindResource("Tiled");
                                videoVM.VideoPreviewInfo.MaxPreviewInfo = null;
                                videoVM.VideoPreviewInfo.MiniPreviewInfo = null;
                                videoVM.VideoPreviewInfo.UpdataCurrentMode();
                                RoomMemberInfoChangedHelper.RequistVideoContact();
                            }
                        }
                    }
                }
            }
        }

        private bool isCloseMic;
        /// <summary>
        /// 是否关闭了麦克风
        /// </summary>
        public bool IsCloseMic
        {
            get { return isCloseMic; }
            set { 
                isCloseMic = value; 
                this.RaisePropertyChanged("IsCloseMic"); 
                var videoVM = ViewModelLocator.GetInstance().VideoVM;
                if (videoVM.MemberShowInfo.Count > 0)
                {
                    if (videoVM.VideoPreviewInfo.AllShowModels[0].IsCloseMic != videoVM.MemberShowInfo[0].IsCloseMic)
                        videoVM.VideoPreviewInfo.AllShowModels[0].IsCloseMic = videoVM.MemberShowInfo[0].IsCloseMic;
                }
            }
        }

        private string idType;
        /// <summary>
        /// 端类型
        /// </summary>
        public string IdType
        {
            get { return idType; }
            set { idType = value; this.RaisePropertyChanged("IdType"); }
        }

        /// <summary>
        /// 是否是设备端
        /// </summary>
        public bool IsDevice { get; set; } = false;

        private string source;
        /// <summary>
        /// 来源
        /// </summary>
        public string Source
        {
            get { return source; }
            set { source = value; this.RaisePropertyChanged("Source"); }
        }

        private double audioEnergy = 0;
        /// <summary>
        /// 该成员的音能量值
        /// </summary>
        public double AudioEnergy
        {
            get { return audioEnergy; }
            set { audioEnergy = value; this.RaisePropertyChanged("AudioEnergy"); }
        }

        private bool isScreen = false;
        /// <summary>
        /// 是否是屏幕
        /// </summary>
        public bool IsScreen { 
            get{ return isScreen; } 
            set { isScreen = value; this.RaisePropertyChanged("IsScreen"); } }

        /// <summary>
        /// IsPresent is also read by IsCloseVideo, where true keeps a member with closed video in
        /// the large view.
        /// </summary>
        private bool isPresent = false;
        public bool IsPresent
        {
            get { return isPresent; }
            set { isPresent = value; this.RaisePropertyChanged("IsPresent"); }
        }

        private bool showMore = false;
        /// <summary>
        /// 展示管控
        /// </summary>
        public bool ShowMore
        {
            get { return showMore; }
            set { showMore = value; this.RaisePropertyChanged("ShowMore"); }
        }

        private string shareType;
        /// <summary>
        /// 屏幕的类型
        /// </summary>
        public string ShareType
        {
            get { return shareType; }
            set { shareType = value; this.RaisePropertyChanged("ShareType"); }
        }

        /// <summary>
        /// 屏幕是否是暂停的
        /// </summary>
        public bool ShareIsPause { get; set; } = false;

        private bool isSelf = false;
        public bool IsSelf
        {
            get { return isSelf; }
            set { isSelf = value; this.RaisePropertyChanged("IsSelf"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the null-conditional call does nothing.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// State applies to every member in Numbers: true asks to mute or close them, false asks to
    /// restore them.
    /// </summary>
    public class MemberStateChangeModel
    {
        /// <summary>
        /// true：需要静音或关闭    false：需要恢复静音及关闭
        /// </summary>
        public bool State;

        /// <summary>
        /// 此次变化的成员
        /// </summary>
        public List<MemberInfoModel> Numbers { get; set; }
    }
}
