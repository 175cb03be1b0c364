/*
 * Pairs a contact list Version with its ContactModel entries, each a name, number, auto answer and
 * avatar string.
 */
using System;
using System.Collections.Generic;

namespace XmppService.Model
{
    class ContactInfoModel
    {
        public string Version { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add entries without a null check.
        /// </summary>
        public List<ContactModel> Contacts { get; set; } = new List<ContactModel>();
    }

    class ContactModel
    {
        public String Name { get; set; }
        public String Number { get; set; }
        public String AutoAnswer { get; set; }
        public String AvatarId { get; set; }
    }
}
