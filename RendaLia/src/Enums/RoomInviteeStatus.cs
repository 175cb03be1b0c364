/*
 * Translates an INVITE_ERROR code into an invitee status, with one status for each specific error.
 */
namespace RendaLia.Enums
{
    /// <summary>
    /// 普通房间受邀者状态
    /// </summary>
    public class RoomInviteeStatus
    {
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static RoomInviteeStatusEnum StringToRoomInviteResultMemberStatusEnum(INVITE_ERROR content)
        {
            // free is returned for any code not listed, so INVITE_ERROR_NONE and unlisted codes
            // both give free.
            RoomInviteeStatusEnum status = RoomInviteeStatusEnum.free;
            switch (content)
            {
                case INVITE_ERROR.INVITE_ERROR_NOTEXIST:
                    status = RoomInviteeStatusEnum.notExists;
                    break;
                // This code becomes roomfull here, while RoomInviteResult turns the same code into
                // ROOM_USER_FULL.
                case INVITE_ERROR.INVITE_ERROR_ROOMFULL:
                    status = RoomInviteeStatusEnum.roomfull;
                    break;
                case INVITE_ERROR.INVITE_ERROR_UPGRADE:
                    status = RoomInviteeStatusEnum.upgrade;
                    break;
                case INVITE_ERROR.INVITE_ERROR_CALLING:
                    status = RoomInviteeStatusEnum.call;
                    break;
                case INVITE_ERROR.INVITE_ERROR_OFFLINE:
                    status = RoomInviteeStatusEnum.offline;
                    break;
            }

            return status;
        }
    }
}
