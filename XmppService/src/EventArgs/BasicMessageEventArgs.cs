/*
 * Event data pairing an XmppEnum.BasicMessageEnum kind with its string content. Both are plain
 * auto-properties, so an unset Content is null.
 */
using System;
using XmppService;

namespace XmppService.EventArgs
{
    public class BasicMessageEventArgs : System.EventArgs
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public XmppEnum.BasicMessageEnum MessageType
        {
            get;
            set;
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content
        {
            get;
            set;
        }
    }
}
