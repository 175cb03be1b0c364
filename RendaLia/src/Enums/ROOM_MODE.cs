/*
 * Explicit GIRD 0 and HOST 1, matching ROOM_WIN_MODE's implicit values.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum ROOM_MODE
    {
        ROOM_MODE_GIRD = 0,
        ROOM_MODE_HOST = 1
    }
}
