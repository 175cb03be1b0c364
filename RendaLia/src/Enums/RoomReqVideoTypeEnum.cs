/*
 * Camera request kinds, numbered in order: add 0, delete 1, update 2.
 */
namespace RendaLia.Enums
{
    //请求打开摄像头的类型
    public enum RoomReqVideoTypeEnum
    {
        ROOM_REQ_VIDEO_ADD = 0,
        ROOM_REQ_VIDEO_DELETE,
        ROOM_REQ_VIDEO_UPDATE
    };
}
