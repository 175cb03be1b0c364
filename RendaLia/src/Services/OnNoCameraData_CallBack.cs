/*
 * Forwards a no-camera-data notice as CONF_CamErrEventArgs carrying the native reason. The event
 * is published on a new thread, so the callback returns without waiting for subscribers.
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
    class OnNoCameraData_CallBack
    {
        /// <summary>
        /// 当没有摄像头在录制视频、特殊用户无权限收取、连接失败、会议锁定被关闭时通知UI做出信令关闭摄像头的请求
        /// </summary>
        public static OnNoCameraData NoCameraData = (reason) =>
        {

            Thread t = new Thread(() =>
            {
                EventAggregator<CONF_CamErrEventArgs>.Instance.Publish(null, new CONF_CamErrEventArgs { Reason = reason });

            });
            t.Start();


        };
    }
}
