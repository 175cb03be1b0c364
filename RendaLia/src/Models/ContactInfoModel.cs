/*
 * Holds a versioned contact list. Contacts starts as an empty list, so a new ContactInfoModel can
 * be added to without a null check.
 */
using System.Collections.Generic;

namespace RendaLia.Models
{
    class ContactModel
    {
        public string Name { get; set; }

        public string Number { get; set; }

        public string AutoAnswer { get; set; }

        public string AvatarId { get; set; }
    }

    class ContactInfoModel
    {
        public string Version { get; set; }
        public List<ContactModel> Contacts { get; set; } = new List<ContactModel>();
    }
}
