using System;

namespace NorriNor.Models
{
    /// <summary>
    /// A window that can be shared: its handle (IntPtr.Zero for the whole desktop) and title.
    /// </summary>
    public class WindowModel
    {
        public IntPtr Handle { get; set; }

        public string TitleText { get; set; }
    }
}
