/*
 * Member roles with explicit numbers: publisher 0, host 1, cohost 2.
 */
namespace RendaLia.Models
{
    public enum IDTypeEnum
    {
        ROOM_ID_PUBLISHER = 0,
        ROOM_ID_HOST = 1,
        ROOM_ID_COHOST = 2
    };
}
