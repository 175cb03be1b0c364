/*
 * Holds a ver string and an array of nested Contact entries.
 */
namespace XmppService.Model
{
    class RecvContactsModle
    {
        public string ver { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until something sets it.
        /// </summary>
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
