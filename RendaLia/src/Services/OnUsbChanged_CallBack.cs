/*
 * On a USB change of any type, waits half a second on a background thread and then re-queries
 * camera, microphone and speaker devices through IxvoVoSDKHelper; the change type is not
 * inspected, so attach and detach are handled alike.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using System.Threading;
using RendaLia.Helpers;
using MToolkit.Log;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnUsbChanged_CallBack
    {
        public static OnUsbChanged UsbChanged = (USB_CHANGE_TYPE type) =>
        {
            Thread t = new Thread(() =>
            {
                Thread.Sleep(500);
                IxvoVoSDKHelper.GetCameraDevices();
                IxvoVoSDKHelper.GetMicrophoneDevices();
                IxvoVoSDKHelper.GetSpeakerDevices();
            });
            t.Start();
        };
    }
}
