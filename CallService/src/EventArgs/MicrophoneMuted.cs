using System;

namespace CallService.EventArgs
{
    /// <summary>
    /// audio recording turned off
    /// </summary>
    public class MicrophoneMuted : System.EventArgs
    {
        /// <summary>
        /// Carries no data; raising the event is itself the notice that recording stopped.
        /// </summary>
        public MicrophoneMuted()
        {

        }
    }
}
