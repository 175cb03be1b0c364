/*
 * Turns a host request to open a local device into a CONF_HostAskOpenDevice event, published on a
 * new thread with the device type copied from the callback argument.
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
    class OnCmdOpenDevice_CallBack
    {
        public static OnCmdOpenDevice CmdOpenDevice = (devicetype) =>
        {
            IXVOVO_DEVICE_TYPE device = devicetype;
            Thread t = new Thread(() =>
            {
                EventAggregator<CONF_HostAskOpenDevice>.Instance.Publish(null, new CONF_HostAskOpenDevice { DeviceType = device });
            });
            t.Start();
        };
    }
}
