/*
 * Reply envelope whose data holds the enterprise contact payload and whose status is a bool.
 */
using Newtonsoft.Json;

namespace NorriNor.Models
{
    public class EnterpriseContactRepModel
    {
        public bool status { get; set; }

        public string msg { get; set; }

        public EnterpriseContactModel data { get; set; }
    }
}
