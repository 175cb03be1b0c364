/*
 * Profile details of a user: an avatar reference and a nickname.
 */
namespace IxbeTor.Models
{
    public class UserInfo
    {
        public string avatar { get; set; }
        public string nickName { get; set; }
    }
}
