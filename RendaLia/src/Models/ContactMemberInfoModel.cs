/*
 * Holds a contact's name, number and auto-accept flag. The two-argument constructor throws
 * ArgumentNullException for a null name or number; the parameterless one leaves both null.
 */
using System;

namespace RendaLia.Models
{
    public class ContactMemberInfoModel
    {
        public ContactMemberInfoModel()
        {
        }

        public ContactMemberInfoModel(string name, string number)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Number = number ?? throw new ArgumentNullException(nameof(number));
        }

        public string Name { get; set; }
        
        public string Number { get; set; }

        public bool AutoAccept { get; set; }

        public override string ToString()
        {
            // Builds two labelled lines, for example "Name: x" and "Number: 1", each ending in
            // Environment.NewLine; AutoAccept is left out.
            string str = "";
            str = str + "Name: " + Name + Environment.NewLine;
            str = str + "Number: " + Number + Environment.NewLine;
            return str;
        }
    }
}
