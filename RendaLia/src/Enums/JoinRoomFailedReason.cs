/*
 * Converts a join-room failure reason string into JoinRoomFailedReasonEnum, where each known key
 * maps to the enum member with the same spelling.
 */
namespace RendaLia.Enums
{
    /// <summary>
    /// 加入会议失败类型
    /// </summary>
    public class JoinRoomFailedReason
    {
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static JoinRoomFailedReasonEnum String2ReasonEnum(string content)
        {
            // unknown_error is both the start value and the result for null or any unlisted
            // string; for example "RoomNotExists" with a capital R falls through to it.
            JoinRoomFailedReasonEnum result = JoinRoomFailedReasonEnum.unknown_error;
            switch (content)
            {
                // This case sets the value already held, so the result would be the same without
                // it.
                case "unknown_error":
                    result = JoinRoomFailedReasonEnum.unknown_error;
                    break;
                case "kms_busy":
                    result = JoinRoomFailedReasonEnum.kms_busy;
                    break;
                case "kms_connerror":
                    result = JoinRoomFailedReasonEnum.kms_connerror;
                    break;
                case "password_error":
                    result = JoinRoomFailedReasonEnum.password_error;
                    break;
                // Keys like roomUserFull and doubleConfere must match exactly, including their
                // case.
                case "roomUserFull":
                    result = JoinRoomFailedReasonEnum.roomUserFull;
                    break;
                case "roomNotExists":
                    result = JoinRoomFailedReasonEnum.roomNotExists;
                    break;
                case "doubleConfere":
                    result = JoinRoomFailedReasonEnum.doubleConfere;
                    break;
                case "acceptByOther":
                    result = JoinRoomFailedReasonEnum.acceptByOther;
                    break;
                case "joinLock":
                    result = JoinRoomFailedReasonEnum.joinLock;
                    break;
            }

            return result;
        }
    }
}
