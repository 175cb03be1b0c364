/*
 * Identity roles: PUBLISHER 0 (default), HOST 1, COHOST 2.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum ROOM_ID_TYPE
    {
        ROOM_ID_COHOST = 2,
        ROOM_ID_HOST = 1,
        ROOM_ID_PUBLISHER = 0
    }
}
