/*
 * Has the same fields as RecvContactAdd, with an added new_num string.
 */
namespace XmppService.Model
{
    class RecvContactUpdate
    {
        public bool return_code { get; set; }
        public string ver { get; set; }
        public string num { get; set; }
        public string new_num { get; set; }
    }
}
