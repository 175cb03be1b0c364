/*
 * Parses a batch contact-list message from raw JSON text into the All, ContactVersion and Count
 * strings plus a list of contact entries. It then converts the batch into a
 * Base_ContactListInfoEventArg. The ContactInfo array is cut out from after "ContactInfo":[ up to
 * "]}". That text is split into "{...}" chunks, and each chunk is parsed by
 * OnMessageCB_ContactInfoModel. Count is kept as received and is not checked against the number of
 * entries parsed.
 */
namespace RendaLia.Models.Internal
{
    using System;
    using System.Collections.Generic;
    using global::RendaLia.EventHandlers;
    using global::RendaLia.Services;

    internal class OnMessageCB_ContactBatchModel
    {
        /// <summary>
        /// Starts as an empty list, so the parameterless constructor, ToString and the event
        /// conversion always have a list to walk.
        /// </summary>
        public List<OnMessageCB_ContactInfoModel> ContactInfo { get; set; } = new List<OnMessageCB_ContactInfoModel>();

        public OnMessageCB_ContactBatchModel() { }

        /// <summary>
        /// contactInfo is stored by reference, so later changes to the caller's list show up here.
        /// </summary>
        public OnMessageCB_ContactBatchModel(string all, string contactVersion, string count, List<OnMessageCB_ContactInfoModel> contactInfo)
        {
            this.All = all ?? throw new System.ArgumentNullException(nameof(all));
            this.ContactVersion = contactVersion ?? throw new System.ArgumentNullException(nameof(contactVersion));
            this.Count = count ?? throw new System.ArgumentNullException(nameof(count));
            this.ContactInfo = contactInfo ?? throw new System.ArgumentNullException(nameof(contactInfo));
        }

        public OnMessageCB_ContactBatchModel(string json)
        {
            int endIndex = 0;
            string all = SubStringService.SubString(json, @"""All"":""", @"""", out endIndex);
            string contactVersion = SubStringService.SubString(json, @"""ContactVersion"":""", @"""", out endIndex);
            string count = SubStringService.SubString(json, @"""Count"":""", @"""", out endIndex);

            // The end marker is "]}", so the array is expected to be followed directly by the
            // closing brace of its object.
            string contactInfo = SubStringService.SubString(json, @"""ContactInfo"":[", @"]}", out endIndex);

            this.All = all ?? throw new System.ArgumentNullException(nameof(all));
            this.ContactVersion = contactVersion ?? throw new System.ArgumentNullException(nameof(contactVersion));
            this.Count = count ?? throw new System.ArgumentNullException(nameof(count));
            List<string> contactInfos = new List<string>();
            string sub;
            endIndex = 0;
            // The do-while runs at least once. endIndex from each call is fed into the next so the
            // scan moves along the array, and the first empty chunk ends it. Non-empty chunks are
            // collected in array order.
            do
            {
                sub = SubStringService.SubString(contactInfo, @"{", @"}", out endIndex, endIndex);
                if (sub != "")
                {
                    contactInfos.Add(sub);
                }
            }
            while (sub != "");

            ContactInfo.Clear();

            foreach(string item in contactInfos)
            {
                OnMessageCB_ContactInfoModel contactInfoItem = new OnMessageCB_ContactInfoModel(item);
                ContactInfo.Add(contactInfoItem);
            }
        }


        public string All { get; set; }
        public string ContactVersion { get; set; }
        public string Count { get; set; }

        /// <summary>
        /// Multi-line dump used as TestInfo. Each contact's own multi-line text is followed by one
        /// more newline, leaving a blank line between contacts.
        /// </summary>
        public override string ToString()
        {
            string msg = "";
            msg += "All: " + this.All + Environment.NewLine;
            msg += "ContactVersion: " + this.ContactVersion + Environment.NewLine;
            msg += "Count: " + this.Count + Environment.NewLine;
            msg += "ContactInfo: " + Environment.NewLine;
            foreach (OnMessageCB_ContactInfoModel item in this.ContactInfo)
            {
                msg += item.ToString() + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Copies only Name and MzNumber of each contact into the event list, in the same order;
        /// AutoAccept is not carried over.
        /// </summary>
        public Base_ContactListInfoEventArg CreateContactListInfoEventArg()
        {
            Base_ContactListInfoEventArg e = new Base_ContactListInfoEventArg();
            e.TestInfo = this.ToString();

            e.ContactList.Clear();
            foreach(OnMessageCB_ContactInfoModel item in this.ContactInfo)
            {
                e.ContactList.Add(new Models.ContactMemberInfoModel(item.Name, item.MzNumber));
            }

            return e;
        }
    }
}
