using System;

namespace IxbeTor.Models.WeChat
{
    /// <summary>
    /// 微信登录返回实体类
    /// </summary>
    public class WeChatLoginModel
    {
        /// <summary>
        /// http响应码
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// http响应状态
        /// </summary>
        public bool status { get; set; }

        /// <summary>
        /// 响应信息
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 响应信息
        /// </summary>
        public WeChatCodeModel data { get; set; }

        /// <summary>
        /// 响应时间
        /// </summary>
        public DateTime time { get; set; }
    }

    /// <summary>
    /// 微信系统返回的登录态实体类
    /// </summary>
    public class WeChatCodeModel
    {
        /// <summary>
        /// 系统随机生成的SessionKey
        /// </summary>
        public string sessionkey { get; set; }

        /// <summary>
        /// 二维码下载地址
        /// </summary>
        public string url { get; set; }
    }

}
