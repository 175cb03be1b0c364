/*
 * Data holder for one conference member: number, nick name, mobile, avatar id, id type, and closed
 * microphone, speaker and video flags.
 */
namespace RendaLia.Models
{
    class ConfMemberInfo
    {
        public string IdType{ get; set; }
        public string Number { get; set; }
        public string NickName { get; set; }
        public string Mobile { get; set; }
        public string AvatarId { get; set; }
        public bool IsCloseMic { get; set; }
        public bool IsCloseSpeaker { get; set; }
        public bool IsCloseVideo { get; set; }
    }
}
