/*
 * Event data reporting a peer connection's state; the nested class holds the connection id, the
 * peer and own numbers, a numeric status, the reconnection attempt count and an active flag.
 */
using System.Collections.Generic;

namespace CallService.EventArgs
{
    public class PeerConnectionInfoArg : System.EventArgs
    {
        public ConnectionInfoClass ConnectionInfo { get; set; }

        /// <summary>
        /// Marked obsolete, so any use draws a compiler warning pointing to ConnectionInfo.
        /// </summary>
        [System.Obsolete("Use ConnectionInfo instead")]
        public List<ConnectionInfoClass> ConnectionList { get; set; }


        public class ConnectionInfoClass
        {
            public int PeerConnectionId { get; set; }

            public string PeerNumber { get; set; }

            public string Number { get; set; }

            public int ConnectionStatus { get; set; }

            public int ReconnectionAttempts { get; set; }

            public bool IsActive { get; set; }

        }

    }
}
