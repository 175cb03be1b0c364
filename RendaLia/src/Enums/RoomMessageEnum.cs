/*
 * Room notices 0–7: presenter and cohost changes at 0–3, then mic and camera closures, then
 * sharing refusals.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum RoomMessageEnum
    {
        BE_CANCEL_PERSENTER = 1,
        BE_CANCLE_COHOST = 3,
        BE_CLOSE_CAM = 5,
        BE_CLOSE_MIC = 4,
        BE_SET_COHOST = 2,
        BE_SET_PRESENTER = 0,
        CANNOT_SHARE = 6,
        CANNOT_SHARE_WAIT = 7
    }
}
