using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    /// <summary>
    /// One booked meeting of the main window's list, made from the server's BookMeeting
    /// (MainViewModelService.ToProcessAppointmentInformation). StartTime and EndTime are the
    /// server's "yyyyMMddHHmm" in the meeting's time zone; the Local and Display values are in the
    /// time zone of this machine.
    /// </summary>
    public class AppointMeetingInfoModel : ObservableObject
    {
        public string BookId { get; set; }

        public string MeetingName { get; set; }

        public string MeetingNumber { get; set; }

        public string MeetingPWD { get; set; }

        /// <summary>
        /// 0 a meeting, 1 a meeting-room booking (with DeviceNumbers).
        /// </summary>
        public int MeetingType { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public string MeetingDate { get; set; }

        public string MeetingTime { get; set; }

        public string LocalStartTime { get; set; }

        public string LocalEndTime { get; set; }

        public string DisplayMeetingDate { get; set; }

        public string DisplayMeetingTime { get; set; }

        public string TimeZone { get; set; }

        public string TimeZoneId { get; set; }

        public string DeviceNumbers { get; set; }

        /// <summary>
        /// The user booked it and may change or delete it.
        /// </summary>
        public bool IsOperate { get; set; }

        /// <summary>
        /// The user was invited and may leave it.
        /// </summary>
        public bool CanExit { get; set; }

        private bool isInProcess;
        public bool IsInProcess
        {
            get { return isInProcess; }
            set
            {
                isInProcess = value;
                RaisePropertyChanged("IsInProcess");
            }
        }

        private bool morePopupIsOpen;
        public bool MorePopupIsOpen
        {
            get { return morePopupIsOpen; }
            set
            {
                morePopupIsOpen = value;
                RaisePropertyChanged("MorePopupIsOpen");
            }
        }
    }
}
