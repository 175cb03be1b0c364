/*
 * Room details marshalled from native code. Unlike the sibling structs, its strings are COM BSTRs,
 * which are length-prefixed and system-allocated, not plain UTF-16 pointers.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// 得到呼入方的信息
    /// </summary>
    public struct GetRoomInfo
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string roomId;       //房间ID
        [MarshalAs(UnmanagedType.BStr)]
        public string roomName;       
        [MarshalAs(UnmanagedType.BStr)]
        public string creator;     //房间创建者
        [MarshalAs(UnmanagedType.BStr)]
        public string userExist;    //判断当前用户在房间里存在
        public IXVOVO_MEDIA_TYPE type;     //房间类型
    };
}
