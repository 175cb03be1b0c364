/*
 * Handles device-list notifications for cameras, speakers and microphones. For each of these
 * types, it splits the comma-separated payload into a list, stores the list with an initialized
 * flag in shared static fields, and publishes it as a device info event. As with the message
 * callback, the work runs on a new thread, and success is returned before it finishes. A USB
 * change message clears the three flags, and this callback sets the matching one again.
 */
using System;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Services.IxvoVo;
using RendaLia.Helpers;
using MToolKit.MVVM.Framework;

namespace RendaLia.Services
{
    class OnDevice_CallBack
    {
        //设备变化
        public static IxvoVoSDKHelper.ONDEVICE_CALLBACK _OnDevice_CallBack = (type, data, data_size, count) =>
        {
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                // Any device type other than these three is ignored, and its thread ends without
                // doing anything.
                if (type == DEVICE_TYPE.DEVICE_CAMERA)
                {
                    RendaLiaDAL.m_is_init_cameras = true;
                    RendaLiaDAL.m_cameras = SubStringService.SubStringByComma(data);

                    EventAggregator<Dev_DeviceInfoEventArg>.Instance.Publish(null, new Dev_DeviceInfoEventArg()
                    {
                        Type = DeviceTypeEnum.CAMERA,
                        DeviceList = RendaLiaDAL.m_cameras
                    });
                }
                else if (type == DEVICE_TYPE.DEVICE_SPEAKER)
                {
                    RendaLiaDAL.m_is_init_speakers = true;
                    RendaLiaDAL.m_speakers = SubStringService.SubStringByComma(data);

                    EventAggregator<Dev_DeviceInfoEventArg>.Instance.Publish(null, new Dev_DeviceInfoEventArg()
                    {
                        Type = DeviceTypeEnum.SPEAKER,
                        DeviceList = RendaLiaDAL.m_speakers
                    });
                }
                else if (type == DEVICE_TYPE.DEVICE_MICPHONE)
                {
                    RendaLiaDAL.m_is_init_micphones = true;
                    RendaLiaDAL.m_micphones = SubStringService.SubStringByComma(data);

                    EventAggregator<Dev_DeviceInfoEventArg>.Instance.Publish(null, new Dev_DeviceInfoEventArg()
                    {
                        Type = DeviceTypeEnum.MICROPHONE,
                        DeviceList = RendaLiaDAL.m_micphones
                    });
                }
            });
            t.Start();

            // Returns success at once; the stored device lists update later on the worker thread.
            return Enums.IXVOVOError.IXVOVOError_SUCCESS;
        };
    }
}
