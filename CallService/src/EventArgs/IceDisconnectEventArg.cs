/*
 * Event data for an ICE disconnect with a peer, carrying the peer number, the reconnection attempt
 * count and the kind of disconnect.
 */
namespace CallService.EventArgs
{
    public class IceDisconnectEventArg : System.EventArgs
    {
        public string PeerNumber { get; set; } = string.Empty;

        public int ReconnectionAttempts { get; set; }

        /// <summary>
        /// Defaults to ConnectFailed when the code raising the event sets no other kind.
        /// </summary>
        public DisconnectType IceDisconnectType { get; set; } = DisconnectType.ConnectFailed;

        public enum DisconnectType
        {
            ConnectFailed,
            StopReconnect,
            SetRemoteDescriptionFailed,
            XmppFailed,
            ReconnectInternal
        }
    }


}
