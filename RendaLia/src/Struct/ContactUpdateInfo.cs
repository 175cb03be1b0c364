/*
 * One contact change for native code, holding the old number, the new number and the operation
 * kind. The layout is sequential, so field order must match the native struct exactly.
 */
using System.Runtime.InteropServices;
using RendaLia.Enums;

namespace RendaLia.Struct
{
    /// <summary>
    /// 联系人更新信息
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ContactUpdateInfo
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string mzNumber;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string newMzNumber;
        [MarshalAs(UnmanagedType.Bool)]
        public bool autoAccept;
        public IXVOVO_CONTACT_TYPE type; //操作类型
    };
}
