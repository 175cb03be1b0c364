/*
 * Holds a reqType string and an array of remoteVideo strings.
 */
namespace XmppService.Model
{
    class RequestStreamModel
    {
        public string reqType { get; set; }
        public string[] remoteVideo { get; set; }
    }
}
