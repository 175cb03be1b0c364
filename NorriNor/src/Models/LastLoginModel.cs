/*
 * Details of the most recent login, with the time kept as a string; Instance is a public static
 * field shared by all callers and replaceable by any of them.
 */
using NorriNor.Enums;

namespace NorriNor.Models
{
    public class LastLoginModel
    {
        public string Number { get; set; }

        public bool IsLogout { get; set; }

        public string LastSendDateTime { get; set; }

        public bool IsRememberPassWord { get; set; }

        public bool IsWechat { get; set; }

        public string ServerAddress { get; set; }


        public static LastLoginModel Instance = new LastLoginModel();
    }
}
