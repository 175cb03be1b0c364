/*
 * Internal model whose isCloseMic is a string, not a bool.
 */
namespace XmppService.Model.Conference
{
    internal class RequestShareContentModel
    {
        public string stType { get; set; }
        public string isCloseMic { get; set; }
    }
}
