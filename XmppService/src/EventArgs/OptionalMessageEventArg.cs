/*
 * Event data pairing an XmppEnum.OptionalMessageEnum kind with string content. Both are plain
 * auto-properties with no checks.
 */
using System;
using XmppService;

namespace XmppService.EventArgs
{
    public class OptionalMessageEventArg : System.EventArgs
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public XmppEnum.OptionalMessageEnum MessageType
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
