/*
 * Room creation results numbered 0–6. SUCCESS is 0, so an unset value of this type reads as
 * success.
 */
namespace RendaLia.Enums
{
    using System.Runtime.CompilerServices;

    public enum CreateRoomResultEnum
    {
        KMS_BUSY = 4,
        NO_ACCESS = 5,
        NO_DEFINE_ACTION = 6,
        REQ_INVALID_FORMAT = 2,
        REQ_ISNULL = 1,
        SUCCESS = 0,
        UNKNOW = 3
    }
}
