/*
 * Two window modes, numbered implicitly: TILE is 0 and MAIN is 1.
 */
namespace RendaLia.Enums
{
    public enum RoomWinModeEnum
    {
        TILE,
        MAIN
    };
}
