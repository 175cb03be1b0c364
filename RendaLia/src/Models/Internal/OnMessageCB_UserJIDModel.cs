/*
 * Pairs a user's JID with their number, set directly or parsed from text with
 * SubStringService.SubStringByComma. In the parsed text the first item is the JID and the second
 * the number. Items beyond the second are ignored, and fewer than two throw
 * ArgumentOutOfRangeException from the list indexer.
 */
using System;
using System.Collections.Generic;
using RendaLia.Services;

namespace RendaLia.Models.Internal
{
    internal class OnMessageCB_UserJIDModel
    {
        public OnMessageCB_UserJIDModel() { }

        public OnMessageCB_UserJIDModel(string jID, string number)
        {
            this.JID = jID ?? throw new System.ArgumentNullException(nameof(jID));
            this.Number = number ?? throw new System.ArgumentNullException(nameof(number));
        }

        public OnMessageCB_UserJIDModel(string json)
        {
            List<string> items = SubStringService.SubStringByComma(json);
            string jID = items[0];
            string number = items[1];
            this.JID = jID ?? throw new System.ArgumentNullException(nameof(jID));
            this.Number = number ?? throw new System.ArgumentNullException(nameof(number));
        }

        public string JID { get; set; }
        public string Number { get; set; }

        /// <summary>
        /// Prints two labelled lines, JID then number, each ending with a newline.
        /// </summary>
        public override string ToString()
        {
            string msg = "";
            msg += "JID: " + JID;
            msg += System.Environment.NewLine;
            msg += "Number: " + Number;
            msg += System.Environment.NewLine;
            return msg;
        }
    }
}
