/*
 * Models the reply to a QR-code login check: a code, a boolean status, a message and, under data,
 * a LoginData holding a number and a token. Attributes bind each lowercase JSON key to its
 * capitalised property.
 */
using Newtonsoft.Json;

namespace IxbeTor.Models
{
    public class GetScanQRLoginPCResult
    {
        public class LoginData
        {
            [Newtonsoft.Json.JsonProperty("number")]
            public string Number { get; set; }
            [Newtonsoft.Json.JsonProperty("token")]
            public string Token { get; set; }
        }

        [Newtonsoft.Json.JsonProperty("code")]
        public string Code { get; set; }

        [Newtonsoft.Json.JsonProperty("status")]
        public bool Status { get; set; }

        [Newtonsoft.Json.JsonProperty("data")]
        public LoginData Data { get; set; }

        [Newtonsoft.Json.JsonProperty("msg")]
        public string Msg { get; set; }
    }
}
