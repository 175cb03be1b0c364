/*
 * On a refusal notification, clears the stored call data and then publishes
 * CONF_IncomingAcceptByThirdEventArg with IsAccept false, both on a background thread; the source
 * argument is not read.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System.Threading;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnRefuseByOther_CallBack
    {
        public static OnRefuseByOther RefuseByOther = (APP_SOURCE_TYPE source) =>
        {
            Thread t = new Thread(() =>
            {
                // Call data is cleared before the publish, so subscribers run after the reset.
                RendaLiaDAL.ClearCallData();
                EventAggregator<CONF_IncomingAcceptByThirdEventArg>.Instance.Publish(null,
                    new CONF_IncomingAcceptByThirdEventArg() { IsAccept = false});
            });
            t.Start();
        };
    }
}
