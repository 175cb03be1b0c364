namespace IxbeTor.Models.WeChat
{
    /// <summary>
    /// 注册信息参数实体类
    /// </summary>
    public class WeChatRegisterInfoModel
    {
        /// <summary>
        /// 微信授权返回的openid
        /// </summary>
        public string openid { get; set; }
        /// <summary>
        /// APP端定时从微信生成的token
        /// </summary>
        public string token { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>
        public string phone { get; set; }

        /// <summary>
        /// 专属码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string nickname { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string avatar { get; set; }
    }

}
