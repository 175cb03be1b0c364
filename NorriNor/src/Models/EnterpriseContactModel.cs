/*
 * Payload of the enterprise contact reply: company details, a version string and separate group
 * trees for devices and users.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NorriNor.Models
{
    public class EnterpriseContactModel
    {
        [JsonProperty("company")]
        public string CompanyName { get; set; }

        /// <summary>
        /// These two have no JsonProperty, so they match JSON keys by property name.
        /// </summary>
        public string companyCode { get; set; }

        public string nickName { get; set; }

        [JsonProperty("deviceTree")]
        public List<EnterpriseContactGroupModel> DeviceList { get; set; }

        [JsonProperty("userTree")]
        public List<EnterpriseContactGroupModel> UserList  { get; set; }

        [JsonProperty("ver")]
        public string Version { get; set; }
    }
}
