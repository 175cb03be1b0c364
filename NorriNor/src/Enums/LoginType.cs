/*
 * Login methods, with None as the zero default for no login.
 */
namespace NorriNor.Enums
{
    public enum LoginType
    {
        None,
        PhoneLogin,
        EmailLogin,
        WeChatLogin,
    }
}
