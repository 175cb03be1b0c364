namespace NorriNor.Models
{
    /// <summary>
    /// A chat message as ConferenceService.SendChat sends it (as JSON): the text, the receiver
    /// ("" for everyone) and the kind ("text" or "emoji").
    /// </summary>
    public class SendChatModel
    {
        public string Say { get; set; }

        public string ToNumber { get; set; }

        public string Type { get; set; }
    }
}
