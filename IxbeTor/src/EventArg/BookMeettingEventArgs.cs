/*
 * Event payload carrying a room identifier and a boolean outcome.
 */
using System;

namespace IxbeTor.EventArg
{
    public class BookMeettingEventArgs : EventArgs
    {
        public string roomId { get; set; }
        public Boolean Result { get; set; }
    }
}
