/*
 * Holds a vwt string with a boolean return_code.
 */
namespace XmppService.Model
{
    class RecvWebToken
    {
        public string vwt { get; set; }
        public bool return_code { get; set; }
    }
}
