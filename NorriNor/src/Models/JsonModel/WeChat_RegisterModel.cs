using IxbeTor.Models.WeChat;

namespace NorriNor.Models.JsonModel
{
    /// <summary>
    /// Body of /restapi/account/bindphone: a new WeChat user's registration with the phone area
    /// code added.
    /// </summary>
    public class WeChat_RegisterModel : WeChatRegisterInfoModel
    {
        public string areaCode { get; set; }
    }
}
