/*
 * Maps a Newtonsoft JSON message about a change to enterprise contact data, carrying a group part
 * and a book entry part, either of which stays null if its key is absent.
 */
using Newtonsoft.Json;

namespace NorriNor.Models
{
    public class EnterpriseContactChangedModel
    {
        [JsonProperty("group")]
        public Group EnterGroup { get; set; }
        [JsonProperty("book")]
        public Book EnterBook { get; set; }
    }

    public class Group
    {
        [JsonProperty("groupName")]
        public string GroupName { get; set; }
        /// <summary>
        /// Act is kept as a raw string, and this code attaches no fixed set of values to it.
        /// </summary>
        [JsonProperty("act")]
        public string Act { get; set; }
        [JsonProperty("groupId")]
        public string GroupId { get; set; }
        [JsonProperty("parentId")]
        public string ParentId { get; set; }
    }

    public class Book
    {
        [JsonProperty("bookId")]
        public string BookId { get; set; }
        [JsonProperty("groupId")]
        public string GroupId { get; set; }
        [JsonProperty("mzNumber")]
        public string MzNumber { get; set; }
        [JsonProperty("nickName")]
        public string NickName { get; set; }
        [JsonProperty("avatarId")]
        public string AvatarId { get; set; }
        /// <summary>
        /// Book carries its own act string and a GroupId that links the entry to a group by id.
        /// </summary>
        [JsonProperty("act")]
        public string Act { get; set; }
    }
}
