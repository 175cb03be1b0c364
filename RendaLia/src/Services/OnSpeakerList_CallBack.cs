/*
 * On a speaker-list notification, splits the data with SubStringByComma, stores the result in
 * m_speakers, marks speakers as loaded, and publishes a SPEAKER device event, all on a background
 * thread; the count argument is not read.
 */
using System;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using Newtonsoft.Json;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System.Threading;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnSpeakerList_CallBack
    {
        public static OnSpeakerList OnSpeakerList = (string data, int count) =>
        {
            Thread t = new Thread(() =>
            {
                LogHelper.LogInfo("Begin Load Speaker " + data);
                RendaLiaDAL.m_is_init_speakers = true;
                RendaLiaDAL.m_speakers = SubStringService.SubStringByComma(data);
                // DeviceList is given the value just stored in m_speakers.
                EventAggregator<Dev_DeviceInfoEventArg>.Instance.Publish(null,
                    new Dev_DeviceInfoEventArg() { Type = DeviceTypeEnum.SPEAKER, DeviceList = RendaLiaDAL.m_speakers});
            });
            t.Start();
        };
    }
}
