/*
 * Internal model holding a single nickName string, with no logic.
 */
namespace XmppService.Model.Conference
{
    internal class ChangeDisplayNameModel
    {
        public string nickName { get; set; }
    }
}
