/*
 * Holds an incoming conference request: room id, room name and inviter, all strings.
 */
namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// 入会请求模型参数
    /// </summary>
    internal class SendConfIncomingModel
    {
        public string RoomId { get; set; }

        public string RoomName { get; set; }

        public string Inviter { get; set; }
    }
}
