/*
 * Carries a room's member list, which starts empty, plus NeedGetVideo, which stays true unless a
 * sender clears it.
 */
using System;
using System.Collections.Generic;

using RendaLia.Models;

namespace RendaLia.EventHandlers
{
    public class CONF_RoomMemberInfoEventArg : EventArgs
    {
        public List<RoomMemberInfoModel> MemberList { get; set; } = new List<RoomMemberInfoModel>();

        public bool NeedGetVideo { get; set; } = true;
	}
}
