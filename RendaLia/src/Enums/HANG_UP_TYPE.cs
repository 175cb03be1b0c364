/*
 * EXIT is 0 and END is 1, so the default is EXIT.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum HANG_UP_TYPE
    {
        HANG_UP_END = 1,
        HANG_UP_EXIT = 0
    }
}
