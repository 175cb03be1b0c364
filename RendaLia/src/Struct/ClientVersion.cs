using System.Runtime.InteropServices;

namespace RendaLia.Struct
{
    /// <summary>
    /// 客户端版本 (Login), read from version.ini as major.minor.reversion.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ClientVersion
    {
        public short major;
        public short minor;
        public short reversion;
    };
}
