namespace CallService.EventArgs
{
    /// <summary>
    /// Result of a wireless share request: published once the target answers or the share fails.
    /// </summary>
    public class WirelessShareEventArg : System.EventArgs
    {
        public bool Result { get; set; }

        /// <summary>
        /// Why the share failed, such as "roomNotExists", "device_busy" or "version_mismatch".
        /// </summary>
        public string Reason { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// "0" for a share carried by a P2P call, "1" for a share into a room.
        /// </summary>
        public string Type { get; set; }

        public bool IsP2P { get; set; }

        /// <summary>
        /// "Up" or "Down" when the two sides run different versions.
        /// </summary>
        public string DiffVersion { get; set; }

        /// <summary>
        /// Session id of the room the screen goes to.
        /// </summary>
        public string SSID { get; set; }
    }
}
