namespace NorriNor.Models
{
    /// <summary>
    /// The meeting the program was started to join (its command line): once signed in, the main
    /// window joins RoomName with Password.
    /// </summary>
    public static class StartupArgsModel
    {
        public static string RoomName { get; set; }

        public static string Password { get; set; }
    }
}
