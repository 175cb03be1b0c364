/*
 * Maps the JSON keys userinfo and return_code through Newtonsoft attributes, and the return_code
 * value lands in Action as a string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RendaLia.Models.Json
{
    internal class UserinfoCallBackModel
    {
        [JsonProperty(PropertyName = "userinfo")]
        public List<UserinfoModel> userinfo { get; set; }

        [JsonProperty(PropertyName = "return_code")]
        public string Action { get; set; }
    }
}
