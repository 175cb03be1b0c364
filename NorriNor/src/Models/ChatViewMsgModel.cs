/*
 * Plain data for one chat message in the chat view, with sender, time kept as a string, and
 * display flags; it raises no change notifications.
 */
using System;

namespace NorriNor.Models
{
    public class ChatViewMsgModel
    {
        public string Content { get; set; }
        public string Type { get; set; }

        public string Time { get; set; } 

        public string Number { get; set; }

        public string NickName { get; set; }

        public bool IsPrivateChat { get; set; }
        
        public bool IsMySendPrivateChat { get; set; }

        public bool IsShowTimestamp { get; set; }
    }
}
