using System;
using CallService.Model;

namespace CallService.DAL
{
    /// <summary>
    /// State of the current screen share (wireless, speed or in a P2P call), one instance for the
    /// whole service.
    /// </summary>
    internal class ShareData
    {
        public static readonly ShareData Instance = new Lazy<ShareData>(() => new ShareData()).Value;

        private ShareData() { }

        /// <summary>
        /// A wireless share is in progress: user-info replies answer the share search.
        /// </summary>
        public bool IsWirelessShare { get; set; }

        /// <summary>
        /// The share goes straight to the device through v_screen_share.
        /// </summary>
        public bool IsSpeedShare { get; set; }

        /// <summary>
        /// The share runs as a P2P video call that carries the screen.
        /// </summary>
        public bool IsVideoCallShare { get; set; }

        /// <summary>
        /// Only look the target up and let the user pick what to share.
        /// </summary>
        public bool OnlySearchInfo { get; set; }

        public bool IsCollectPCSound { get; set; }

        public string ShareNumber { get; set; }

        public string ShareNickName { get; set; }

        public string ScreenName { get; set; }

        public IntPtr ShareHwnd { get; set; } = IntPtr.Zero;

        public string SpeedSink { get; set; }

        /// <summary>
        /// The share target as the user lookup returned it.
        /// </summary>
        public UserinfoModel ShareInfoModel { get; set; }

        public void ClearShareData()
        {
            IsWirelessShare = false;
            IsSpeedShare = false;
            IsVideoCallShare = false;
            OnlySearchInfo = false;
            IsCollectPCSound = false;
            ShareNumber = null;
            ShareNickName = null;
            ScreenName = null;
            ShareHwnd = IntPtr.Zero;
            SpeedSink = null;
            ShareInfoModel = null;
        }
    }
}
