/*
 * An empty EventArgs that signals a USB device change without details.
 */
using System;

namespace RendaLia.EventHandlers
{
    public class Dev_USBDeviceChangedEventArg :EventArgs
    {
        
    }
}
