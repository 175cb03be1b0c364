using System;
using NorriNor.Helpers;

namespace NorriNor.Services
{
    /// <summary>
    /// The high-speed share to a big screen: its state, and the messages of its connection that the
    /// share bar listens to. The connection itself belongs to the host's share service.
    /// </summary>
    public class VShareService : IVShareService
    {
        public static VShareService Instance { get; } = new VShareService();

        private VShareService()
        {
        }

        public SharingState SharingState { get; set; } = SharingState.None;

        public event Action<EventType, object> OnVShareMessage;

        public void Initialize()
        {
            SharingState = SharingState.None;
        }

        /// <summary>
        /// Ends the share; a share still running reports its disconnection.
        /// </summary>
        public void Uninitialize()
        {
            if (SharingState == SharingState.Sharing)
                OnVShareMessage?.Invoke(EventType.Disconnect, null);
            SharingState = SharingState.None;
        }
    }
}
