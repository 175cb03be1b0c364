/*
 * Reduces an INVITE_ERROR code to a room invite result: no error gives SUCCESS and a full room
 * gives ROOM_USER_FULL.
 */
namespace RendaLia.Enums
{
    /// <summary>
    /// 普通房间邀请结果
    /// </summary>
    public class RoomInviteResult
    {
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static RoomInviteResultEnum StringToRoomInviteResultEnum(INVITE_ERROR content)
        {
            RoomInviteResultEnum res = RoomInviteResultEnum.SUCCESS;
            switch (content)
            {
                case INVITE_ERROR.INVITE_ERROR_NONE:
                    res = RoomInviteResultEnum.SUCCESS;
                    break;
                case INVITE_ERROR.INVITE_ERROR_ROOMFULL:
                    res = RoomInviteResultEnum.ROOM_USER_FULL;
                    break;
                // Every other code, for example INVITE_ERROR_OFFLINE, becomes UNKNOW_ERROR, so the
                // SUCCESS start value is always overwritten.
                default:
                    res = RoomInviteResultEnum.UNKNOW_ERROR;
                    break;
            }
            return res;
        }
    }
}
