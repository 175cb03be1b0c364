using System.Collections.ObjectModel;
using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    /// <summary>
    /// One meeting room (a device) of the room booking screen: its half-hour slots of the chosen
    /// day, and whether it can still be added to the meeting.
    /// </summary>
    public class BookRoomDetailInfoModel : ObservableObject
    {
        private bool canUse;
        private bool canDelete;
        private string cannotUseReason;

        public string DeviceName { get; set; }

        public string DeviceNumber { get; set; }

        public string GroupName { get; set; }

        /// <summary>
        /// 会议室的入会密码
        /// </summary>
        public string JoinPsw { get; set; }

        public ObservableCollection<TimeDetail> Times { get; set; }

        /// <summary>
        /// 能否加入会议
        /// </summary>
        public bool CanUse { get { return canUse; } set { canUse = value; RaisePropertyChanged("CanUse"); } }

        /// <summary>
        /// 能否从会议中移除（第一个会议室不能移除）
        /// </summary>
        public bool CanDelete { get { return canDelete; } set { canDelete = value; RaisePropertyChanged("CanDelete"); } }

        public string CannotUseReason { get { return cannotUseReason; } set { cannotUseReason = value; RaisePropertyChanged("CannotUseReason"); } }
    }
}
