/*
 * JSON body of a user query. It carries the number under mzNumber and a flag under reqTurn;
 * ReqTurn is a string, so the flag goes out as text.
 */
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    class QueryUserModel
    {
        [JsonProperty(PropertyName = "mzNumber")]
        public string Number { get; set; }

        /// <summary>
        /// 是否重新获取Turn账户信息 0 不获取  1获取
        /// </summary>
        [JsonProperty(PropertyName = "reqTurn")]
        public string ReqTurn { get; set; }
    }
}
