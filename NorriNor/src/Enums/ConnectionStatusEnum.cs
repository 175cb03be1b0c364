namespace NorriNor.Enums
{
    /// <summary>
    /// Connection state of a media stream, shown by ConnectionStatusConvert.
    /// </summary>
    public enum ConnectionStatusEnum
    {
        IceConnectionNew,
        IceConnectionChecking,
        IceConnectionConnected,
        IceConnectionCompleted,
        IceConnectionFailed,
        IceConnectionDisconnected,
        IceConnectionClosed,
        IceConnectionMax,
        HttpPublishStreaming,
        HttpPublishStreamFailed,
        HttpPlayStream,
        HttpPlayStreamIpOrPortIsNull,
        HttpPlayStreamFailed,
        Reconnecting,
        StopReconnect,
    }
}
