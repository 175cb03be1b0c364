/*
 * Request body pairing profile info with room settings under info and room.
 */
namespace IxbeTor.Models
{
    class RequestInfo
    {
        public UserInfo info { get; set; }
        public RoomInfo room { get; set; }
    }
}
