/*
 * Holds the current conference state in one shared instance built when the class initializes.
 */
using System;
using XmppService.Model;

namespace XmppService.DAL {
    internal class ConferenceData {
        public bool IsConferenceing { get; set; } = false;
        public RecvJoinroomInfo Roominfo { get; set; }

        /// <summary>
        /// 当前会议是否为SRS，如果为否则是点点通会议
        /// </summary>
        public bool IsSrsServer = true;
        public string tempRoomId = "";
        public RecvJoinSRSroomInfo SRSRoominfo { get; set; }

        /// <summary>
        /// 清除会议缓存信息
        ///退出会议时候需要清除
        /// </summary>
        public void ClearConfData() {
            // Only the two room info objects are cleared; IsConferenceing, IsSrsServer and
            // tempRoomId keep their values.
            Roominfo = null;
            SRSRoominfo = null;
        }

        private ConferenceData() {

        }
        public static readonly ConferenceData Instance = new Lazy<ConferenceData>(() => new ConferenceData()).Value;

    }
}
