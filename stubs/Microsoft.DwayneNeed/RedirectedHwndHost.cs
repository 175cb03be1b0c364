// Stand-in for Microsoft.DwayneNeed.Interop.RedirectedHwndHost (Microsoft.DwayneNeed.dll, not served
// by any registry here). The real one redirects a native child window into WPF rendering; this one
// is a plain element that can be placed in an AirspaceDecorator and disposed, the only members
// 007's AddChildBehavior uses.
using System;
using System.Windows;

namespace Microsoft.DwayneNeed.Interop
{
    public class RedirectedHwndHost : FrameworkElement, IDisposable
    {
        /// <summary>
        /// Holds no native window, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
