/*
 * One enterprise contact entry from JSON; Id is filled from the bookId key and AvatarId from
 * avatarID.
 */
using Newtonsoft.Json;

namespace NorriNor.Models
{
    public class EnterpriseContactItemModel
    {
        [JsonProperty("bookId")]
        public string Id { get; set; }
        
        [JsonProperty("mzNumber")]
        public string MzNumber { get; set; }

        [JsonProperty("avatarID")]
        public string AvatarId { get; set; }

        [JsonProperty("nickName")]
        public string NickName { get; set; }
    }
}
