namespace NorriNor.EventHandlers
{
    /// <summary>
    /// The meeting's running time changed (VideoViewModel.MeetingTime), such as "00:12:05".
    /// </summary>
    public class MeetingTimeEventArg : System.EventArgs
    {
        public string Time { get; set; }
    }
}
