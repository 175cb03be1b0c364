using System;
using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    /// <summary>
    /// A chat bubble shown over the meeting video (VideoViewModel.ChatRecordList): it fades after
    /// 4 seconds (IsFadeOut) and is removed after 6.
    /// </summary>
    public class ChatMsgModel : ObservableObject
    {
        public string NickName { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// "text" or "emoji"
        /// </summary>
        public string Type { get; set; }

        public bool IsPrivateChat { get; set; }

        public DateTime Time { get; set; }

        private bool isFadeOut;
        public bool IsFadeOut
        {
            get { return isFadeOut; }
            set
            {
                isFadeOut = value;
                RaisePropertyChanged("IsFadeOut");
            }
        }
    }
}
