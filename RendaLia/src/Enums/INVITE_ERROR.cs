/*
 * Invite errors 0–5 with NONE at 0, so the default value means no error.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum INVITE_ERROR
    {
        INVITE_ERROR_CALLING = 2,
        INVITE_ERROR_NONE = 0,
        INVITE_ERROR_NOTEXIST = 1,
        INVITE_ERROR_OFFLINE = 4,
        INVITE_ERROR_ROOMFULL = 5,
        INVITE_ERROR_UPGRADE = 3
    }
}
