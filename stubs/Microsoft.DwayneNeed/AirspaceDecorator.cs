// Stand-in for Microsoft.DwayneNeed.Interop.AirspaceDecorator (Microsoft.DwayneNeed.dll, not served
// by any registry here). The real one lets WPF content overlap a hosted native window; this one is a
// plain Decorator that shows its Child, which is what 007's AddChildBehavior and VideoViewModel
// need of it (a decorator whose first visual child may be a RedirectedHwndHost, and whose Width and
// Height can be cleared).
using System.Windows.Controls;

namespace Microsoft.DwayneNeed.Interop
{
    public class AirspaceDecorator : Decorator
    {
    }
}
