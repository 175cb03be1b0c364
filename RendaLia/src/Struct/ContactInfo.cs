/*
 * Contact record exchanged with native code: both strings cross as UTF-16 pointers and autoAccept
 * crosses as a four-byte BOOL.
 */
using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    /// <summary>
    /// 联系人
    /// </summary>
    public struct ContactInfo
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string mzNumber;
        [MarshalAs(UnmanagedType.Bool)]
        public bool autoAccept;
    };
}
