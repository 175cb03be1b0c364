/*
 * Forwards call statistics. The audio and video status strings are read as UTF-16 from their
 * pointers on the calling thread, then a new thread publishes them with the number and session id.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Threading;
using RendaLia.EventHandlers;
using RendaLia.Enums;


namespace RendaLia.Services
{
   class OnGetStats_CallBack
    {
        /// <summary>
        /// 获取统计信息
        /// </summary>
        public static Struct.OnGetStats OnGetStats = (type, number, audioStatus, videoStatus, sessionid) =>
        {
            // Converted before the thread starts, so the worker captures only managed strings and
            // not the pointers.
            string audio = System.Runtime.InteropServices.Marshal.PtrToStringUni(audioStatus);
            string video = System.Runtime.InteropServices.Marshal.PtrToStringUni(videoStatus);

            string num = number;
            Thread t = new Thread(() =>
            {
                EventAggregator<Base_CallWebSpeedEventArg>.Instance.Publish(null, new Base_CallWebSpeedEventArg { VideoInfo = video, AudioInfo = audio, Number = num,SessionId=sessionid});
            });
            t.Start();

        };
    }
}
