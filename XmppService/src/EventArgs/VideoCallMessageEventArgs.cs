/*
 * Video call event data: a message kind plus an untyped object payload that handlers must cast
 * themselves.
 */
using System;
using XmppService;

namespace XmppService.EventArgs
{
    public class VideoCallMessageEventArgs : System.EventArgs
    {
        public XmppEnum.VideoCallMessageEnum MessageType
        {
            get;
            set;
        }

        public object Content
        {
            get;
            set;
        }
    }
}
