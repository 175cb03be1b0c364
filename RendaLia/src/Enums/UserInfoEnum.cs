/*
 * Presence states numbered implicitly: online 0, offline 1, call 2, upgrade 3.
 */
namespace RendaLia.Enums
{
    public class UserInfoEnum
    {
        public enum PstEnum
        {
            online = 0,
            offline,
            call,
            upgrade
        }
    }
}
