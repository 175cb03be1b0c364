using Microsoft.Win32.SafeHandles;

namespace FlutterSharp.Framework.Integrations
{
    /// <summary>
    /// Base of the handles that flutter_windows.dll hands out. The engine, view and messenger
    /// belong to the view controller, which FlutterSharp destroys itself; closing a wrapper only
    /// marks it closed (IsClosed).
    /// </summary>
    public abstract class FlutterSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        protected FlutterSafeHandle(bool ownsHandle)
            : base(ownsHandle)
        {
        }

        protected override bool ReleaseHandle()
        {
            return true;
        }
    }
}
