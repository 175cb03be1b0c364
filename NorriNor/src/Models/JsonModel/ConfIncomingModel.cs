/*
 * Plain data holder for a room's id and name plus the inviter, all settable strings.
 */
namespace NorriNor.Models.JsonModel
{
    class ConfIncomingModel
    {
        public string RoomId { get; set; }
        public string RoomName { get; set; }

        /// <summary>
        /// 邀请人（发起人）
        /// </summary>
        public string Inviter { get; set; }
    }
}
