/*
 * Event data holding a single lowercase content string and no other fields.
 */
using System;
using XmppService;

namespace XmppService.EventArgs
{
    public class WirelessShareMessageEventArg : System.EventArgs
    {
        public string content
        {
            get;
            set;
        }
    }
}
