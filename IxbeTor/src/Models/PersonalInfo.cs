/*
 * Groups profile info and room settings under info and room.
 */
namespace IxbeTor.Models
{
    public class PersonalInfo
    {
        public UserInfo info { get; set; }
        public RoomInfo room { get; set; }
    }
}
