/*
 * Message types for a JSON exchange between a thin screen-share client and a service. Incoming
 * events share BaseMessage and differ by payload: a list of receiver devices, touch data or error
 * text. Request classes start, stop, switch, mute and show dialogs during a share. Each request
 * fixes its Event name in a get-only property, so serialisation writes the constant and nothing
 * can change it. Where the wire carries a string choice, a JsonIgnore property maps it to and from
 * an enum, and unknown text falls back to a default.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace CallService.Model
{
    /// <summary>
    /// 接受端设备信息
    /// </summary>
    public class SinkDevice
    {
        /// <summary>
        /// IP地址
        /// </summary>
        [JsonProperty("ip")]
        public string Address { get; set; }

        /// <summary>
        /// 端口号
        /// </summary>
        [JsonProperty("port")]
        public int Port { get; set; }

        /// <summary>
        /// 标识符（raspi序列号）
        /// </summary>
        [JsonProperty("num")]
        public string Identifier { get; set; }

        /// <summary>
        /// 昵称（设备名称）
        /// </summary>
        [JsonProperty("nick")]
        public string Nickname { get; set; }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public SinkDevice() { }

        /// <summary>
        /// 从字符串解析（格式："ip:port|identifier"）
        /// </summary>
        public SinkDevice(string fullAddress)
        {
            // A null fullAddress throws NullReferenceException. Unless the split gives exactly two
            // parts, every property keeps its default. For example, "h:8080|n1" gives Address "h",
            // Port 8080 and Identifier "n1".
            var parts = fullAddress.Split('|');
            if (parts.Length == 2)
            {
                var hostPort = parts[0].Split(':');
                // An address with more or fewer than one colon, such as an IPv6 literal, skips
                // this block. Address then stays null and Port 0, while Identifier is still set.
                if (hostPort.Length == 2)
                {
                    Address = hostPort[0];
                    // int.Parse throws FormatException for a non-numeric port and
                    // OverflowException for one outside int range. Neither is caught here.
                    Port = int.Parse(hostPort[1]);
                }
                Identifier = parts[1];
            }
        }

        /// <summary>
        /// The string constructor never fills Nickname, so devices built that way print it empty.
        /// </summary>
        public override string ToString()
        {
            return $"SinkDevice[Address={Address}, Port={Port}, Identifier={Identifier}, Nickname={Nickname}]";
        }
    }

    /// <summary>
    /// 触控内容
    /// 使用JsonProperty特性支持PascalCase和camelCase序列化
    /// </summary>
    public class TouchContent
    {
        /// <summary>
        /// 触控动作：MOUSE_DOWN/MOUSE_UP/SLIDE/MULTI_TOUCH等
        /// </summary>
        [JsonProperty("Action")]
        public int Action { get; set; }

        /// <summary>
        /// 序列号（用于SLIDE/MULTI_TOUCH）
        /// </summary>
        [JsonProperty("Seq")]
        public int Seq { get; set; }

        /// <summary>
        /// X坐标（service已转换为接受端屏幕坐标）
        /// </summary>
        [JsonProperty("X")]
        public int X { get; set; }

        /// <summary>
        /// Y坐标（service已转换为接受端屏幕坐标）
        /// </summary>
        [JsonProperty("Y")]
        public int Y { get; set; }

        /// <summary>
        /// 接受端宽度
        /// </summary>
        [JsonProperty("Width")]
        public int Width { get; set; }

        /// <summary>
        /// 接受端高度
        /// </summary>
        [JsonProperty("Height")]
        public int Height { get; set; }

        /// <summary>
        /// 时间戳（字符串格式）
        /// </summary>
        [JsonProperty("Time")]
        public string Time { get; set; } = string.Empty;

        /// <summary>
        /// Seq and Time are left out, so two slide events that differ only in sequence print the
        /// same.
        /// </summary>
        public override string ToString()
        {
            return $"Action={Action}, Pos=({X},{Y}), Size={Width}x{Height}";
        }
    }

    /// <summary>
    /// 基础消息类
    /// </summary>
    public class BaseMessage
    {
        /// <summary>
        /// Event stays a raw string so that unrecognised names still deserialise; an enum property
        /// would make Newtonsoft throw on unknown text.
        /// </summary>
        [JsonProperty("Event")]
        public string Event { get; set; }  // 使用string而非enum

        /// <summary>
        /// 便捷属性：转换为EventType枚举
        /// </summary>
        [JsonIgnore]
        public EventType EventType
        {
            get
            {
                // Exact, case-sensitive match on three names. Any other value, including null,
                // yields Unknown.
                return Event switch
                {
                    "UpdateSink" => EventType.UpdateSink,
                    "ConnectionError" => EventType.ConnectionError,
                    "ShareError" => EventType.ShareError,
                    _ => EventType.Unknown
                };
            }
        }

        public override string ToString()
        {
            return $"BaseMessage[Event={Event}, EventType={EventType}]";
        }
    }

    /// <summary>
    /// UpdateSink事件（设备列表更新）
    /// </summary>
    public class UpdateSinkMessage : BaseMessage
    {
        /// <summary>
        /// Starts as an empty list, but an explicit null in the JSON replaces it with null, which
        /// ToString guards against.
        /// </summary>
        [JsonProperty("Sinks")]
        public List<SinkDevice> Sinks { get; set; } = new List<SinkDevice>();

        public override string ToString()
        {
            // For a null or empty list this prints SinkCount=0 and an empty Devices part.
            string devicesStr = string.Join("; ", (Sinks ?? new List<SinkDevice>()).Select(d => d.ToString()));
            return $"UpdateSinkMessage[Event={Event}, SinkCount={Sinks?.Count ?? 0}, Devices={devicesStr}]";
        }
    }

    /// <summary>
    /// Touch事件（触控数据）
    /// </summary>
    public class TouchControlMessage : BaseMessage
    {
        /// <summary>
        /// Pre-created so that Content is non-null when the key is absent. An explicit JSON null
        /// still sets it to null, and ToString then prints an empty part.
        /// </summary>
        [JsonProperty("Content")]
        public TouchContent Content { get; set; } = new TouchContent();

        public override string ToString()
        {
            return $"TouchControlMessage[Event={Event}, {Content}]";
        }
    }

    /// <summary>
    /// Error事件（错误信息）
    /// </summary>
    public class ErrorMessage : BaseMessage
    {
        /// <summary>
        /// Defaults to empty text when the key is absent.
        /// </summary>
        [JsonProperty("Info")]
        public string Info { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"ErrorMessage[Event={Event}, Info={Info}]";
        }
    }

    /// <summary>
    /// StartScreenShare请求（C瘦客户端→service）
    /// service会自动补全配置字段
    /// </summary>
    public class StartScreenShareRequest
    {
        /// <summary>
        /// Get-only, so Newtonsoft always writes StartScreenShare and never sets it on read.
        /// </summary>
        [JsonProperty("Event")]
        public string Event { get; } = "StartScreenShare";

        // ==================== C客户端字段 ====================

        /// <summary>
        /// 接受端标识符（从UpdateSink事件获得）
        /// </summary>
        [JsonProperty("Sink")]
        public string Sink { get; set; } = string.Empty;

        /// <summary>
        /// 截屏平台窗口ID（必须）
        /// </summary>
        [JsonProperty("WindowId")]
        public ulong WindowId { get; set; } = 0;

        /// <summary>
        /// 接收端显示的窗口标签
        /// </summary>
        [JsonProperty("ScreenName")]
        public string ScreenName { get; set; } = string.Empty;

        /// <summary>
        /// 该客户端点击分享后是否显示渲染配置弹框
        /// </summary>
        [JsonProperty("ShowRenderDialog")]
        public bool ShowRenderDialog { get; set; } = false;
        // ==================== service自动补全字段 ====================

        /// <summary>
        /// RaspberryPi专属：视频编码器类型
        /// 可选值: "Intel", "X264", "X264_165", "X264_CRF"
        /// 注意：RaspberryPi专属，若接收端为Android等设备，该字段被service忽略
        /// </summary>
        [JsonProperty("VideoCodec")]
        public string VideoCodec { get; set; } = "X264";  // service自动补全（必须为字符串）

        /// <summary>
        /// RaspberryPi专属：视频编码分辨率策略类型 
        /// 可选值: "FixedResolution" 按接受端分辨率来定分辨率,或
        /// "LimitResolution"  编码分辨率取小于等于接受端分辨率的档位
        /// 默认值: "LimitResolution"  
        /// 注意：若接收端为Android等设备，该字段被service忽略
        /// </summary>
        [JsonProperty("ResolutionMode")]
        public string ResolutionMode { get; set; } = "LimitResolution";

        /// <summary>
        /// RaspberryPi专属：编码分辨率
        /// 该值跟分辨率策略配合使用
        /// 注意：RaspberryPi专属，若接收端为Android等设备，该字段被service忽略
        /// </summary>
        [JsonProperty("EncodeResolution")]
        public int EncodeResolution { get; set; } = 1080;

        /// <summary>
        /// RaspberryPi专属：屏幕截屏API类型
        /// 可选值: "DirectX", "GDI"
        /// 注意：RaspberryPi专属，若接收端为Android等设备，该字段被service忽略
        /// </summary>
        [JsonProperty("ScreenAPI")]
        public string ScreenAPI { get; set; } = "DirectX";

        /// <summary>
        /// RaspberryPi专属：是否使用TCP连接接受端
        /// true: 通过TCP连接
        /// false: 通过UDP连接
        /// 注意：RaspberryPi专属，若接收端为Android等设备，该字段被service忽略
        /// </summary>
        [JsonProperty("UseTCP")]
        public bool UseTCP { get; set; } = false;

        /// <summary>
        /// RaspberryPi专属：x264 CRF 值
        /// 注意：RaspberryPi专属，若接收端为Android等设备，该字段被service忽略
        /// </summary>       
        [JsonProperty("X264CRF")]
        public int X264CRF { get; set; } = 26;
        /// <summary>
        /// RaspberryPi专属：是否开启音频
        /// true: 开启
        /// false: 关闭
        /// 注意：RaspberryPi专属，若接收端为Android等设备，该字段被service忽略
        /// </summary>
        [JsonProperty("AudioEnable")]
        public bool AudioEnable { get; set; } = false;

        /// <summary>
        /// RaspberryPi专属：IxvoVo结点号（可选）
        /// 注意：RaspberryPi专属，若接收端为Android等设备，该字段被service忽略
        /// </summary>
        [JsonProperty("IxvoVoNum")]
        public string IxvoVoNum { get; set; } = string.Empty;

        /// <summary>
        /// RaspberryPi专属：接受端终端账号的jid（可选）
        /// 注意：RaspberryPi专属，若接收端为Android等设备，该字段被service忽略
        /// </summary>
        [JsonProperty("OwnJid")]
        public string OwnJid { get; set; } = string.Empty;

        /// <summary>
        /// For example, VideoCodec "x264" or "Foo" reads as X264, because only the exact strings
        /// Intel, X264_165 and X264_CRF match. Setting any other enum value writes "X264".
        /// </summary>
        [JsonIgnore]
        public VideoCodecType VideoCodecType
        {
            get => VideoCodec switch
            {
                "Intel" => VideoCodecType.Intel,
                "X264_165" => VideoCodecType.X264_165,
                "X264_CRF" => VideoCodecType.X264_CRF,
                _ => VideoCodecType.X264
            };
            set => VideoCodec = value switch
            {
                VideoCodecType.Intel => "Intel",
                VideoCodecType.X264_165 => "X264_165",
                VideoCodecType.X264_CRF => "X264_CRF",
                _ => "X264"
            };
        }

        /// <summary>
        /// Only the exact text FixedResolution selects that mode. Everything else, null included,
        /// reads as LimitResolution, which round-trips to the default string.
        /// </summary>
        [JsonIgnore]
        public ResolutionModeType ResolutionModeType
        {
            get => ResolutionMode switch
            {
                "FixedResolution" => ResolutionModeType.FixedResolution,
                _ => ResolutionModeType.LimitResolution
            };
            set => ResolutionMode = value switch
            {
                ResolutionModeType.FixedResolution => "FixedResolution",
                _ => "LimitResolution"
            };
        }

        /// <summary>
        /// Only the exact text GDI maps to GDI. Any other string reads as DirectX, matching the
        /// default of ScreenAPI.
        /// </summary>
        [JsonIgnore]
        public ScreenApiType ScreenApiType
        {
            get => ScreenAPI switch
            {
                "GDI" => ScreenApiType.GDI,
                _ => ScreenApiType.DirectX
            };
            set => ScreenAPI = value switch
            {
                ScreenApiType.GDI => "GDI",
                _ => "DirectX"
            };
        }

        /// <summary>
        /// Logs the enum views rather than the raw strings, so a VideoCodec of "Foo" appears as
        /// X264. ScreenName, ShowRenderDialog and ResolutionMode are left out.
        /// </summary>
        public override string ToString()
        {
            return $"StartScreenShareRequest[Sink={Sink}, WindowId={WindowId}, " +
                   $"VideoCodec={VideoCodecType}, Resolution={EncodeResolution}P, " +
                   $"ScreenAPI={ScreenApiType}, UseTCP={UseTCP}, X264CRF={X264CRF}, " +
                   $"AudioEnable={AudioEnable}, IxvoVoNum={IxvoVoNum}, OwnJid={OwnJid}]";
        }
    }

    /// <summary>
    /// StopScreenShare请求
    /// </summary>
    public class StopScreenShareRequest
    {
        /// <summary>
        /// Carries no payload, so its serialised form holds only the Event key.
        /// </summary>
        [JsonProperty("Event")]
        public string Event { get; } = "StopScreenShare";

        public override string ToString()
        {
            return $"StopScreenShareRequest";
        }
    }

    /// <summary>
    /// NewShare请求（窗口切换）
    /// 用于在共享过程中切换共享窗口
    /// </summary>
    public class NewShareRequest
    {
        /// <summary>
        /// Switches the shared window during a share. WindowId is 0 unless set, and ScreenName may
        /// stay empty.
        /// </summary>
        [JsonProperty("Event")]
        public string Event { get; } = "NewShare";

        /// <summary>
        /// 窗口ID
        /// </summary>
        [JsonProperty("WindowId")]
        public ulong WindowId { get; set; }

        /// <summary>
        /// 显示名称（可选）
        /// </summary>
        [JsonProperty("ScreenName")]
        public string ScreenName { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"NewShareRequest[WindowId={WindowId}, ScreenName={ScreenName}]";
        }
    }

    /// <summary>
    /// AudioVideoEnable请求
    /// </summary>
    public class AudioVideoEnableRequest
    {
        [JsonProperty("Event")]
        public string Event { get; } = "AudioVideoEnable";

        /// <summary>
        /// 是否开启
        /// </summary>
        [JsonProperty("Enable")]
        public bool Enable { get; set; } = false;

        /// <summary>
        /// 类型: "Audio", "Video", "All"
        /// </summary>
        [JsonProperty("Type")]
        public string Type { get; set; } = "All";

        /// <summary>
        /// The getter falls back to All for any text other than Audio or Video, null included.
        /// </summary>
        [JsonIgnore]
        public AudioVideoEnableType AudioVideoEnableType
        {
            get => Type switch
            {
                "Audio" => AudioVideoEnableType.Audio,
                "Video" => AudioVideoEnableType.Video,
                "All" => AudioVideoEnableType.All,
                _ => AudioVideoEnableType.All
            };
            set => Type = value switch
            {
                AudioVideoEnableType.Audio => "Audio",
                AudioVideoEnableType.Video => "Video",
                AudioVideoEnableType.All => "All",
                _ => "X264"
            };
        }
        /// <summary>
        /// Prints the raw Type string, not the enum view.
        /// </summary>
        public override string ToString()
        {
            return $"AudioVideoEnableRequest[Type={Type}, Enable={Enable}]";
        }
    }

    /// <summary>
    /// ShowRenderDialog请求 用于在共享过程中 显示或关闭接受端的渲染弹框
    /// </summary>
    public class ShowRenderDialogRequest
    {
        /// <summary>
        /// Get-only like the other requests. Show has no initialiser, so a request built without
        /// setting it serialises Show as false.
        /// </summary>
        [JsonProperty("Event")]
        public string Event { get; } = "ShowRenderDialog";

        [JsonProperty("Show")]
        public bool Show { get; set; }

        public override string ToString()
        {
            return $"ShowRenderDialogRequest[Show={Show}]";
        }
    }
}
