/*
 * Reacts to the host muting or unmuting everyone in the conference, doing the work on a new
 * thread. Muting turns off the local microphone, tells the user with a closed-mic message and
 * marks every member muted. Unmuting only publishes a host request to open the microphone and
 * leaves the device as it is.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Threading;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;

namespace RendaLia.Services
{
    class OnAllMuteChanged_CallBack
    {
        public static OnAllMuteChanged AllMuteChanged = new OnAllMuteChanged((mute) =>
        {
            bool isMute = mute;
            Thread thread = new Thread(() =>
            {
                if (isMute)
                {
                    RendaLia.Dev_SetDeviceEnable(DeviceTypeEnum.MICROPHONE, false);

                    EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null, new CONF_RoomMessageEventArg()
                    {
                        Number = RendaLiaDAL.m_number,
                        MessageEnum = RoomMessageEnum.BE_CLOSE_MIC
                    });

                    RendaLiaDAL.AllMute(isMute);
                }
                else
                {

                    // The microphone stays off here; receivers of this request decide whether to
                    // turn it back on.
                    EventAggregator<CONF_HostAskOpenDevice>.Instance.Publish(null, new CONF_HostAskOpenDevice()
                    {
                        DeviceType = IXVOVO_DEVICE_TYPE.IXVOVO_DEVICE_MICPHONE
                    });
                }
            });
            thread.Start();
        });
    }
}
