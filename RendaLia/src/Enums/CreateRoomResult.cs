/*
 * Maps a create-room result string from the server to CreateRoomResultEnum, matching each known
 * key exactly and case-sensitively.
 */
namespace RendaLia.Enums
{
    /// <summary>
    /// 创建房间结果
    /// </summary>
    public class CreateRoomResult
    {
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static CreateRoomResultEnum String2ReasonEnum(string content)
        {
            // UNKNOW is the default, so null, an empty string or any unlisted value, such as
            // "Success" with a capital S, returns UNKNOW.
            CreateRoomResultEnum result = CreateRoomResultEnum.UNKNOW;
            switch (content)
            {
                case "success":
                    result = CreateRoomResultEnum.SUCCESS;
                    break;
                case "req_isnull":
                    result = CreateRoomResultEnum.REQ_ISNULL;
                    break;
                case "req_invalid_format":
                    result = CreateRoomResultEnum.REQ_INVALID_FORMAT;
                    break;
                // unknown_error maps to the same value as the default, so it cannot be told apart
                // from an unrecognized string.
                case "unknown_error":
                    result = CreateRoomResultEnum.UNKNOW;
                    break;
                case "kms_busy":
                    result = CreateRoomResultEnum.KMS_BUSY;
                    break;
                case "noaccess":
                    result = CreateRoomResultEnum.NO_ACCESS;
                    break;
                case "nodefineAction":
                    result = CreateRoomResultEnum.NO_DEFINE_ACTION;
                    break;
            }

            return result;
        }
    }
}
