/*
 * Mirrors RecvShareResult in PascalCase, with a bool Result in place of return_code.
 */
namespace XmppService.Model
{
    class SendShareResultModel
    {
        public bool Result { get; set; }
        public string Number { get; set; }
        public string Srs_url { get; set; }
        public string Srs_http_api_port { get; set; }
    }
}
