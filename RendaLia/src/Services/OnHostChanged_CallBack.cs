/*
 * The host-changed handler has an empty body and ignores number.
 */
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnHostChanged_CallBack
    {
        public static Struct.OnHostChanged HostChanged = (number) =>
        {

        };

    }
}
