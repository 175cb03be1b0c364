using System;

namespace NorriNor.Models
{
    /// <summary>
    /// A notice shown on the meeting screen (VideoViewModel.MeetingStateTips) until ExpiryTime.
    /// </summary>
    public class TipItem
    {
        public string Text { get; set; }

        public DateTime ExpiryTime { get; set; }
    }
}
