/*
 * Implicit values GIRD 0 and HOST 1 match ROOM_MODE numerically.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum ROOM_WIN_MODE
    {
        ROOM_WIN_MODE_GIRD,
        ROOM_WIN_MODE_HOST
    }
}
