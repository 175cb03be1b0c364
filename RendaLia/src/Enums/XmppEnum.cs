namespace RendaLia.Enums
{
    /// <summary>
    /// Holds the XMPP-related enums. LOGIN_ERROR, LOGIN_STATE, XMPP_RESULT and RESOURCE_TYPE give
    /// every member an explicit number. Reordering their members therefore leaves the values
    /// unchanged, but changing a number changes what an integer cast yields. ContactChangeType has
    /// implicit values 0 to 2 that follow declaration order, so inserting a member shifts the later
    /// ones. ERROR_NONE is 0, which is the default for a newly created LoginStateChangedEventArg;
    /// an arg whose Error was never set reads as no error. STATE_CLOSED covers disconnection both
    /// before and after login, so a closed state alone does not tell whether login ever succeeded.
    /// Look at Error, and at the states that came before, to distinguish the two. XMPP_RESULT and
    /// RESOURCE_TYPE are internal and cannot be used outside this assembly.
    /// </summary>
    public class XmppEnum
    {
        /// <summary>
        /// 登录错误枚举
        /// </summary>
        public enum LOGIN_ERROR
        {
            /// <summary>
            /// 没有错误
            /// </summary>
            ERROR_NONE = 0,
            /// <summary>
            /// XML解析错误
            /// </summary>
            ERROR_XML = 1,
            /// <summary>
            /// xmpp流错误
            /// </summary>
            ERROR_STREAM = 2,
            /// <summary>
            /// xmpp版本错误
            /// </summary>
            ERROR_VERSION = 3,
            /// <summary>
            /// 未授权错误
            /// </summary>
            ERROR_UNAUTHORIZED = 4,
            /// <summary>
            /// TLS协商错误
            /// </summary>
            ERROR_TLS = 5,
            /// <summary>
            /// 服务器身份验证错误
            /// </summary>
            ERROR_AUTH = 6,
            /// <summary>
            /// 资源绑定错误
            /// </summary>
            ERROR_BIND = 7,
            /// <summary>
            /// 连接断开
            /// </summary>
            ERROR_CONNECTION_CLOSED = 8,
            /// <summary>
            /// 文件结尾错误
            /// </summary>
            ERROR_DOCUMENT_CLOSED = 9,
            /// <summary>
            /// 套接字错误
            /// </summary>
            ERROR_SOCKET = 10,
            /// <summary>
            /// 网络超时
            /// </summary>
            ERROR_NETWORK_TIMEOUT = 11,
            /// <summary>
            /// 缺少用户名 
            /// </summary>
            ERROR_MISSING_USERNAME = 12,
            /// <summary>
            /// TCP连接数异常
            /// </summary>
            ERROR_STREAM_CONFLICT = 13,
            /// <summary>
            /// 线程初始化失败
            /// </summary>
            ERROR_XMPP_THREAD_NEW_FAILURE = 14,
            /// <summary>
            /// Ping超时
            /// </summary>
            ERROR_PING_TIME_OUT = 15
        }

        /// <summary>
        /// 登录状态
        /// </summary>
        public enum LOGIN_STATE
        {
            /// <summary>
            /// 初始状态
            /// </summary>
            STATE_NONE = 0,
            /// <summary>
            /// 开始
            /// </summary>
            STATE_START = 1,
            /// <summary>
            /// 正在打开
            /// </summary>
            STATE_OPENING = 2,
            /// <summary>
            /// 已登录
            /// </summary>
            STATE_OPEN = 3,
            /// <summary>
            /// 断开（登录前或登录后）
            /// </summary>
            STATE_CLOSED = 4,
        }

        /// <summary>
        /// 联系人变更类型
        /// </summary>
        public enum ContactChangeType
        {
            /// <summary>
            /// 新增
            /// </summary>
            Add,
            /// <summary>
            /// 更新
            /// </summary>
            Update,
            /// <summary>
            /// 删除
            /// </summary>
            Delete
        }

        /// <summary>
        /// xmpp API返回结果枚举
        /// </summary>
        internal enum XMPP_RESULT
        {
            /// <summary>
            /// 成功
            /// </summary>
            XMPP_RESULT_SUCCESS = 0,
            /// <summary>
            /// xmpp未初始化
            /// </summary>
            XMPP_RESULT_UNINITIALIZE = 1,
            /// <summary>
            /// 参数不合法
            /// </summary>
            XMPP_RESULT_INVALID_PARAMETER = 2,
            /// <summary>
            /// API操作失败
            /// </summary>
            XMPP_RESULT_FAILED = 3
        }

        /// <summary>
        /// 设备类型枚举
        /// </summary>
        internal enum RESOURCE_TYPE
        {
            /// <summary>
            ///  window PC
            /// </summary>
            RESOURCE_WINDOWS_PC = 0,
            /// <summary>
            ///  机顶盒
            /// </summary>
            RESOURCE_STB = 1,
            /// <summary>
            /// TV 盒子
            /// </summary>
            RESOURCE_ANDROID_TV = 2,
            /// <summary>
            /// 安卓手机
            /// </summary>
            RESOURCE_ANDROID_PHONE = 3,
            /// <summary>
            /// 苹果手机
            /// </summary>
            RESOURCE_IOS = 4
        }

        /// <summary>
        ///  消息发送类型枚举
        /// </summary>
        private enum USER_TYPE
        {
            /// <summary>
            ///  自有消息
            /// </summary>
            USER_OWN = 0,
            /// <summary>
            /// 其他人消息
            /// </summary>
            USER_OTHER = 1
        }
    }
}
