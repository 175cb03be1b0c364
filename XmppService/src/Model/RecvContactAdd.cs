/*
 * Holds a boolean return_code plus ver and num strings.
 */
namespace XmppService.Model
{
    class RecvContactAdd
    {
        public bool return_code { get; set; }
        public string ver { get; set; }
        public string num { get; set; }
    }
}
