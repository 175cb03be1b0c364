/*
 * Plain holder for a conference message's action, room and content.
 */
using System;

namespace XmppService.CallBackService {
    class ConfMsg {
        internal string Action { get; set; }

        internal string Room { get; set; }

        internal string Content { get; set; }
    }
}
