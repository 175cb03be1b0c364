/*
 * One node of the enterprise contact tree: a group with its subgroups in Children and its contact
 * entries in Books, read recursively from JSON; GroupName comes from the key groupNme.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NorriNor.Models
{
    public class EnterpriseContactGroupModel
    {
        [JsonProperty("groupId")]
        public string GroupId { get; set; }

        [JsonProperty("groupNme")]
        public string GroupName { get; set; }

        [JsonProperty("children")]
        public List<EnterpriseContactGroupModel> Children { get; set; }

        [JsonProperty("books")]
        public List<EnterpriseContactItemModel> Books { get; set; }
        
    }
}
