using System.Collections.Generic;

namespace CallService.Model
{
    /// <summary>
    /// 加入房间结果
    /// </summary>
    public class JoinRoomResultModel
    {
        /// <summary>
        /// 标识加入操作的结果 true -- 成功
        /// </summary>
        public bool Result { get; set; }
        /// <summary>
        /// 房间 Id
        /// </summary>
        public string RoomId { get; set; }
        /// <summary>
        /// 房间名
        /// </summary>
        public string RoomName { get; set; }
        /// <summary>
        /// 创建者
        /// </summary>
        public string Creator { get; set; }
        /// <summary>
        /// 主持人号码
        /// </summary>
        public string HostNumber { get; set; }
        /// <summary>
        /// 当中有多少人(包括当前加入者)
        /// </summary>
        public int ExistMemberNum { get; set; }
        /// <summary>
        /// Separate from HostNumber and CoHost; no link between them is enforced here.
        /// </summary>
        public string PresenterNum { get; set; }
        /// <summary>
        /// 协同主持人
        /// </summary>
        public string[] CoHost { get; set; }
        /// <summary>
        /// 房间人数上限
        /// </summary>
        public int RoomMaxCount { get; set; }
        /// <summary>
        /// 房间视屏上限
        /// </summary>
        public int RoomPublisherMaxCount { get; set; }
        /// <summary>
        /// 视频通转会议通, 点对点升级时判断是否转为会议
        /// </summary>
        public bool IsP2pToConference { get; set; }
        /// <summary>
        /// An int, not a bool; the meaning of its values is not fixed here.
        /// </summary>
        public int CanshowVideo { get; set; }
        /// <summary>
        /// 房间口令
        /// </summary>
        public string RoomPassword { get; set; }

        public string CreateTime { get; set; }
        public string RoomTheme { get; set; }

        /// <summary>
        /// 是否正在演示
        /// </summary>
        public bool IsScreening { get; set; }
        /// <summary>
        /// 是否锁定加入
        /// </summary>
        public bool JoinLock { get; set; }

        /// <summary>
        /// 加入失败原因, 当 Result = false 时有值
        /// </summary>
        public string JoinFailureReason { get; set; }
        /// <summary>
        /// 帮助客户端p2p穿透的turn server, 如果不需要穿透, 则此结构体内为空
        /// </summary>
        public Coturn Coturn { get; set; }
        /// <summary>
        /// No JsonProperty attributes here, so Newtonsoft matches JSON keys to these property
        /// names, ignoring case when reading.
        /// </summary>
        public string SrsUrl { get; set; } 
        public string SrsHttpApiPort { get; set; }

        public string ScreenSrsUrl { get; set; }

        public string ScreenSrsHttpApiPort { get; set; }

        /// <summary>
        /// Items here use the camelCase keys that ConfMemberInfo declares, not the property names
        /// used by the rest of this model.
        /// </summary>
        public List<ConfMemberInfo> MemberInfo { get; set; }
    }

    /// <summary>
    /// Public, while the model holding it is internal. Its lowercase member names are the exact
    /// JSON keys written on serialization.
    /// </summary>
    public class Coturn
    {
        /// <summary>
        /// Stays 0 when the key is absent.
        /// </summary>
        public int connectType { get; set; }

        public string turn { get; set; }

        public string stun { get; set; }
    }
}
