using System.Collections.Generic;
using NorriNor.Models.Conference;
using NorriNor.Models.JsonModel;

namespace NorriNor.Models
{
    /// <summary>
    /// 进入会议返回的结果类
    /// </summary>
    public class JoinRoomResultModel
    {
        /// <summary>
        /// 加入会议的结果
        /// </summary>
        public bool Result { get; set; } = false;
        /// <summary>
        /// 房间ID
        /// </summary>
        public string RoomId { get; set; }
        /// <summary>
        /// 房间主题
        /// </summary>
        public string RoomName { get; set; }
        /// <summary>
        /// 创建者的号码
        /// </summary>
        public string Creator { get; set; }
        /// <summary>
        /// 创建者的账号
        /// </summary>
        public string CreatorUsername { get; set; }
        /// <summary>
        /// 主讲人的号码
        /// </summary>
        public string HostNumber { get; set; }
        /// <summary>
        /// 主持人的号码
        /// </summary>
        public string PresenterNum { get; set; }
        /// <summary>
        /// 会议联席主持人
        /// </summary>
        public string[] CoHost { get; set; }
        /// <summary>
        /// 会议的最大的人数
        /// </summary>
        public int RoomMaxCount { get; set; }
        /// <summary>
        /// 房间的最多的推流人数
        /// </summary>
        public int RoomPublisherMaxCount { get; set; }
        /// <summary>
        /// 是否首轮通话
        /// </summary>
        public bool IsP2pToConference { get; set; } = false;
        /// <summary>
        /// 当前培训房间是否支持使用webrtc推送视频
        /// </summary>
        public int CanshowVideo { get; set; }
        /// <summary>
        /// 房间密码
        /// </summary>
        public string RoomPassword { get; set; }
        /// <summary>
        /// 房间的创建时间
        /// </summary>
        public string CreateTime { get; set; }
        /// <summary>
        /// 会议室主题
        /// </summary>
        public string RoomTheme { get; set; }
        /// <summary>
        /// 是否是屏幕分享中
        /// </summary>
        public bool IsScreening { get; set; }
        /// <summary>
        /// 房间是否锁定
        /// </summary>
        public bool JoinLock { get; set; }
        /// <summary>
        /// 进入房间失败的原因 watermark:水印生成失败
        /// </summary>
        public string JoinFailureReason { get; set; }
        /// <summary>
        /// 当前加入会议的成员的版本
        /// </summary>
        public string DiffVersion { get; set; } 
        /// <summary>
        /// 成员的群聊权限
        /// </summary>
        public string ChatPermission { get; set; }
        /// <summary>
        /// 该会议中使用的coturn的信息
        /// </summary>
        public Coturn Coturn { get; set; }
        /// <summary>
        /// 该会议中使用的平台的ID
        /// </summary>
        public string Sid { get; set; }
        /// <summary>
        /// srs的服务器的IP
        /// </summary>
        public string SrsUrl { get; set; }
        /// <summary>
        /// 该会议中srs的端口
        /// </summary>
        public string SrsHttpApiPort { get; set; }
        /// <summary>
        /// 当前入会的时间
        /// </summary>
        public string JoinTime { get; set; }
        /// <summary>
        /// 会议内成员的信息
        /// </summary>
        public List<MemberInfoModel> MemberInfo { get; set; }
    }
}
