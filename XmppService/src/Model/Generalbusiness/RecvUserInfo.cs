/*
 * Json.NET-bound shape of a user information reply: an array of Userinfo records plus a
 * return_code flag. Most fields are kept as strings, even numeric-looking flags, so callers
 * compare them against text such as "0" or "online". The two P2P capability blocks stay as raw
 * JObject trees, while moreInfo binds directly to Moreinfo. The nested capability classes are not
 * the type of any Userinfo property, so Json.NET does not fill them from this reply on its own. A
 * caller can convert a subtree into them, for example p2p_A.ToObject<P2p_A>().
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace XmppService.Model.Generalbusiness
{
    internal class RecvUserInfo
    {
        /// <summary>
        /// This is null when the reply has no userinfo key, and an empty JSON array gives a
        /// zero-length array instead. Json.NET matches keys to these lowercase names ignoring case,
        /// so a key spelled "UserInfo" also binds.
        /// </summary>
        public Userinfo[] userinfo { get; set; }

        /// <summary>
        /// Holds one account record. Its fields are plain settable values with no validation; a key
        /// absent from the JSON leaves a string null and inCompany false.
        /// </summary>
        public class Userinfo
        {
            /// <summary>
            /// 短号
            /// </summary>
            public string sg { get; set; }
            /// <summary>
            /// 姓名
            /// </summary>
            public string name { get; set; }

            /// <summary>
            /// 短号 3毫米B13X默认短号11000001
            /// </summary>
            public string mzNum { get; set; }

            /// <summary>
            /// 账号
            /// </summary>
            public string username { get; set; }
            /// <summary>
            /// 头像资源id
            /// </summary>
            public string avatarID { get; set; }
            /// <summary>
            /// 名称
            /// </summary>
            public string nickName { get; set; }
            /// <summary>
            /// 手机
            /// </summary>
            public string mobile { get; set; }
            /// <summary>
            /// 邮箱
            /// </summary>
            public string email { get; set; }
            /// <summary>
            /// 单位
            /// </summary>
            public string sn { get; set; }
            /// <summary>
            /// 账号jid
            /// </summary>
            public string jid { get; set; }
            /// <summary>
            /// 1、meeting  正在会议中
            //2、call     播放铃声中……
            //余下其它用户在线状态
            /// </summary>
            public string state { get; set; }
            /// <summary>
            /// Ordinals follow declaration order: online = 0, offline = 1, call = 2, upgrade = 3. A
            /// PstEnum left at its default therefore reads as online, whereas PST maps a missing
            /// pst to offline.
            /// </summary>
            public enum PstEnum
            {
                online,//在线
                offline,//离线
                call,//播放铃声中
                upgrade//组件更新中
            }
            /// <summary>
            /// 2、状态
            /// </summary>
            public string pst { get; set; }
            /// <summary>
            /// 自定义标识
            /// </summary>
            public string ah { get; set; }
            /// <summary>
            /// 超级账号标识
            /// </summary>
            public string ol { get; set; }
            /// <summary>
            /// 是否可用：0可用，1不可用
            /// </summary>
            public string avlb { get; set; }
            /// <summary>
            /// 账号版本
            /// </summary>
            public string ver { get; set; }
            /// <summary>
            /// STUN地址
            /// </summary>
            public string stun { get; set; }
            /// <summary>
            /// TURN地址
            /// </summary>
            public string turn { get; set; }
            /// <summary>
            /// STUN2预留地址
            /// </summary>
            public string stun2 { get; set; }
            /// <summary>
            /// TURN2预留地址
            /// </summary>
            public string turn2 { get; set; }
            /// <summary>
            /// P2P的连接类型
            //0:STUN
            //1：传统TURN（UDP）
            /// </summary>
            public string connectType { get; set; }
            /// <summary>
            /// 是否可以开启P2P
            //0：P2P打洞已超时代理服务器转发
            //1：P2P正常 
            //2：接口方法获取到的值才有这个参数
            /// </summary>
            public string cflag { get; set; }

            /// <summary>
            /// 是否是自己 0 代表自己
            /// </summary>
            public string myself { get; set; }

            /// <summary>
            /// P2PA方案
            /// </summary>
            public JObject p2p_A { get; set; }

            /// <summary>
            /// P2PB方案
            /// </summary>
            public JObject p2p_B { get; set; }

            /// <summary>
            /// 更多信息
            /// </summary>
            public Moreinfo moreInfo { get; set; }

            public string psw { get; set; }

            /// <summary>
            /// 账号版本
            /// </summary>
            public string xmpp_ver { get; set; }

            /// <summary>
            /// 账号是否在通讯录中注册过
            /// </summary>
            public bool inCompany { get; set; }

            /// <summary>
            /// 账号通讯录版本
            /// </summary>
            public string contact_ver { get; set; }

            /// <summary>
            /// PST is computed from pst on every read rather than stored, so it follows any later
            /// change to pst. It has no setter, so Json.NET skips it when reading. When a Userinfo
            /// is serialized, Json.NET writes it as a number by default, for example 2 for call.
            /// </summary>
            public PstEnum PST
            {
                get
                {
                    // The match is exact and case-sensitive: "online" maps to online, but "Online"
                    // does not. A null pst reaches default without throwing, because a switch on a
                    // null string selects default.
                    switch (pst)
                    {
                        case "online":
                            return PstEnum.online;
                        case "call":
                            return PstEnum.call;
                        case "upgrade":
                            return PstEnum.upgrade;
                        // Every other value maps to offline. That includes "offline", an empty
                        // string, null, and words such as "meeting" that the state field uses.
                        // Example: pst = "meeting" gives PstEnum.offline.
                        default:
                            return PstEnum.offline;
                    }
                }
            }
        }


        /// <summary>
        /// P2PA参数值
        /// </summary>
        public class P2p_A
        {
            /// <summary>
            /// 采集能力
            /// </summary>
            public Collect collect { get; set; }

            /// <summary>
            /// 编码能力
            /// </summary>
            public Encode encode { get; set; }

            /// <summary>
            /// 解码能力
            /// </summary>
            public Decode decode { get; set; }
        }


        /// <summary>
        /// Holds the capture capabilities for the A scheme: two local stream sizes, the remote
        /// stream, and desktop sharing. Localsmall, Localbig and Remote carry the same six fields,
        /// while Desktop keeps only a frame value.
        /// </summary>
        public class Collect
        {
            public Localsmall localSmall { get; set; }
            public Localbig localBig { get; set; }
            public Remote remote { get; set; }
            public Desktop desktop { get; set; }
        }
        public class Localsmall
        {
            public string videoFormat { get; set; }
            public int frame { get; set; }
            public int videoSizeWidth { get; set; }
            public int videoSizeHeight { get; set; }
            public int bitRate { get; set; }
            /// <summary>
            /// Every int field in these classes reads 0 when the JSON omits it, so a stored 0
            /// cannot be told apart from a missing value.
            /// </summary>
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
        public class Desktop
        {
            public int frame { get; set; }
        }

        /// <summary>
        /// Holds the encoding side of the A scheme. Remote1 adds capability, fec and dynamicTuning
        /// to the capture fields, and Desktop1 holds a capability string in place of a frame value.
        /// </summary>
        public class Encode
        {
            public Remote1 remote { get; set; }
            public Desktop1 desktop { get; set; }
        }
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
        public class Desktop1
        {
            public string capability { get; set; }
            public int bitRate { get; set; }
            public int gop { get; set; }
        }

        /// <summary>
        /// Holds the decoding side of the A scheme, which covers only the remote stream. Remote2
        /// names its codec field format rather than videoFormat, so it binds a differently named
        /// key.
        /// </summary>
        public class Decode
        {
            public Remote2 remote { get; set; }
        }
        public class Remote2
        {
            public string format { get; set; }
            public int videoSizeWidth { get; set; }
            public int videoSizeHeight { get; set; }
            public int frame { get; set; }
            public int bitRate { get; set; }
        }

        /// <summary>
        /// P2PB参数值
        /// </summary>
        public class P2p_B
        {
            /// <summary>
            /// The B scheme gives each combination its own property: normal or localHD capture,
            /// Large or Small stream, and H265 or H264. That makes eight capture entries, all with
            /// the NormalCollect shape.
            /// </summary>
            public NormalCollect normalCollectLargeH265 { get; set; }
            public NormalCollect normalCollectSmallH265 { get; set; }
            public NormalCollect localHDCollectLargeH265 { get; set; }
            public NormalCollect localHDCollectSmallH265 { get; set; }
            public NormalCollect normalCollectLargeH264 { get; set; }
            public NormalCollect normalCollectSmallH264 { get; set; }
            public NormalCollect localHDCollectLargeH264 { get; set; }
            public NormalCollect localHDCollectSmallH264 { get; set; }
            /// <summary>
            /// Send1, Render1 and decode3 hold only strings. Encode3 mixes mode and format strings
            /// with numeric size, bitrate and frame values.
            /// </summary>
            public Encode3 encodeH265 { get; set; }
            public Encode3 encodeH264 { get; set; }
            public Send1 normalSend { get; set; }
            public Send1 localHDSend { get; set; }
            public Render1 normalRender { get; set; }
            public Render1 localHDRender { get; set; }
            public decode3 decode { get; set; }
        }




        public class decode3
        {
            public string decode { get; set; }
        }
        public class Render1
        {
            public string local { get; set; }
            public string other { get; set; }
        }
        public class Send1
        {
            public string send { get; set; }
        }
        public class Encode3
        {
            public string mode { get; set; }
            public string format { get; set; }
            public int videoSizeWidth { get; set; }
            public int videoSizeHeight { get; set; }
            public int bitRate { get; set; }
            public int frame { get; set; }
        }
        /// <summary>
        /// NormalCollect has the same numeric fields as Localsmall, but keeps the codec under
        /// format rather than videoFormat, so the JSON key decides which class can bind it.
        /// </summary>
        public class NormalCollect
        {
            public string format { get; set; }
            public int videoSizeWidth { get; set; }
            public int videoSizeHeight { get; set; }
            public int bitRate { get; set; }
            public int frame { get; set; }
            public int gop { get; set; }
        }







        /// <summary>
        /// 采集大小流的支持能力分辨率等
        /// </summary>
        public class Collect1
        {
            /// <summary>
            /// Collect1, Encode1 and Decode1 repeat Collect, Encode and Decode field for field,
            /// through numbered copies of their member classes; for example, Localsmall1 matches
            /// Localsmall. A change made to one shape does not carry over to the other.
            /// </summary>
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

        /// <summary>
        /// 编码大小流支持能力编解码速度以及支持动态调整参数
        /// </summary>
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
            /// <summary>
            /// 桌面共享码流
            /// </summary>
            public string capability { get; set; }
            public int bitRate { get; set; }
            public int gop { get; set; }
        }

        /// <summary>
        /// 对端支持编码以及解码最大分辨率
        /// </summary>
        public class Decode1
        {
            public Remote5 remote { get; set; }
        }
        public class Remote5
        {
            public string format { get; set; }
            public int videoSizeWidth { get; set; }
            public int videoSizeHeight { get; set; }
            public int frame { get; set; }
            public int bitRate { get; set; }
        }

        /// <summary>
        /// 更多信息
        /// </summary>
        public class Moreinfo
        {
            /// <summary>
            /// 无线共享状态
            /// 0开始状态，1请求中，共享中
            /// </summary>
            public string shareScreen { get; set; }

            /// <summary>
            /// 是否可以P2P状态
            /// 0代理服务器转发，1P2P可用
            /// </summary>
            public string canP2P { get; set; }

            /// <summary>
            /// 无线共享房间
            /// </summary>
            public string roomID { get; set; }
        }
        /// <summary>
        /// This reads false when the key is missing, since bool defaults to false, so false alone
        /// does not separate a failed reply from one without the flag.
        /// </summary>
        public bool return_code { get; set; }
    }
}
