/*
 * Queries one user by Number, written as mzNumber, with reqTurn and shareScreen also sent as
 * strings.
 */
namespace XmppService.Model
{
    using Newtonsoft.Json;

    internal class QueryUserModel
    {
        [JsonProperty("mzNumber")]
        public string Number { get; set; }

        [JsonProperty("reqTurn")]
        public string ReqTurn { get; set; }

        [JsonProperty("shareScreen")]
        public string ShareScreen { get; set; }
    }
}
