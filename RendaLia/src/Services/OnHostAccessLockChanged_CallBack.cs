/*
 * The host-access-lock handler has an empty body and ignores islock.
 */
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnHostAccessLockChanged_CallBack
    {
        public static Struct.OnHostAccessLockChanged HostAccessLockChanged = (islock) =>
        {

        };
    }
}
