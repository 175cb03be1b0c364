namespace NorriNor.EventHandlers
{
    /// <summary>
    /// A WeChat user with no account scanned the login code: the registration screen binds a
    /// phone number to it.
    /// </summary>
    public class WeChat_UnRegisteredUserLoginEventHander : System.EventArgs
    {
        public string openid { get; set; }

        public string token { get; set; }

        public string nickname { get; set; }

        /// <summary>
        /// The avatar as a base64 data URL.
        /// </summary>
        public string avatar { get; set; }
    }
}
