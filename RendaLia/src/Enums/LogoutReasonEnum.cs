/*
 * Logout reasons 0–2; NO_WEB is 0 and therefore the default.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum LogoutReasonEnum
    {
        LOGGED_IN_ELSEWHERE = 1,
        NO_WEB = 0,
        UNKNOW = 2
    }
}
