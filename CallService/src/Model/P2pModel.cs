/*
 * Plain data shapes that Newtonsoft.Json fills from, or writes to, JSON exchanged with XMPP peers
 * and SRS streaming servers: conference invitations, wireless screen-share results, ICE and SDP
 * relays, SRS play and publish requests and replies, server replacement notices, and a peer's
 * profile with its capture, encode and decode settings. Only UserinfoModel has logic: it turns its
 * raw cflag JSON text into a lazily cached CflagEntity and its pst string into PstEnum. Classes
 * without an access modifier are internal, so only this assembly can use them. Properties without
 * JsonProperty rely on Newtonsoft's case-insensitive name matching when read, and are written
 * under their C# names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using XmppService.Model;

namespace CallService.Model
{
    /// <summary>
    /// 1路(远程)
    /// </summary>
    public class P2pCollectDesktop1
    {
        /// <summary>
        /// 分辨率宽（根据code实际编码取进行赋值）
        /// </summary>
        public int videoSizeWidth { get; set; }

        /// <summary>
        /// 码率（激进:1024，保守:128）
        /// </summary>
        public int bitRate { get; set; }

        /// <summary>
        /// 分辨率高
        /// </summary>
        public int videoSizeHeight { get; set; }
        /// <summary>
        /// 帧率 (激进:26,保守:15)
        /// </summary>
        public int frame { get; set; }
    }
    /// <summary>
    /// Same four fields as P2pCollectDesktop1 but a distinct type, so the two can't be assigned to
    /// each other. Per the field comments, bitRate is 1024 or 128 and frame 26 or 15 for the
    /// aggressive and conservative presets.
    /// </summary>
    public class P2pCollectCamera1
    {
        /// <summary>
        /// 分辨率宽（根据code实际编码取进行赋值）
        /// </summary>
        public int videoSizeWidth { get; set; }

        /// <summary>
        /// 码率（激进:1024，保守:128）
        /// </summary>
        public int bitRate { get; set; }

        /// <summary>
        /// 分辨率高
        /// </summary>
        public int videoSizeHeight { get; set; }
        /// <summary>
        /// 帧率 (激进:26,保守:15)
        /// </summary>
        public int frame { get; set; }
    }

    /// <summary>
    /// xmpp接收的进入视频会议的消息
    /// </summary>
    class RecvConfIncoming
    {
        /// <summary>
        /// Room identifier, room display name and the inviter. Each stays null when the incoming
        /// message lacks that key.
        /// </summary>
        public string RoomId { get; set; }
        public string RoomName { get; set; }
        public string Inviter { get; set; }

    }

    /// <summary>
    /// 无线以太网认证完成
    /// </summary>
    class RecvShareResultModel
    {
        /// <summary>
        /// Result is the success flag of the completed authentication. The device number and the
        /// SRS host and HTTP API port follow it, and the port is kept as a string.
        /// </summary>
        public bool Result { get; set; }
        public string Number { get; set; }
        public string Srs_url { get; set; }
        public string Srs_http_api_port { get; set; }
    }

    /// <summary>
    /// xmpp接收的srs推拉流型对象
    /// </summary>
    public class RecvSRSPlayModel
    {
        /// <summary>
        /// number selects the participant stream these flags refer to. Any flag missing from the
        /// message reads as false.
        /// </summary>
        public string number { get; set; }
        public bool isCloseMic { get; set; }
        public bool isCloseVideo { get; set; }
        public bool isPlay { get; set; }
    }

    /// <summary>
    /// xmpp接收的视频呼叫转视频会议的消息
    /// </summary>
    class RecvVideoCallToConferenceModel
    {
        /// <summary>
        /// Same three fields as RecvConfIncoming, kept as a separate type for the
        /// call-to-conference message.
        /// </summary>
        public string RoomId { get; set; }
        public string RoomName { get; set; }
        public string Inviter { get; set; }
    }

    /// <summary>
    /// 无线以太网还需要的对象
    /// </summary>
    class RecvWirelessShareResult
    {
        /// <summary>
        /// Apart from the bool return_code, all codes, indexes and versions stay text, so any
        /// numeric comparison needs the reader to parse them.
        /// </summary>
        public string number { get; set; }
        public string srs_url { get; set; }
        public string srs_http_api_port { get; set; }
        public string idType { get; set; }
        public string result_code { get; set; }
        public string roomVersion { get; set; }
        public string clientVersion { get; set; }
        public string joinIdx { get; set; }
        public bool return_code { get; set; }
        public string roomId { get; set; }
        public string roomName { get; set; }
        /// <summary>
        /// Nested objects are deserialised whole. Each is null when its key is missing.
        /// </summary>
        public Coturn coturn { get; set; }
        public RoomSRSinfo roomInfo { get; set; }
    }

    /// <summary>
    /// Adds the SRS address and HTTP API port used for the screen-share stream to the inherited
    /// join-room result. Both are strings.
    /// </summary>
    public class RoomInfoModel : JoinRoomResultModel
    {
        public string ScreenSrsUrl { get; set; }
        public string ScreenSrsHttpApiPort { get; set; }
    }

    /// <summary>
    /// 收到别人像自己发送的ICE
    /// </summary>
    class SendCandidataModel
    {
        /// <summary>
        /// Identifies the sending peer and carries one ICE candidate. sdpMLineIndex is kept as a
        /// string, so it must be parsed before it goes to any API that takes an integer index.
        /// </summary>
        public string peerNumber { get; set; }
        public string candidateStr { get; set; }
        public string sdpMid { get; set; }
        public string sdpMLineIndex { get; set; }
    }

    /// <summary>
    /// 收到别的客户端发送的SDP
    /// </summary>
    class SendSDPModel
    {
        /// <summary>
        /// Raw SDP text together with the number of the peer that sent it.
        /// </summary>
        public string sdp { get; set; }
        public string peerNumber { get; set; }

    }

    /// <summary>
    /// SRS 返回的ip和端口模型
    /// </summary>
    class SetSrsIpAndPortModel
    {
        /// <summary>
        /// 无线投屏 可选字段 会议号
        /// </summary>
        [JsonProperty("roomId")] public string roomId { get; set; }

        /// <summary>
        /// 无线投屏 可选字段  1002：查询成功
        /// </summary>
        [JsonProperty("result_code")] public string result_code { get; set; }

        /// <summary>
        /// no|yes 必选 如果成功都为yes
        /// </summary>
        [JsonProperty("return_code")] public bool return_code { get; set; }
        /// <summary>
        /// 远程视频与ip信息
        /// </summary>
        [JsonProperty("remoteVideo")] public List<RecvSRSIpAndPortInfo> remoteVideo { get; set; }
    }
    /// <summary>
    /// SRS 返回的ip和端口信息
    /// </summary>
    class RecvSRSIpAndPortInfo
    {
        /// <summary>
        /// no|yes 必选 如果成功都为yes
        /// </summary>
        [JsonProperty("return_code")] public bool return_code { get; set; }

        /// <summary>
        /// 名字 我们需要根据名字辨别是共享还是本地还是远端视频
        /// </summary>
        [JsonProperty("number")] public string number { get; set; }

        /// <summary>
        /// 推流服务器ip
        /// </summary>
        [JsonProperty("pullStreamIp")] public string pullStreamIp { get; set; }

        /// <summary>
        /// 推流服务器端口
        /// </summary>
        [JsonProperty("pullStreamPort")] public string pullStreamPort { get; set; }
    }

    /// <summary>
    /// Holds the same three values as Moreinfo, but maps the camelCase JSON keys shareScreen,
    /// canP2P and roomID onto PascalCase properties. All three are strings, so flag values are
    /// compared as text rather than parsed as bool.
    /// </summary>
    class ShareInfo
    {
        [JsonProperty("shareScreen")]
        public string ShareScreen { get; set; }

        [JsonProperty("canP2P")]
        public string CanP2P { get; set; }

        [JsonProperty("roomID")]
        public string RoomID { get; set; }
    }

    /// <summary>
    /// 通知流媒体服务器开始共享
    /// </summary>
    class ShareSuccessModel
    {
        /// <summary>
        /// Mirrors the first two fields of RecvShareResultModel, without the SRS address.
        /// </summary>
        public bool Result { get; set; }
        public string Number { get; set; }
    }

    /// <summary>
    /// Request body for pulling a stream from SRS. Nothing here fills the fixed values the field
    /// comments describe: api, tid and type start null, and whoever builds the request must set
    /// them.
    /// </summary>
    public class SrsPlayModel
    {
        /// <summary>
        /// 固定值api=play-stream
        /// </summary>
        public string api { get; set; }
        /// <summary>
        /// 固定值tid=true（如果tid是true 则可以组装成新的streamURL，然后再收流，最后会将数据回调）
        /// </summary>
        public string tid { get; set; }

        /// <summary>
        /// 滚动号码   会议号+number
        /// </summary>
        public string ixvovo_number { get; set; }
        /// <summary>
        /// play_type  拉远程视频=cmb  拉共享视屏=ss
        /// </summary>
        public string play_type { get; set; }
        /// <summary>
        /// 视频宽
        /// </summary>
        public int video_width { get; set; }

        /// <summary>
        /// 视频高
        /// </summary>
        public int video_height { get; set; }

        /// <summary>
        /// 固定的  offer
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 流地址   也就是传过来的String  roomUrl
        /// </summary>
        public string streamurl { get; set; }

        /// <summary>
        /// 本机ip地址
        /// </summary>
        public string clientip { get; set; }

        /// <summary>
        /// SDP  
        /// </summary>
        public string sdp { get; set; }
    }

    /// <summary>
    /// Request body for publishing to SRS. As with SrsPlayModel, api and tid start null. Nothing in
    /// this class compares AudioCount or VideoCount with VideoInfo.Length.
    /// </summary>
    public class SrsPublishModel
    {
        /// <summary>
        /// 固定值api=publishvideo
        /// </summary>
        public string api { get; set; }
        /// <summary>
        /// 固定值tid=true（如果tid是true 则可以收到回调方法）
        /// </summary>
        public string tid { get; set; }
        /// <summary>
        /// 会议号码
        /// </summary>
        public string ixvovo_number { get; set; }

        /// <summary>
        /// 音频个数（个数跟videoinfo中的param方向保持一致）取决于client端有几个推流
        /// </summary>
        public int AudioCount { get; set; }

        /// <summary>
        /// 视频个数（个数跟videoinfo中的param方向保持一致）取决于client端有几个推流
        /// </summary>
        public int VideoCount { get; set; }

        /// <summary>
        /// 视频详细信息(取决于client端有几个推流，Width详细视频宽 Height详细视频高
        /// type 区分本地，远程，分享)
        /// </summary>
        public Videoinfo[] VideoInfo { get; set; }

        /// <summary>
        /// 流地址
        /// </summary>
        public string streamurl { get; set; }

        /// <summary>
        /// 客户端ip
        /// </summary>
        public string clientip { get; set; }

        /// <summary>
        /// SDP
        /// </summary>
        public string sdp { get; set; }
    }

    /// <summary>
    /// One entry of SrsPublishModel.VideoInfo: pixel width and height, plus a type string.
    /// </summary>
    public class Videoinfo
    {
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// 推流的类型区分本地=small，远程=bold,分享=smss
        /// </summary>
        public string type { get; set; }
    }

    public class SrsPublishResultModel
    {

        /// <summary>
        /// No value of code is interpreted in this file; callers decide which values count as
        /// success.
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 客户端发起的sdp数据
        /// </summary>
        public string sdp { get; set; }
        /// <summary>
        /// 唯一的会话id
        /// </summary>
        public string sessionid { get; set; }
    }

    /// <summary>
    /// Address of the replacement SRS server, with the port kept as a string.
    /// </summary>
    class SrsRestartModel
    {
        /// <summary>
        /// 新服务器的ip地址
        /// </summary>
        public string srsIp { get; set; }
        /// <summary>
        /// 新服务器的端口号
        /// </summary>
        public string srsPort { get; set; }
    }

    public class SrsStreamModel
    {
        /// <summary>
        /// Single opaque string; its format is not parsed anywhere in this file.
        /// </summary>
        public string vStreamProperty { get; set; }
    }

    /// <summary>
    /// Pairs the unavailable server's address with the replacement's. All four values are strings.
    /// </summary>
    class SrsUnavailableModel
    {
        /// <summary>
        /// 不可用服务器的ip地址
        /// </summary>
        public string srsIp { get; set; }
        /// <summary>
        ///  不可用服务器的端口号
        /// </summary>
        public string srsPort { get; set; }
        /// <summary>
        ///  新服务器的ip地址
        /// </summary>
        public string srsIpNew { get; set; }
        /// <summary>
        ///  新服务器的端口号
        /// </summary>
        public string srsPortNew { get; set; }
    }

    /// <summary>
    /// 对端用户信息(登录获取的用户信息)
    /// </summary>
    public class UserinfoModel
    {
        /// <summary>
        /// Profile fields are kept as raw strings, including state, pst and ol. Only pst has a
        /// typed view, through PST.
        /// </summary>
        public string sg { get; set; }
        public string name { get; set; }
        public string mzNum { get; set; }
        public string username { get; set; }
        public string avatarID { get; set; }
        public string nickName { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string sn { get; set; }
        public string jid { get; set; }
        public string state { get; set; }
        public string pst { get; set; }
        /// <summary>
        /// arch 平台架构类型
        /// </summary>
        public string ah { get; set; }
        public string ol { get; set; }
        public string avlb { get; set; }
        public string ver { get; set; }
        /// <summary>
        /// stun and turn stay plain strings; this class does not split them into server entries.
        /// </summary>
        public string stun { get; set; }
        public string turn { get; set; }
        public string connectType { get; set; }
        public string myself { get; set; }
        /// <summary>
        /// Local and remote stream parameter sets, plus extra share info. Each is null when the
        /// profile omits it.
        /// </summary>
        public P2p_A p2p_A { get; set; }
        public P2p_B p2p_B { get; set; }
        public Moreinfo moreInfo { get; set; }
        public string psw { get; set; }
        public string xmpp_ver { get; set; }

        /// <summary>
        /// 设备扩展属性JSON字符串，包含ap热点信息、屏幕型号等
        /// </summary>
        public string cflag { get; set; }

        /// <summary>
        /// Cache behind CflagDetail. It stays null until cflag parses successfully; after that,
        /// later changes to cflag are no longer picked up.
        /// </summary>
        private CflagEntity _cflagDetail = null;
        /// <summary>
        /// 设备扩展属性（解析后可用）
        /// </summary>
        [JsonIgnore]
        public CflagEntity CflagDetail
        {
            get
            {
                // Parses only when nothing is cached and cflag has text, so a null or empty cflag
                // returns null without any attempt.
                if (_cflagDetail == null && !string.IsNullOrEmpty(this.cflag))
                {
                    try
                    {
                        // For example, cflag {"apName":"a","screenModel":"m"} yields an entity
                        // with apName "a", screenModel "m" and apPwd null. Newtonsoft ignores keys
                        // the entity lacks.
                        _cflagDetail = JsonConvert.DeserializeObject<CflagEntity>(this.cflag);
                    }
                    catch
                    {
                        // Malformed JSON returns null without caching anything, so every later get
                        // tries the parse again.
                        return null;
                    }
                }
                return _cflagDetail;
            }
        }

        /// <summary>
        /// 设备扩展属性实体
        /// </summary>
        public class CflagEntity
        {
            /// <summary>
            /// AP热点名称
            /// </summary>
            public string apName { get; set; }
            /// <summary>
            /// AP热点密码
            /// </summary>
            public string apPwd { get; set; }
            /// <summary>
            /// 屏幕型号
            /// </summary>
            public string screenModel { get; set; }
        }

        /// <summary>
        /// 获取设备状态（作为枚举使用）
        /// </summary>
        public PstEnum PST
        {
            // Not marked JsonIgnore, so serialising a UserinfoModel also writes PST, as the enum's
            // number by default. On reading it is skipped because it has no setter.
            get
            {
                // The match is exact and case-sensitive: "Online", null or any other text falls
                // through to offline.
                switch (this.pst)
                {
                    case "online":
                        return PstEnum.online;
                    case "call":
                        return PstEnum.call;
                    case "upgrade":
                        return PstEnum.upgrade;
                    default:
                        return PstEnum.offline;
                }
            }
        }

        /// <summary>
        /// 设备状态
        /// </summary>
        public enum PstEnum
        {
            /// <summary>
            /// 在线可通话
            /// </summary>
            online,
            /// <summary>
            /// 离线
            /// </summary>
            offline,
            /// <summary>
            /// 通话中（新版才有的状态）
            /// </summary>
            call,
            /// <summary>
            /// 升级中（新版才有的状态）
            /// </summary>
            upgrade
        }
    }

  

   

    /// <summary>
    /// 本地码流宏观属性
    /// </summary>
    public class P2p_A
    {
        /// <summary>
        /// Three parameter groups for the local side: capture, encode and decode. P2p_B repeats
        /// this layout with numbered type names.
        /// </summary>
        public Collect collect { get; set; }
        public Encode encode { get; set; }
        public Decode decode { get; set; }
    }

    /// <summary>
    /// Capture settings per source: small local video, big local video, remote and desktop.
    /// </summary>
    public class Collect
    {
        public Localsmall localSmall { get; set; }
        public Localbig localBig { get; set; }
        public Remote remote { get; set; }
        public Desktop desktop { get; set; }
    }

    /// <summary>
    /// videoFormat is text. frame, size, bitRate and gop are ints that read as 0 when absent.
    /// </summary>
    public class Localsmall
    {
        public string videoFormat { get; set; }
        public int frame { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
    }

    public class Localbig
    {
        public string videoFormat { get; set; }
        public int frame { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
    }

    public class Remote
    {
        public string videoFormat { get; set; }
        public int frame { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
    }

    /// <summary>
    /// Desktop capture carries only a frame rate, with no size or bit rate.
    /// </summary>
    public class Desktop
    {
        public int frame { get; set; }
    }

    public class Encode
    {
        public Remote1 remote { get; set; }
        public Desktop1 desktop { get; set; }
    }

    /// <summary>
    /// capability stays a string. fec reads as 0 and dynamicTuning as false when missing.
    /// </summary>
    public class Remote1
    {
        public string videoFormat { get; set; }
        public string capability { get; set; }
        public int frame { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
        public int fec { get; set; }
        public bool dynamicTuning { get; set; }
    }

    /// <summary>
    /// Desktop encode settings hold only capability, bit rate and gop, with no frame rate or
    /// resolution.
    /// </summary>
    public class Desktop1
    {
        public string capability { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
    }

    public class Decode
    {
        public Remote2 remote { get; set; }
    }

    /// <summary>
    /// The decode group uses the key format rather than videoFormat, so JSON that sends videoFormat
    /// here leaves format null.
    /// </summary>
    public class Remote2
    {
        public string format { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int frame { get; set; }
        public int bitRate { get; set; }
    }

    /// <summary>
    /// 远程码流宏观属性
    /// </summary>
    public class P2p_B
    {
        /// <summary>
        /// Field-for-field mirror of P2p_A for the remote side (Localsmall1 to Localsmall, Remote3
        /// to Remote, Remote4 to Remote1, Remote5 to Remote2, and so on). The types are distinct,
        /// so values can't be assigned across the two trees.
        /// </summary>
        public Collect1 collect { get; set; }
        public Encode1 encode { get; set; }
        public Decode1 decode { get; set; }
    }

    public class Collect1
    {
        public Localsmall1 localSmall { get; set; }
        public Localbig1 localBig { get; set; }
        public Remote3 remote { get; set; }
        public Desktop2 desktop { get; set; }
    }

    public class Localsmall1
    {
        public string videoFormat { get; set; }
        public int frame { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
    }

    public class Localbig1
    {
        public string videoFormat { get; set; }
        public int frame { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
    }

    public class Remote3
    {
        public string videoFormat { get; set; }
        public int frame { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
    }

    public class Desktop2
    {
        public int frame { get; set; }
    }

    public class Encode1
    {
        public Remote4 remote { get; set; }
        public Desktop3 desktop { get; set; }
    }

    public class Remote4
    {
        public string videoFormat { get; set; }
        public string capability { get; set; }
        public int frame { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
        public int fec { get; set; }
        public bool dynamicTuning { get; set; }
    }

    public class Desktop3
    {
        public string capability { get; set; }
        public int bitRate { get; set; }
        public int gop { get; set; }
    }

    public class Decode1
    {
        public Remote5 remote { get; set; }
    }

    /// <summary>
    /// As with Remote2, the decode key is format.
    /// </summary>
    public class Remote5
    {
        public string format { get; set; }
        public int videoSizeWidth { get; set; }
        public int videoSizeHeight { get; set; }
        public int frame { get; set; }
        public int bitRate { get; set; }
    }

    /// <summary>
    /// Same values as ShareInfo but without JsonProperty attributes, so it depends on the JSON keys
    /// matching the property names.
    /// </summary>
    public class Moreinfo
    {
        /// <summary>
        /// 是否共享
        /// </summary>
        public string shareScreen { get; set; }

        /// <summary>
        /// 是否支持P2P
        /// </summary>
        public string canP2P { get; set; }

        /// <summary>
        /// 共享屏幕坐在会议
        /// </summary>
        public string roomID { get; set; }
    }
}
