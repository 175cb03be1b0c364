using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    /// <summary>
    /// 会议控制项 (RoomControl): type is a ROOM_CONTROL_TYPE, numbers the members it concerns.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct RoomControlInfo
    {
        public int type;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string numbers;
    };
}
