/*
 * Holds a version string and a list of ContactModel entries with name, number, avatar and
 * AutoAnswer strings. Contacts starts as an empty list rather than null.
 */
using System.Collections.Generic;

namespace NorriNor.Models.JsonModel.BasicMessage
{
    public class RecvContactsModel
    {
        public string Version { get; set; }
        public List<ContactModel> Contacts { get; set; } = new List<ContactModel>();
    }

    public class ContactModel
    {
        public string Name { get; set; }
        public string Number { get; set; }
        public string AutoAnswer { get; set; }
        public string AvatarId { get; set; }
    }
}
