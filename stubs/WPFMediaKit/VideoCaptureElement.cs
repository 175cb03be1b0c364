// Stand-in for WPFMediaKit's VideoCaptureElement (WPFMediaKit.dll, not served by any registry
// here): the camera preview element that 007's VideoSettingViewModelService stops. A device
// stand-in: it has no camera behind it, shows nothing, and Stop has nothing to stop.
using System.Windows;

namespace WPFMediaKit.DirectShow.Controls
{
    public class VideoCaptureElement : FrameworkElement
    {
        public void Stop()
        {
        }
    }
}
