/*
 * When the device nodes change, a new thread re-queries the camera, microphone and speaker lists
 * through IxvoVoSDKHelper, in that order, so the callback returns without waiting for the queries.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using Newtonsoft.Json;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Models.Internal;
using RendaLia.Struct;
using RendaLia.Enums;
using RendaLia.Helpers;

namespace RendaLia.Services
{
    public class OnDeviceNodesChanged_CallBack
    {
        public static OnDeviceNodesChanged DeviceNodesChanged = () =>
        {

            Thread t = new Thread(() =>
            {
                IxvoVoSDKHelper.GetCameraDevices();
                IxvoVoSDKHelper.GetMicrophoneDevices();
                IxvoVoSDKHelper.GetSpeakerDevices();
            });
            t.Start();
        };
    }
}
