using IxbeTor.Models.WeChat;

namespace NorriNor.EventHandlers
{
    /// <summary>
    /// A WeChat user's account is known (or was just bound): the WeChat login screen signs in
    /// with it.
    /// </summary>
    public class WeChat_RegisteredUserLoginEventHander : System.EventArgs
    {
        public WeChatAccountInfoModel Info { get; set; }
    }
}
