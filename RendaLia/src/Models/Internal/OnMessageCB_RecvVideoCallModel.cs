/*
 * Identifies an incoming video call by the caller's number and JID. The text constructor splits
 * its input with SubStringService.SubStringByComma. It takes the number from the first item and
 * the JID from the second, the reverse of OnMessageCB_UserJIDModel. Fewer than two items throw
 * ArgumentOutOfRangeException from the list indexer.
 */
namespace RendaLia.Models.Internal
{
    using System;
    using global::RendaLia.Services;
    internal class OnMessageCB_RecvVideoCallModel
    {
        public OnMessageCB_RecvVideoCallModel() { }

        public OnMessageCB_RecvVideoCallModel(string number, string jID)
        {
            this.Number = number ?? throw new System.ArgumentNullException(nameof(number));
            this.JID = jID ?? throw new System.ArgumentNullException(nameof(jID));
        }

        public OnMessageCB_RecvVideoCallModel(string json)
        {
            System.Collections.Generic.List<string> items = SubStringService.SubStringByComma(json);
            string number = items[0];
            string jID = items[1];
            this.Number = number ?? throw new System.ArgumentNullException(nameof(number));
            this.JID = jID ?? throw new System.ArgumentNullException(nameof(jID));
        }
        public string Number { get; set; }
        public string JID { get; set; }
    }
}
