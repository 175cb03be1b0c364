using System;

namespace XmppService.Enum
{
    /// <summary>
    /// Holds the SDK's enums. XMPP_RESULT values start at 0 for success and count up, so their
    /// order must match the native result codes. LOGIN_ERROR and LOGIN_STATE start at 0 for the
    /// none value, so inserting a member shifts every later value.
    /// </summary>
    public class XmppEnum
    {

        #region 通用enum

        /// <summary>
        /// 错误类型
        /// </summary>
        internal enum XMPP_RESULT
        {
            /// <summary>
            /// 成功
            /// </summary>
            XMPP_RESULT_SUCCESS = 0,
            /// <summary>
            /// 未初始化
            /// </summary>
            XMPP_RESULT_UNINITIALIZE,
            /// <summary>
            /// 无效的参数
            /// </summary>
            XMPP_RESULT_INVALID_PARAMETER,
            /// <summary>
            /// 失败
            /// </summary>
            XMPP_RESULT_FAILED,
        }
        
        #endregion

        #region 通用

        #region 登录/注销enum



        /// <summary>
        /// xmpp登录失败的类型枚举
        /// </summary>
        public enum LOGIN_ERROR
        {
            /// <summary>
            /// 没有发生错误异常
            /// </summary>
            ERROR_NONE = 0,
            /// <summary>
            /// 在发送某条xml时发生异常
            /// </summary>
            ERROR_XML,
            /// <summary>
            /// 在处理串流格式信息时发生异常
            /// </summary>
            ERROR_STREAM,
            /// <summary>
            /// 服务器版本和客户端版本不一致
            /// </summary>
            ERROR_VERSION,
            /// <summary>
            /// 登录验证不通过
            /// </summary>
            ERROR_UNAUTHORIZED,
            /// <summary>
            /// 再协商TLS层时出现异常
            /// </summary>
            ERROR_TLS,
            /// <summary>
            /// 用户验证未通过
            /// </summary>
            ERROR_AUTH,
            /// <summary>
            /// 绑定资源未通过
            /// </summary>
            ERROR_BIND,
            /// <summary>
            /// 网络连接已断开
            /// </summary>
            ERROR_CONNECTION_CLOSED,
            /// <summary>
            /// 结束stream:stream
            /// </summary>
            ERROR_DOCUMENT_CLOSED,
            /// <summary>
            /// 连接错误
            /// </summary>
            ERROR_SOCKET,
            /// <summary>
            /// 连接超时，当recvNetworkTimeout>0 and linkTest==NULL and waitTimeout>recvNetworkTimeout 时出现
            /// </summary>
            ERROR_NETWORK_TIMEOUT,
            /// <summary>
            /// 缺少用户或者密码
            /// </summary>
            ERROR_MISSING_USERNAME,
            /// <summary>
            /// 用户名冲突
            /// </summary>
            ERROR_STREAM_CONFLICT,
            /// <summary>
            /// xmpp线程启动失败
            /// </summary>
            ERROR_XMPP_THREAD_NEW_FAILURE,
            /// <summary>
            /// 普通配置下超时时间
            /// </summary>
            ERROR_PING_TIME_OUT,
        }

        /// <summary>
        /// xmpp登录的状态枚举
        /// </summary>
        public enum LOGIN_STATE
        {
            /// <summary>
            /// 无
            /// </summary>
            STATE_NONE = 0,
            /// <summary>
            /// 开始
            /// </summary>
            STATE_START,
            /// <summary>
            /// 打开中
            /// </summary>
            STATE_OPENING,
            /// <summary>
            /// 已打开
            /// </summary>
            STATE_OPEN,
            /// <summary>
            /// 已关闭
            /// </summary>
            STATE_CLOSED,
        }
        #endregion

        #region 联系人操作enum

        /// <summary>
        /// 联系人类型
        /// </summary>
        enum USER_TYPE
        {
            /// <summary>
            /// 自己
            /// </summary>
            USER_OWN,
            /// <summary>
            /// 其他
            /// </summary>
            USER_OTHER,
        }


        /// <summary>
        /// 修改类型
        /// </summary>
        public enum ContactChangeType
        {
            /// <summary>
            /// 添加
            /// </summary>
            Add,
            /// <summary>
            /// 修改
            /// </summary>
            Update,
            /// <summary>
            /// 删除
            /// </summary>
            Delete,
        }

        #endregion
        #endregion

    }

}
