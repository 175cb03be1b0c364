/*
 * Takes no arguments and touches no shared state. Each call starts its own thread that publishes
 * an empty DisableScreenEventArgs, so the callback does not wait for subscribers.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using RendaLia.Enums;

namespace RendaLia.Services
{
    public class OnDisableScreen_CallBack
    {
        /// <summary>
        /// 电脑解锁的时候会收到
        /// </summary>
        public static OnDisableScreen DisableScreen = () =>
        {

            Thread t = new Thread(new ThreadStart(() =>
            {
                EventAggregator<DisableScreenEventArgs>.Instance.Publish(null, new DisableScreenEventArgs());
            }));
            t.Start();
        };
    }
}
