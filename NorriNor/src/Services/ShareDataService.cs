using NorriNor.EventHandlers;

namespace NorriNor.Services
{
    /// <summary>
    /// The screen share under way: the number it goes to, whether it started from the main window,
    /// whether it is a high-speed share, and how the call is shown (one to one, or many to one).
    /// </summary>
    public class ShareDataService
    {
        public static ShareDataService Instance { get; } = new ShareDataService();

        private ShareDataService()
        {
        }

        public string ShareNumber { get; set; } = "";

        /// <summary>
        /// Started from the main window's share screen, not from a call.
        /// </summary>
        public bool IsMainShare { get; set; }

        public bool IsSpeedShare { get; set; }

        public DisplayMode CurrentDisplayMode { get; set; } = DisplayMode.SingleToSingle;

        /// <summary>
        /// Forgets the last share (before a room is joined).
        /// </summary>
        public void ClearShareData()
        {
            ShareNumber = "";
            IsMainShare = false;
            IsSpeedShare = false;
            CurrentDisplayMode = DisplayMode.SingleToSingle;
        }
    }
}
