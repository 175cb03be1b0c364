using System;

namespace XmppService.Model.Conference
{
    /// <summary>
    /// 收到聊天消息
    /// </summary>
    public class RecvChatMsgModel
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Say
        {
            get;
            set;
        }

        /// <summary>
        /// 消息类型 
        /// </summary>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是私聊消息
        /// </summary>
        public bool IsPrivateChat
        {
            get;
            set;
        }

        /// <summary>
        /// 消息发送者名称,如果消息是私聊消息,该值为私聊名称
        /// </summary>
        public string NickName
        {
            get;
            set;
        }
    }
}
