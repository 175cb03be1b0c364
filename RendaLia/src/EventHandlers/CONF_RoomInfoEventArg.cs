/*
 * An EventArgs with no data; handlers learn only that it fired.
 */
using System;

namespace RendaLia.EventHandlers
{
    public class CONF_RoomInfoEventArg : EventArgs
    {
        
    }
}
