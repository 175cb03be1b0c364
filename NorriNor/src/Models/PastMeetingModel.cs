using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    /// <summary>
    /// One past meeting of the past-meetings window, from the local database or the cloud list.
    /// JoinTime is a Unix time in milliseconds.
    /// </summary>
    public class PastMeetingModel : ObservableObject
    {
        public string SessionId { get; set; }

        public string RoomId { get; set; }

        public long JoinTime { get; set; }

        public string JoinTimeDate { get; set; }

        public string JoinTimeDateTime { get; set; }

        public string Subject { get; set; }

        public string Initiator { get; set; }

        /// <summary>
        /// Synced to the cloud, so a delete removes it there too.
        /// </summary>
        public bool IsCloudRecord { get; set; }

        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
    }
}
