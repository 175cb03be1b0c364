/*
 * Handles the notice that an incoming call was accepted elsewhere: on a new thread it wipes the
 * call and conference state and publishes an accepted event, so the native callback returns at
 * once.
 */
using MToolKit.MVVM.Framework;
using System.Threading;
using RendaLia.EventHandlers;
using RendaLia.Struct;

namespace RendaLia.Services
{
    class OnAcceptByOther_CallBack
    {
        public static OnAcceptByOther AcceptByOther = new OnAcceptByOther((source) =>
        {
            Thread thread = new Thread(() =>
            {
                RendaLiaDAL.ClearCallData();

                EventAggregator<CONF_IncomingAcceptByThirdEventArg>.Instance.Publish(null, new CONF_IncomingAcceptByThirdEventArg()
                {
                    IsAccept = true
                });
            });
            thread.Start();
        });
    }
}
