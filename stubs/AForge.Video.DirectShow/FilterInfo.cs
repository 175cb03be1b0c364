// Stand-in for AForge.Video.DirectShow.dll (not served by any registry here): one device of a
// category, as 007's VideoSettingView lists it.
namespace AForge.Video.DirectShow
{
    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        /// <summary>
        /// Name shown to the user.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Identifies the device to open with VideoCaptureDevice.
        /// </summary>
        public string MonikerString { get; }
    }
}
