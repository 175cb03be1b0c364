/*
 * Incoming room invitation from native code: room id and name, the inviter and a userExist string
 * cross as UTF-16 pointers, then the media type as a 32-bit int.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// 房间呼入方的授权信息
    /// </summary>
    public struct RoomIncoming
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string roomId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string roomName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string inviter;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string userExist;//用于判断自己存储在呼入方的信息里面是否存在
        public IXVOVO_MEDIA_TYPE type;
    }
}
