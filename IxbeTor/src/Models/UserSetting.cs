/*
 * Flattens a user's account number, profile and room settings into one object; unlike RoomInfo,
 * syncHistoryConference here is a plain bool that defaults to false.
 */
using System;

namespace IxbeTor.Models
{
    public class UserSetting
    {
        public string number { get; set; }

        public string avatar { get; set; }

        public string nickName { get; set; }

        public string roomName { get; set; }

        public string roomId { get; set; }

        public string joinPsw { get; set; }

        public string hostPsw { get; set; }

        public Boolean syncHistoryConference { get; set; }
    }

}
