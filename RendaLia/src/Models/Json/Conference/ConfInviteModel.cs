/*
 * Carries a list of invitees, each holding only a number, for a conference invite.
 */
using System.Collections.Generic;

namespace RendaLia.Models.Json.Conference
{
    internal class ConfInviteModel
    {
        public List<Invite> invitees = new List<Invite>();
    }

    internal class Invite
    {
        public string number { get; set; }
    }
}
