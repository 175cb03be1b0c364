namespace NorriNor.Models
{
    /// <summary>
    /// A change of the enterprise address book pushed by the server (OptionalMessageEnum._NoticeRBookInfo).
    /// </summary>
    public class NoticeRBookInfo
    {
        public EnterBookInfo EnterBook { get; set; }

        public class EnterBookInfo
        {
            /// <summary>
            /// "add", "del" or "up"
            /// </summary>
            public string Act { get; set; }

            public string GroupId { get; set; }

            public string BookId { get; set; }

            public string NickName { get; set; }

            public string MzNumber { get; set; }

            public string AvatarId { get; set; }
        }
    }
}
