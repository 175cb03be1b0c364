/*
 * Local copy of enterprise contacts with its version and company details, holding the contacts as
 * display models rather than the raw JSON tree.
 */
using System;
using System.Collections.Generic;

namespace NorriNor.Models
{
    public class LocalEnterpriseContactModel
    {
        public string Version { get; set; }
        public string CompanyName { get; set; }

        public string CompanyCode { get; set; }

        public string NickName { get; set; }

        public List<EnterpriseShowModel> LocalContacts { get; set; }
    }
}
