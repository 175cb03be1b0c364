using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using Newtonsoft.Json;
using NorriNor.Consts;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// The details of one past meeting: its subject, room, first join time and who took part. The
    /// past-meetings window fills it before it opens it, or sends LoadNewMeetingDetails while it is
    /// open; deleting the meeting here removes it locally, in the cloud and from that window.
    /// </summary>
    public class PastMeetingDetailsWindowViewModel : BaseViewModel
    {
        public string firstJoinTime;
        public string sessionId;
        public bool isCloudRecord;
        public PastMeetingDetailsModel detail;

        private string subject;
        public string Subject
        {
            get { return subject; }
            set { subject = value; RaisePropertyChanged("Subject"); }
        }

        private string roomId;
        public string RoomId
        {
            get { return roomId; }
            set { roomId = value; RaisePropertyChanged("RoomId"); }
        }

        private string joinTime;
        public string JoinTime
        {
            get { return joinTime; }
            set { joinTime = value; RaisePropertyChanged("JoinTime"); }
        }

        private ObservableCollection<PastMeetingDetailsModel.Participant> participants = new ObservableCollection<PastMeetingDetailsModel.Participant>();
        public ObservableCollection<PastMeetingDetailsModel.Participant> Participants
        {
            get { return participants; }
            set { participants = value; RaisePropertyChanged("Participants"); }
        }

        public ICommand LoadedCommand { get; set; }
        public ICommand ClosedCommand { get; set; }
        public ICommand DeleteCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(_ =>
            {
                EventAggregator<LoadNewMeetingDetails>.Instance.Event += LoadNewMeeting;
                EventAggregator<DeletePastMeeting>.Instance.Event += MeetingsDeleted;
                Show();
            });
            ClosedCommand = new DelegateCommand<object>(_ =>
            {
                EventAggregator<LoadNewMeetingDetails>.Instance.Event -= LoadNewMeeting;
                EventAggregator<DeletePastMeeting>.Instance.Event -= MeetingsDeleted;
                WindowOprHelper.RemoveWindowInstance("PastMeetingDetailsWindow");
            });
            DeleteCommand = new DelegateCommand<object>(async _ => await Delete());
        }

        private void Show()
        {
            JoinTime = firstJoinTime;
            Participants = new ObservableCollection<PastMeetingDetailsModel.Participant>(detail?.data?.Participants ?? new List<PastMeetingDetailsModel.Participant>());
        }

        private void LoadNewMeeting(object sender, LoadNewMeetingDetails arg)
        {
            Subject = arg.Subject;
            firstJoinTime = arg.FirstJoinTime;
            sessionId = arg.SessionId;
            RoomId = arg.RoomId;
            isCloudRecord = arg.IsCloudRecord;
            detail = arg.Detail;
            Show();
        }

        /// <summary>
        /// The past-meetings window deleted this meeting (Type 1): the details close.
        /// </summary>
        private void MeetingsDeleted(object sender, DeletePastMeeting arg)
        {
            if (arg.Type == 1 && arg.SessionIds != null && arg.SessionIds.Contains(sessionId))
                WindowOprHelper.CloseWindow("PastMeetingDetailsWindow");
        }

        /// <summary>
        /// After the user confirms: the local record goes, the cloud one too when it was synced,
        /// and the past-meetings window is told (Type 0) before this window closes.
        /// </summary>
        private async Task Delete()
        {
            DIYComfirmViewModel vm = ViewModelLocator.GetInstance().DIYComfirmViewModel;
            vm.Tip = ResourceHelper.LoadLanFromKey("PastMeetingsWindow_CancelTip");
            if (!WindowOprHelper.CreateDialogWindowWithOwner("DIYComfirmView", "PastMeetingDetailsWindow", vm))
                return;

            var sessionIds = new List<string> { sessionId };
            await Task.Run(() =>
            {
                using (SQLiteHelper sqlHelper = new SQLiteHelper("DataBase.db"))
                {
                    sqlHelper.DeletePastMeetingsBySessionIds(sessionIds);
                }
            });
            if (isCloudRecord && !string.IsNullOrEmpty(CommonKey.DeletePastMeetings))
            {
                string result = await HttpHelper.PostAsync(CommonKey.DeletePastMeetings, JsonConvert.SerializeObject(sessionIds.ToArray()), null, null, 3, null, default(System.Threading.CancellationToken), "删除云端会议记录", "application/json");
                try
                {
                    var info = string.IsNullOrEmpty(result) ? null : JsonConvert.DeserializeObject<BaseModel>(result);
                    if (info == null || !info.status)
                        LogHelper.LogError($@"DeletePastMeetings:{result}");
                }
                catch (Exception ex)
                {
                    LogHelper.LogError($@"DeletePastMeetings:{ex.Message}");
                }
            }
            EventAggregator<DeletePastMeeting>.Instance.Publish(null, new DeletePastMeeting { SessionIds = sessionIds, Type = 0 });
            WindowOprHelper.CloseWindow("PastMeetingDetailsWindow");
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
