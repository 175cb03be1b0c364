/*
 * Internal result holding a state string, a room ID and a nested Info.
 */
namespace XmppService.Model.WirelsesShareScreen
{
    internal class QueryWirelessShareResult
    {
        public string State { get; set; }

        public string RoomID { get; set; }

        public Info ShareInfo { get; set; }
    }
}
