/*
 * Wraps a userinfo list of UserinfoModel entries; Action is bound to the return_code key and held
 * as a string.
 */
using System;
using System.Collections.Generic;

namespace XmppService.Model
{
    using System;
    using System.Collections.Generic;

    using Newtonsoft.Json;

    internal class UserinfoCallBackModel
    {
        [JsonProperty("userinfo")]
        public List<UserinfoModel> userinfo { get; set; }

        [JsonProperty("return_code")]
        public string Action { get; set; }
    }
}
