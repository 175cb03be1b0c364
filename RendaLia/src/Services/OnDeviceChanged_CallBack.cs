/*
 * Applies device on/off changes reported by the native layer. The pointer is marshalled into an
 * IxvovoDeviceChanged, and its comma-separated numbers are handled one by one on the calling
 * thread. In a conference, each known member's camera, microphone or speaker flag is set and
 * events are published. Outside a conference, a P2P media-change event is built from coded
 * strings.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Models.Internal;
using RendaLia.Struct;
using RendaLia.Enums;
using RendaLia.Helpers;

namespace RendaLia.Services
{
    class OnDeviceChanged_CallBack
    {
        public static OnDeviceChanged DeviceChanged = (chglist, count) =>
        {
            // No worker thread is used here, so every subscriber below runs before the callback
            // returns.
            IxvovoDeviceChanged device = (IxvovoDeviceChanged)Marshal.PtrToStructure(chglist, typeof(IxvovoDeviceChanged));//传递过来的结构
            // Example: numbers "1001,1002" gives two iterations, each with its own lookup and
            // events.
            string[] Arraynumber = device.numbers.Split(',');

            for (int i = 0; i < Arraynumber.Length; i++)
            {
                string number = Arraynumber[i];
                // The join-room callback sets m_is_confere to true; it chooses between the
                // conference and P2P paths for every number.
                if (RendaLiaDAL.m_is_confere)
                {

                    //会议设备启用状态开关，会议页面开启关闭摄像头，麦克风回调
                    RoomMemberInfoModel model = RendaLiaDAL.FindRoomMemberInfoModel((x) => x.Number == number);

                    // A number with no member model is skipped with no event and no member-info
                    // send.
                    if (model != null)
                    {

                        if (device.type == IXVOVO_DEVICE_TYPE.IXVOVO_DEVICE_CAMERA)
                        {

                            // The flag stores the inverse: enable false means the video is closed.
                            model.IsCloseVideo = !device.enable;

                            // Opening publishes a device-open event; closing publishes a
                            // BE_CLOSE_CAM room message instead.
                            if (device.enable)
                            {
                                EventAggregator<CONF_DeviceBeOpenEventArg>.Instance.Publish(null, new CONF_DeviceBeOpenEventArg { Number = number, type = DEVICE_TYPE.DEVICE_CAMERA, Enable = true });
                            }
                            else
                            {
                                EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null, new CONF_RoomMessageEventArg { Number = number, MessageEnum = RoomMessageEnum.BE_CLOSE_CAM });
                            }

                        }
                        if (device.type == IXVOVO_DEVICE_TYPE.IXVOVO_DEVICE_MICPHONE)
                        {
                            model.IsCloseMic = !device.enable;

                            if (device.enable)
                            {
                                EventAggregator<CONF_DeviceBeOpenEventArg>.Instance.Publish(null, new CONF_DeviceBeOpenEventArg { Number = number, type = DEVICE_TYPE.DEVICE_MICPHONE, Enable = true });
                            }
                            else
                            {
                                EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null, new CONF_RoomMessageEventArg { Number = number, MessageEnum = RoomMessageEnum.BE_CLOSE_MIC });
                            }

                        }
                        // Speaker changes only update the flag; no event is published for them.
                        if (device.type == IXVOVO_DEVICE_TYPE.IXVOVO_DEVICE_SPEAKER)
                        {
                            model.IsCloseSpeaker = !device.enable;

                        }

                        // Sent once per matched number, so two matched numbers send member info
                        // twice.
                        RendaLiaDAL.SendCONFMemberInfo(true);

                    }



                }
                else
                {
                    // p2p页面开启关闭摄像头，麦克风回调
                    string Camera = string.Empty;
                    // Device types map to codes: camera "1", microphone "0", speaker "2"; any
                    // other type leaves Camera empty.
                    if (device.type == IXVOVO_DEVICE_TYPE.IXVOVO_DEVICE_CAMERA)
                    {
                        Camera = "1";
                    }
                    if (device.type == IXVOVO_DEVICE_TYPE.IXVOVO_DEVICE_MICPHONE)
                    {
                        Camera = "0";
                    }
                    if (device.type == IXVOVO_DEVICE_TYPE.IXVOVO_DEVICE_SPEAKER)
                    {
                        Camera = "2";
                    }

                    // Enable is encoded as "1" or "0"; for example, a disabled camera builds the
                    // model from ("1", "0").
                    OnMessageCB_CallMediaChangeModel model = new OnMessageCB_CallMediaChangeModel(Camera, device.enable ? "1" : "0");
                    EventAggregator<P2P_DeviceChangedByOtherEventArg>.Instance.Publish(null, model.GetP2P_MediaDevicesChangedEventArg());
                }

            }
        };
    }
}
