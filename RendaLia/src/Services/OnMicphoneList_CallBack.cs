/*
 * Handles the microphone-list callback in the same way as the camera list. A new thread sets
 * m_is_init_micphones, stores the data parsed by SubStringByComma in RendaLiaDAL.m_micphones, and
 * publishes a microphone Dev_DeviceInfoEventArg.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using RendaLia.Enums;


namespace RendaLia.Services
{
    class OnMicphoneList_CallBack
    {
        public static OnMicphoneList MicphoneList = (data, count) =>
        {
            // The callback returns at once; parsing and publishing run on the worker thread.
            Thread t = new Thread(() =>
            {
                LogHelper.LogInfo("Begin Load Micphone " + data);
                RendaLiaDAL.m_is_init_micphones = true;
                RendaLiaDAL.m_micphones = SubStringService.SubStringByComma(data);
                EventAggregator<Dev_DeviceInfoEventArg>.Instance.Publish(null, new Dev_DeviceInfoEventArg { Type = DeviceTypeEnum.MICROPHONE, DeviceList = RendaLiaDAL.m_micphones });
            });
            t.Start();

        };
    }
}
