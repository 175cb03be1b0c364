/*
 * Room settings: join and host passwords, plus a nullable history-sync flag that can stay unset.
 */
using System;

namespace IxbeTor.Models
{
    public class RoomInfo
    {
        public string joinPsw { get; set; }
        public string hostPsw { get; set; }
        public Boolean? syncHistoryConference { get; set; }
    }
}
