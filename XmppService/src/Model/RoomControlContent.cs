/*
 * Holds two strings, host and obj, for room control content.
 */
namespace XmppService.Model
{
    class RoomControlContent
    {
        public string host { get; set; }
        public string obj { get; set; }
    }
}
