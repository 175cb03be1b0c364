/*
 * Settings passed to native code when joining a room. Ids, passwords, nickname and image come
 * first as UTF-16 strings, and a null string crosses as a null pointer; the two four-byte BOOL
 * flags follow.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct JoinRoomSetting
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string roomId; 
        [MarshalAs(UnmanagedType.LPWStr)]
        public string roomPwd;
        /// <summary>
        /// Kept separate from roomPwd, so the join and host credentials are sent apart.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string hostPwd;       
        [MarshalAs(UnmanagedType.LPWStr)]
        public string nickName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string imageUrl;
        [MarshalAs(UnmanagedType.Bool)]
        public bool isCloseVideo;//如果是true默认的不开启视频
        [MarshalAs(UnmanagedType.Bool)]
        public bool isCloseMic;//如果是true默认的不开启麦克风
    };
}
