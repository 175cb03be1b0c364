/*
 * Outgoing chat message shaped for Json.NET: the attributes write Say, Type and ToNumber under the
 * keys say, type and toNumber. With default settings, a null ToNumber is still written out as
 * null.
 */
using Newtonsoft.Json;

namespace XmppService.Model.Conference
{
    public class SendChatMsgModel
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        [JsonProperty("say")]
        public string Say
        {
            get;
            set;
        }

        /// <summary>
        /// 消息类型 
        /// </summary>
        [JsonProperty("type")]
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// 接收者标识(如果"type"字段的值为"user"时,该字段必须存在，表示私聊消息)
        /// </summary>
        [JsonProperty("toNumber")]
        public string ToNumber
        {
            get;
            set;
        }
    }
}
