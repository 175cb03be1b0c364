/*
 * Event data for a login change: a state, an error code and a text reason. All three are plain
 * settable values with no checks.
 */
using System;
using XmppService;

namespace XmppService.EventArgs
{
    public class LoginStateChangedEventArg : System.EventArgs
    {
        /// <summary>
        /// 登录状态
        /// </summary>
        public XmppEnum.LoginStateEnum State
        {
            get;
            set;
        }
        public XmppEnum.LoginErrorEnum Error
        {
            get;
            set;
        }
        /// <summary>
        /// 登录失败原因
        /// </summary>
        public string Reason
        {
            get;
            set;
        }
    }
}
