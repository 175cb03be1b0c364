using MToolKit.MVVM.Framework;

namespace RendaLia.Enums
{
    /// <summary>
    /// LOGIN and LOGOUT have no explicit value and follow on as 5 and 6.
    /// </summary>
    public enum LOGIN_STATE
    {
        //用户名为空
        NONE_NAME = 0,
        //密码为空
        NONE_PWD = 1,
        //登录成功
        LOGININ = 2,
        //未授权
        UNAUTHORIZED = 3,
        //网络未连接
        CONNECTION_CLOSED = 4,
        //正在登录
        LOGIN,
        //正在退出
        LOGOUT
    };
}
