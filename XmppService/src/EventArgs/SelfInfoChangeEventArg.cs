/*
 * Event data pairing an XmppEnum.SelfInfoTypeEnum kind with string content. Both are unchecked
 * auto-properties that stay null until set.
 */
using System;
using XmppService;

namespace XmppService.EventArgs
{
    public class SelfInfoChangeEventArg : System.EventArgs
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public XmppEnum.SelfInfoTypeEnum MessageType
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
