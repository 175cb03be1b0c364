/*
 * Reply to updating a contact: return flag, version, old number and new number.
 */
namespace RendaLia.Models.Json.Generalbusiness
{
    internal class RecvContactUpdate
    {
        public bool return_code { get; set; }
        public string ver { get; set; }
        public string num { get; set; }
        public string new_num { get; set; }
    }
}
