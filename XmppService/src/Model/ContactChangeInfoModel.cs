/*
 * Holds a contact change outcome: a result flag, a version, and the old and new Number.
 */
using System;

namespace XmppService.Model
{
    public class ContactChangeInfoModel
    {
        public bool Result { get; set; }
        public string Version { get; set; }
        public string Number { get; set; }
        public string NewNumber { get; set; }
    }
}
