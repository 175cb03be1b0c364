namespace IxbeTor.Models.WeChat
{
    /// <summary>
    /// 获取小程序绑定的账号返回实体类
    /// </summary>
    public class WeChatAccountModel
    {
        /// <summary>
        /// 响应码
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// 获取状态
        /// </summary>
        public bool status { get; set; }

        /// <summary>
        /// 响应信息
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 响应数据
        /// </summary>
        public WeChatAccountInfoModel data { get; set; }

        /// <summary>
        /// 获取时间
        /// </summary>
        public long time { get; set; }
    }

    /// <summary>
    /// 微信账号信息实体类
    /// </summary>
    public class WeChatAccountInfoModel
    {
        /// <summary>
        /// 账号
        /// </summary>
        public double number { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string password { get; set; }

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
