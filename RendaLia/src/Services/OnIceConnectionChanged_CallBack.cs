/*
 * Reacts to ICE connection state changes on a new thread. A network disconnect publishes
 * Base_ConectCloseEventArg, and a return to connected resets the video sender strategy. Other
 * states do nothing.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using Newtonsoft.Json;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Struct;
using RendaLia.Enums;
using RendaLia.Helpers;


namespace RendaLia.Services
{
    class OnIceConnectionChanged_CallBack
    {
        public static OnIceConnectionChanged IceConnectionChanged = (status) =>
        {
            ICE_CONNECTION_STATE list = status;
            Thread t = new Thread(() =>
            {

                // The two checks are separate ifs on one value, so at most one of them runs.
                if (list == ICE_CONNECTION_STATE.ICE_CONNECTION_NETWORK_DISCONNECTED)//网络断开
                {

                    EventAggregator<Base_ConectCloseEventArg>.Instance.Publish(null, new Base_ConectCloseEventArg());
                }

                if (list == ICE_CONNECTION_STATE.ICE_CONNECTION_CONNECTED)//网络恢复
                {
                    // VIDEO_SENDER_MAINTAIN_FRAMERATE is applied each time the state reaches
                    // connected.
                    VideoSenderParam param = new VideoSenderParam { sstrategy = VIDEO_SENDER_STRATEGY.VIDEO_SENDER_MAINTAIN_FRAMERATE };
                    IxvoVoSDKHelper.SetVideoSenderParam(param);//恢复的时候将值设为丢帧不丢分辨率
                }

            });
            t.Start();
        };
    }
}
