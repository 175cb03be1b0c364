/*
 * Reports a member change: IsAdd tells adding from removing, and MemberList starts empty rather
 * than null.
 */
using System;
using System.Collections.Generic;

using RendaLia.Models;

namespace RendaLia.EventHandlers
{
	public class CONF_MemberCountChangedEventArg : EventArgs
	{
        public bool IsAdd { get; set; }
        public List<RoomMemberInfoModel> MemberList { get; set; } = new List<RoomMemberInfoModel>();
	}
}
