using System;

namespace IxbeTor.Models.WeChat
{
    /// <summary>
    /// 微信用户信息返回实体类
    /// </summary>
    public class WeChatUserModel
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
        public WeChatUserInfoModel data { get; set; }

        /// <summary>
        /// 响应时间
        /// </summary>
        public DateTime time { get; set; }
    }

    /// <summary>
    /// 获取当前用户信息接口
    /// </summary>
    public class WeChatUserInfoModel
    {
        /// <summary>
        /// openid
        /// </summary>
        public string openid { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string nickname { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public float sex { get; set; }

        /// <summary>
        /// 微信用户的语言
        /// </summary>
        public string language { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        public string city { get; set; }

        /// <summary>
        /// 省份
        /// </summary>
        public string province { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        public string country { get; set; }

        /// <summary>
        /// 头像路径
        /// </summary>
        public string headimgurl { get; set; }

        /// <summary>
        /// 微信用户的特权信息
        /// </summary>
        public object[] privilege { get; set; }

        /// <summary>
        /// 微信用户统一标识
        /// </summary>
        public string unionid { get; set; }

        /// <summary>
        /// 获取到的凭证
        /// </summary>
        public string token { get; set; }
    }

}
