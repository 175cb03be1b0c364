/*
 * Holds an overall Result flag and a list of invitees, each a Number and a Status string.
 */
using System.Collections.Generic;

namespace XmppService.Model
{
    class SendInviteResultModel
    {
        public bool Result { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<Invitee> InviteeStatus { get; set; } = new List<Invitee>();
        public class Invitee
        {
            public string Number { get; set; }
            public string Status { get; set; }
        }
    }
}
