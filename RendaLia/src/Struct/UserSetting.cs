/*
 * User profile exchanged with native code as seven UTF-16 string pointers in sequential order.
 * OnExpiration receives one by value, so the native strings are copied into managed strings during
 * that call, and a null field crosses as a null pointer.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]    
    public struct UserSetting
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;             //用户昵称
        [MarshalAs(UnmanagedType.LPWStr)]
        public string mzNumber;         //用户号
        [MarshalAs(UnmanagedType.LPWStr)]
        public string picUrl;           //用户头像
        [MarshalAs(UnmanagedType.LPWStr)]
        public string psw;              //用户密码
        [MarshalAs(UnmanagedType.LPWStr)]
        public string mobile;           //手机号码
        [MarshalAs(UnmanagedType.LPWStr)]
        public string email;            //email信息
        [MarshalAs(UnmanagedType.LPWStr)]
        public string jid;              //jid
    };
}
