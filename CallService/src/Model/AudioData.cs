namespace CallService.Model
{
    /// <summary>
    /// One audio level reading of a peer, queued by AudioProcessor.
    /// </summary>
    public class AudioData
    {
        public AudioData(int peerConnectionId, int audioLevel, string peerNumber)
        {
            PeerConnectionId = peerConnectionId;
            AudioLevel = audioLevel;
            PeerNumber = peerNumber;
        }

        public int PeerConnectionId { get; }

        public int AudioLevel { get; }

        public string PeerNumber { get; }
    }
}
