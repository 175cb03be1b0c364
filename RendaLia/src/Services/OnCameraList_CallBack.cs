/*
 * Handles the camera-list callback: a new thread sets RendaLiaDAL.m_is_init_cameras, stores the
 * data as parsed by SubStringService.SubStringByComma in RendaLiaDAL.m_cameras, and publishes a
 * camera Dev_DeviceInfoEventArg with that list.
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
    class OnCameraList_CallBack
    {
        public static OnCameraList CameraList = (data, count) =>
        {
            // The callback returns at once; parsing and publishing run on the worker thread
            // without the caller waiting.
            Thread t = new Thread(() =>
            {
                LogHelper.LogInfo("Begin Load Camera " + data);

                RendaLiaDAL.m_is_init_cameras = true;
                RendaLiaDAL.m_cameras = SubStringService.SubStringByComma(data);
                EventAggregator<Dev_DeviceInfoEventArg>.Instance.Publish(null, new Dev_DeviceInfoEventArg { Type = DeviceTypeEnum.CAMERA, DeviceList = RendaLiaDAL.m_cameras });
            });
            t.Start();
        };
    }
}
