/*
 * Holds the room id and name, the inviter, and an IsMultiCastAllowed flag.
 */
namespace XmppService.Model
{
    public class SendConfIncomingModel
    {
        public string RoomId { get; set; }
        public string RoomName { get; set; }
        public string Inviter { get; set; }
        public bool IsMultiCastAllowed { get; set; }

    }
}
