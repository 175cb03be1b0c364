/*
 * Empty event data, so handlers learn only that the event was raised.
 */
using System;

namespace XmppService.EventArgs
{
    public class RoomBookChangedEventArgs : System.EventArgs
    {
    }
}
