/*
 * Settable holder for one user's account data: number, nick name, avatar, mobile, email, password,
 * Jid, Turn and Stun entries, ContactVer and Version strings, and IsSelf and InCompany flags. It
 * has no serialization attributes.
 */
using System;

namespace XmppService.Model
{
    public class BaseUserinfoModel
    {
        public string Number { get; set; }
        public string NickName { get; set; }
        public string AvatarID { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool IsSelf { get; set; }
        public bool InCompany { get; set; }
        public string Jid { get; set; }
        public string Turn { get; set; }
        public string Stun { get; set; }
        public string ContactVer { get; set; }
        public string Version { get; set; }
    }
}
