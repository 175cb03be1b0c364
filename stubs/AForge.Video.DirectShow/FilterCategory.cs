// Stand-in for AForge.Video.DirectShow.dll (not served by any registry here): camera enumeration
// for 007's VideoSettingView. A device stand-in: it finds no camera.
using System;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        /// <summary>
        /// DirectShow's category of video input devices (CLSID_VideoInputDeviceCategory).
        /// </summary>
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }
}
