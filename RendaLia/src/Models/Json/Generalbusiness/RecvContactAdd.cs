/*
 * Reply to adding a contact: return flag, version and number.
 */
namespace RendaLia.Models.Json.Generalbusiness
{
    internal class RecvContactAdd
    {
        public bool return_code { get; set; }
        public string ver { get; set; }
        public string num { get; set; }
    }
}
