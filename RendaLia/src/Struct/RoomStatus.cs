/*
 * Full room state marshalled from native memory: ten UTF-16 strings, three 32-bit counts, two
 * enums and six four-byte BOOL flags. The layout is sequential, so adding, removing or reordering
 * a field shifts the offset of every later field and misreads native memory.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct RoomStatus
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string roomId;   //房间ID
        [MarshalAs(UnmanagedType.LPWStr)]
        public string roomName;    //房间名
        [MarshalAs(UnmanagedType.LPWStr)]
        public string roomPwd;    //房间密码
        /// <summary>
        /// Kept as the string native code supplies; no date parsing happens here.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string createTime;    //房间创建时间
        [MarshalAs(UnmanagedType.LPWStr)]
        public string creator;  //房间创建者
        [MarshalAs(UnmanagedType.LPWStr)]
        public string host;    //房间主持人
        /// <summary>
        /// Held as a string, not an int, so it must be parsed before it can be used as a number.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string maxWin;      //房间当前最大的混屏数
        [MarshalAs(UnmanagedType.LPWStr)]
        public string presenter;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string cohost;           //联席主持人
        [MarshalAs(UnmanagedType.LPWStr)]
        public string roomSubject;
        [MarshalAs(UnmanagedType.I4)]
        public int roomMaxCount;     //发布者的混屏数
        [MarshalAs(UnmanagedType.I4)]
        public int roomPublisherMaxCount;  //房间人上限
        [MarshalAs(UnmanagedType.I4)]
        public int pageAbility;     //每个子房间的混屏上限
        /// <summary>
        /// Enums cross as 32-bit ints and must keep the native numbering.
        /// </summary>
        public ROOM_WIN_MODE roomMode;//房间模式
        public IXVOVO_MEDIA_TYPE type; //房间类型
        [MarshalAs(UnmanagedType.Bool)]
        public bool isCloseMic;   //房间是否关闭音频
        [MarshalAs(UnmanagedType.Bool)]
        public bool isCloseInOutSound;  //房间内外声
        [MarshalAs(UnmanagedType.Bool)]
        public bool hostAccessLock;   //主持人权限锁
        [MarshalAs(UnmanagedType.Bool)]
        public bool joinLock;//房间是否上锁，上锁后非本房间的成员，不能加入
        [MarshalAs(UnmanagedType.Bool)]
        public bool psLock;//主窗口加密房间
        [MarshalAs(UnmanagedType.Bool)]
        public bool isScreening;//第3方画面上视频
    };
}
