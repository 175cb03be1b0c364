/*
 * One room participant from native code: identity strings, a role enum and four four-byte BOOL
 * flags. They are laid out sequentially, so the order must match the native struct.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// 房间用户
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct RoomUser
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string number;        //房间号
        [MarshalAs(UnmanagedType.LPWStr)]
        public string nickName;      //用户名称
        [MarshalAs(UnmanagedType.LPWStr)]
        public string imageId;       //图片ID
        [MarshalAs(UnmanagedType.LPWStr)]
        public string mobile;        //手机号码
        [MarshalAs(UnmanagedType.LPWStr)]
        public string scSourceNumber; //投屏成员动态号
        /// <summary>
        /// Declared as ROOM_ID_TYPE, a different type from IDTypeEnum in Models, so values don't
        /// convert between them without a cast.
        /// </summary>
        public ROOM_ID_TYPE idType;             //成员角色（普通、联席主持人、主持人）
        [MarshalAs(UnmanagedType.Bool)]
        public bool isCloseVideo;    //是否关闭视频
        [MarshalAs(UnmanagedType.Bool)]
        public bool isCloseMic;      //是否关闭麦克风
        [MarshalAs(UnmanagedType.Bool)]
        public bool isCloseSpeaker;  //是否关闭扬声器
        [MarshalAs(UnmanagedType.Bool)]
        public bool isScreen;        //是否为投屏成员
    };
}
