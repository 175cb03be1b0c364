/*
 * Forwards the native call-peer notice as a Base_OnCallPeerEventArg carrying number, user name and
 * nick, publishing it on a new thread so the callback returns without waiting for handlers.
 */
using MToolKit.MVVM.Framework;
using System.Threading;
using RendaLia.EventHandlers;
using RendaLia.Struct;

namespace RendaLia.Services
{
    class OnCallPeer_CallBack
    {
        public static OnCallPeer onCallPeer = new OnCallPeer((username, nick, number) =>
        {
            string _username = username;
            string _nick = nick;
            string _number = number;

            #region 需执行的操作
            Thread action = new Thread(() =>
            {
                EventAggregator<Base_OnCallPeerEventArg>.Instance.Publish(null, new Base_OnCallPeerEventArg()
                {
                    Number = number,
                    UserName = username,
                    Nick = nick
                });
            });
            #endregion

            action.Start();
        });
    }
}
