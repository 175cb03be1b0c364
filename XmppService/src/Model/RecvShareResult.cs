/*
 * Holds a return_code flag, a number, and srs_url and srs_http_api_port strings.
 */
namespace XmppService.Model
{
    class RecvShareResult
    {
        public bool return_code { get; set; }
        public string number { get; set; }
        public string srs_url { get; set; }
        public string srs_http_api_port { get; set; }
    }
}
