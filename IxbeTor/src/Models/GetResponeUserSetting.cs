/*
 * Pairs a user's profile info with room settings in one object.
 */
namespace IxbeTor.Models
{
    class GetResponeUserSetting
    {
        public UserInfo info { get; set; }
        public RoomInfo room { get; set; }
    }
}
