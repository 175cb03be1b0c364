/*
 * Contact list reply: a version string and an array of contacts, each with a name, number, aat
 * value and avatar ID, all strings.
 */
namespace RendaLia.Models.Json.Generalbusiness
{
    internal class RecvContactsModle
    {
        public string ver { get; set; }
        public Contact[] contact { get; set; }

        public class Contact
        {
            public string name { get; set; }
            public string num { get; set; }
            public string aat { get; set; }
            public string avatarID { get; set; }
        }
    }
}
