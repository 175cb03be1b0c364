/*
 * Holds the client's answer to an invite: an overall flag plus a number and status string per
 * invitee. InviteeStatus starts as an empty list.
 */
using System.Collections.Generic;

namespace RendaLia.Models.Json.Conference
{
    /// <summary>
    /// 客户端返回 成员入会邀请的结果
    /// </summary>
    internal class SendInviteResultModel
    {
        public bool Result { get; set; }
        public List<Invitee> InviteeStatus { get; set; } = new List<Invitee>();

        public class Invitee
        {
            public string Number { get; set; }
            public string Status { get; set; }
        }
    }
}
