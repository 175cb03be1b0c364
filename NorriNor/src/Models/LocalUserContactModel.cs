/*
 * Local store of personal contacts with a version; Contacts starts as an empty list, not null.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;

namespace NorriNor.Models
{
    public class LocalUserContactModel
    {
        public string Version { get; set; }

        public List<ContactItemModel> Contacts { get; set; } = new List<ContactItemModel>();
    }
}
