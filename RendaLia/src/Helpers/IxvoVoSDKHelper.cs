/*
 * Declares the managed entry points into the native ixvovosdk.dll library. Every method is an
 * extern Cdecl P/Invoke, and most return an IXVOVOError status; SetScreenIndex returns bool and
 * MTalk_GetScreenCount returns int. Three delegate types describe functions the native side calls
 * back into. The class holds no state and adds no managed logic, so call order, threading and
 * buffer ownership are set by the native library; the C# side fixes only how arguments cross the
 * boundary.
 */
using RendaLia.Enums;
using RendaLia.Struct;
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace RendaLia.Helpers
{
    /// <summary>
    /// Holds no instance state. The imports differ in marshaling. Those with CharSet.Unicode pass
    /// strings as UTF-16 wide pointers, and the rest use the DllImport default of ANSI. bool
    /// parameters marshal by default as a 4-byte Win32 BOOL. RoomControl passes its array as a C
    /// array with a separate Count, so Count must equal the array length. EnableScreen's optional b
    /// = true is filled in by the compiler at each call site.
    /// </summary>
    class IxvoVoSDKHelper
    {
        /// <summary>
        /// A bare file name with no directory, so Windows finds it through the normal DLL search
        /// order. P/Invoke binds lazily, so if the file is renamed or missing, each import here
        /// fails with DllNotFoundException on its first call rather than at startup.
        /// </summary>
        const string SDK_DLL_PATH = "ixvovosdk.dll";

        #region 回调委托
        /// <summary>
        /// Call-state callback taken by MTALK_JoinRoom. The attribute sets no CharSet, so number
        /// arrives as an ANSI string, unlike the two Unicode callbacks below. A delegate passed to
        /// native code must stay referenced from managed code for as long as the SDK may call it.
        /// If an inline delegate is dropped, the garbage collector can reclaim it, and a later
        /// native callback then faults the process.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IXVOVOError ONCALL_CALLBACK(CALL_MESSAGE state, MTALK_MEADIATYPE type, string number);

        /// <summary>
        /// Device callback that receives data as UTF-16. The marshaler builds the managed string by
        /// reading up to the terminating null, so data_size and count only reach the handler as
        /// plain ints. The same lifetime rule applies: keep the delegate instance referenced while
        /// the SDK may invoke it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate IXVOVOError ONDEVICE_CALLBACK(DEVICE_TYPE type, string data, int data_size, int count);

        /// <summary>
        /// General message callback keyed by COMMON_MESSAGE, also receiving UTF-16 text. The
        /// handler's IXVOVOError return goes back to the native caller as the enum's underlying
        /// integer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate IXVOVOError ONMESSAGE_CALLBACK(COMMON_MESSAGE type, string data, int data_size);
        #endregion

        #region 导入方法

        /// <summary>
        /// 初始化SDK
        /// </summary>
        /// <param name="ixvovoCall">连接的回调</param>
        /// <param name="sp">支持的协议</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError InitIxvoVoSDK(IxvovoCallBack ixvovoCall, SIGNALING_PROTOCOL sp = SIGNALING_PROTOCOL.PROTOCOL_XMPP);

        /// <summary>
        /// 反初始化SDK
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError UninitIxvoVoSDK();

        /// <summary>
        /// 添加其他回调
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError AddOptionalCallBack(IxvovoOptionalCallBack ixvovoOptionalCallBack);

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="serverName">服务地址</param>
        /// <param name="port">服务端口</param>
        /// <param name="userName">登陆用户名</param>
        /// <param name="password">登陆密码</param>
        /// <param name="client">客户端信息</param>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError Login(string serverName, int port, string userName, string password, ClientVersion client);

        /// <summary>
        /// 登出
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError Logout();

        /// <summary>
        /// 获取服务器配置信息
        /// </summary>
        /// <param name="version">版本</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError GetConfigureInfo(int version);

        /// <summary>
        /// 呼叫
        /// </summary>
        /// <param name="number">号码</param>
        /// <param name="type">通话类型</param>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError Call(string number, IXVOVO_MEDIA_TYPE type);

        /// <summary>
        /// 接听
        /// </summary>
        /// <param name="type">接听类型</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError AnswerCall(MTALK_MEADIATYPE type);

        /// <summary>
        /// 拒绝
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError RejectIncoming();

        /// <summary>
        /// 挂断
        /// </summary>
        /// <param name="type">预留参数</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError HangUp(HANG_UP_TYPE type);

        /// <summary>
        /// 切换为语音
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_SwitchToAudio();

        /// <summary>
        /// 设置用户的出席状态
        /// </summary>
        /// <param name="state">在线状态</param>
        /// <param name="roomId">会议号</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_SetUserState(USER_STATE state, string roomId);

        /// <summary>
        /// 获取P2P会话ID
        /// </summary>
        [DllImport(SDK_DLL_PATH, EntryPoint = "MTALK_GetP2pCallSidW", CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTALK_GetP2pCallSid(IntPtr sid, int size);

        /// <summary>
        /// 加入会议房间
        /// </summary>
        /// <param name="room">房间号</param>
        /// <param name="P2P">是否P2P</param>
        /// <param name="type">加入时添加的媒体类型</param>
        /// <param name="cbCall">会话回调</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTALK_JoinRoom(string room, bool P2P, MTALK_MEADIATYPE type, ONCALL_CALLBACK cbCall);

        /// <summary>
        /// 发送消息给会议房间
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTALK_SendMsgToRoom(string business, string source, string content);

        /// <summary>
        /// 发送自定义信令
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTALK_SendConfereInfo(string action, string roomId, string number, string source, string content);

        /// <summary>
        /// 设置房间Id号
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTALK_SetRoomSessionId(string sid);

        /// <summary>
        /// 分页切换
        /// </summary>
        /// <param name="reqVideoTypeEnum">视频请求类型</param>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError RoomSwitchPage(string sid, RoomReqVideoTypeEnum reqVideoTypeEnum);

        /// <summary>
        /// 邀请其他人
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError Invite(string numbers);

        /// <summary>
        /// 会议员控制
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError RoomControl(RoomControlInfo[] ptr, int Count);

        #region 本地设置相关

        /// <summary>
        /// 视频质量设置
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError SetVideoSenderParam(VideoSenderParam param);

        /// <summary>
        /// 是否开启屏幕共享
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError SendScreen(bool enable);

        /// <summary>
        /// 切换摄像头
        /// </summary>
        /// <param name="type">预留参数</param>
        /// <param name="hwnd">预留参数</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError SwitchCamera(int type, IntPtr hwnd);

        /// <summary>
        /// 获取摄像头
        /// </summary>
        [DllImport(SDK_DLL_PATH, EntryPoint = "MTalk_GetVideoDevicesW", CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_GetVideoDevices(IntPtr deviceNames, int size, ref int deviceCount);
        /// <summary>
        /// Parameterless companion to MTalk_GetVideoDevices above. That wide-character export takes
        /// a caller-supplied unmanaged pointer, its size and a ref count. The caller must allocate
        /// and free that memory, for example with Marshal.AllocHGlobal and FreeHGlobal, and read
        /// the names back from it. This import takes no buffer, so its only managed result is the
        /// status code.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError GetCameraDevices();

        /// <summary>
        /// 获取扬声器设备
        /// </summary>
        [DllImport(SDK_DLL_PATH, EntryPoint = "MTalk_GetAudioSpeakersW", CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_GetAudioSpeakers(IntPtr deviceNames, int size, ref int deviceCount);
        /// <summary>
        /// Same pair as for cameras. MTalk_GetAudioSpeakers fills a caller-owned unmanaged buffer
        /// and sets deviceCount through the ref, while GetSpeakerDevices returns only a status.
        /// SwitchSpeaker below receives a plain int index, and nothing on this side checks its
        /// range.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError GetSpeakerDevices();

        /// <summary>
        /// 切换扬声器
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError SwitchSpeaker(int index);

        /// <summary>
        /// 获取麦克风设备
        /// </summary>
        [DllImport(SDK_DLL_PATH, EntryPoint = "MTalk_GetAudioMicrophonesW", CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_GetAudioMicrophones(IntPtr deviceNames, int size, ref int deviceCount);
        /// <summary>
        /// Microphone version of the same pattern: the W export writes into caller memory sized by
        /// size and reports the count by ref, and this overload has no output beyond the status
        /// code. SwitchMicrophone's index is not range-checked here.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError GetMicrophoneDevices();

        /// <summary>
        /// 切换麦克风
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError SwitchMicrophone(int index);

        /// <summary>
        /// 关闭打开Video
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError EnableVideo(bool enable);

        /// <summary>
        /// 关闭打开麦克风
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError EnableMicrophone(bool enable);

        /// <summary>
        /// 关闭打开扩音器
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError EnableSpeaker(bool enable);

        /// <summary>
        /// 获取通话统计信息
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_GetStatistcs(string number, IntPtr audioStat, int audioSize, IntPtr videoStat, int videoSize);

        /// <summary>
        /// 给对方发送黑屏数据流
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_SetVideoBlack(bool enable);

        /// <summary>
        /// 媒体传输切换
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_MediaChange(int type, int remove_or_recover);

        /// <summary>
        /// 开启屏幕共享
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError EnableScreen(bool enable, IntPtr hwnd, bool collectsound, bool b = true);


        /// <summary>
        /// 暂停屏幕共享
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError PauseScreen(bool enable);

        /// <summary>
        /// 设置第几个屏幕
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetScreenIndex(int index);

        /// <summary>
        /// 获取屏幕个数
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int MTalk_GetScreenCount();

        #endregion

        #region 通讯录相关

        /// <summary>
        /// 更新通讯录
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError UpdateContact(IntPtr cpntact);

        /// <summary>
        /// 获取通讯录
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError GetContact(string contactVer);

        #endregion

        #region 会议相关

        /// <summary>
        /// 添加其他人
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTalk_AddRoomPaticipant(string number, MTALK_MEADIATYPE type);
        #endregion

        /// <summary>
        /// 获取CPU和内存信息
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError MTALK_GetCpuAndMemoryInfo(IntPtr cpuType, int cpuTypeSize, IntPtr cpuFreq, int cpuFreqSize, ref int cpuNumber, ref int memorySize);

        /// <summary>
        /// 加入
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError JoinRoom(IXVOVO_MEDIA_TYPE mEDIA_TYPE, IntPtr ptr);

        /// <summary>
        /// 配置设置
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError ConfigurationSetting(bool openLog);


        /// <summary>
        /// 获取Web的Token
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IXVOVOError GetWebTroken();
        #endregion

        /// <summary>
        /// Role-name constant. As a const, its literal is copied into every use at compile time.
        /// </summary>
        public const string Publisher = "publisher";

        /// <summary>
        /// Companion role-name constant, compiled into callers in the same way as Publisher.
        /// </summary>
        public const string Subscriber = "subscriber";

    }
}
