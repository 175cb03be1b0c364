/*
 * Entitlement record from native code: an access flag, a 32-bit minute count, day and minute
 * certificate states, then the number and two validity strings.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// 成员信息
    /// </summary>
    public struct MemberInfo
    {
        [MarshalAs(UnmanagedType.Bool)]
        public bool access;
        [MarshalAs(UnmanagedType.I4)]
        public int min;
        /// <summary>
        /// Both enum fields cross as 32-bit ints, so their numbering must match the native side.
        /// </summary>
        public IXVOVO_DAY_TYPE dayType;
        public IXVOVO_MIN_TYPE minType;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string number;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string dayValidity;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string minValidity;
    };
}
