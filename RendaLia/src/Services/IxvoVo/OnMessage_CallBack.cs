/*
 * Turns SDK message notifications into application events. Each call hands the work to a new
 * thread and returns MTALKERR_SUCCESS at once, so the SDK never waits on the handling, and the End
 * log line can appear before the message is processed. Inside that thread, a switch on the message
 * type parses the payload into a model, updates shared static call and device fields in
 * RendaLiaDAL, sets the user state through the SDK helper, and publishes an event through
 * EventAggregator. Because every message gets its own thread, two messages that arrive close
 * together may be handled in either order.
 */
using MToolKit.MVVM.Framework;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Helpers;
using RendaLia.Models;
using RendaLia.Models.Internal;

namespace RendaLia.Services.IxvoVo
{
    class OnMessage_CallBack
    {
        //通知
        public static IxvoVoSDKHelper.ONMESSAGE_CALLBACK _OnMessage_CallBack = (type, data, data_size) =>
        {
            // A new Thread is a foreground thread by default, so handling that is still running
            // can keep the process alive at shutdown.
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                MToolkit.Log.LogHelper.LogInfo("OnMessage_CallBack Begin:" + type.ToString());
                switch (type)
                {
                    // On a remote hang-up, the user state goes back to online before subscribers
                    // hear of it, so their handlers already see the idle state.
                    case COMMON_MESSAGE.CALL_RECV_HANGUP:
                        IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
                        EventAggregator<P2P_HangupByOtherEventArg>.Instance.Publish(null, new P2P_HangupByOtherEventArg());
                        break;
                    case COMMON_MESSAGE.CALL_RECV_VIDEO_CALL:
                        {
                            // The caller's number and JID and the call kind are stored in shared
                            // static fields, and the state is set to calling, all before the
                            // incoming event is published. A subscriber that reads those fields
                            // therefore sees this call's values.
                            OnMessageCB_RecvVideoCallModel c = new OnMessageCB_RecvVideoCallModel(data);
                            RendaLiaDAL.m_p2pNum = c.Number;
                            RendaLiaDAL.m_p2pJid = c.JID;
                            RendaLiaDAL.m_is_audio = false;

                            IxvoVoSDKHelper.MTalk_SetUserState(	USER_STATE.STATE_CALLING,null);
                            EventAggregator<P2P_IncomingEventArg>.Instance.Publish(null, new P2P_IncomingEventArg()
                            {
                                Number = c.Number,
                                IsAudio = false
                            });
                        }
                        break;
                    case COMMON_MESSAGE.CALL_RECV_AUDIO_CALL:
                        {
                            // Follows the same flow as a video call and parses with the same
                            // model, but m_is_audio and the event flag are set to true.
                            OnMessageCB_RecvVideoCallModel c = new OnMessageCB_RecvVideoCallModel(data);
                            RendaLiaDAL.m_p2pNum = c.Number;
                            RendaLiaDAL.m_p2pJid = c.JID;
                            RendaLiaDAL.m_is_audio = true;

                            IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_CALLING, null);
                            EventAggregator<P2P_IncomingEventArg>.Instance.Publish(null, new P2P_IncomingEventArg()
                            {
                                Number = c.Number,
                                IsAudio = true
                            });
                        }
                        break;
                    case COMMON_MESSAGE.CALL_CHANGE_TO_AUDIO:
                        {
                            // Only the shared audio flag changes here; the user state stays as it
                            // was.
                            RendaLiaDAL.m_is_audio = true;
                            EventAggregator<P2P_IncomingVideoToAudioByOtherEventArg>.Instance.Publish(null, new P2P_IncomingVideoToAudioByOtherEventArg());
                        }
                        break;
                    case COMMON_MESSAGE.CALL_MEDIA_CHANGE:
                        {
                            OnMessageCB_CallMediaChangeModel c = new OnMessageCB_CallMediaChangeModel(data);
                            EventAggregator<P2P_DeviceChangedByOtherEventArg>.Instance.Publish(null, 
                                c.GetP2P_MediaDevicesChangedEventArg());
                        }
                        break;
                    // This type is accepted and ignored, like several cases below and any type
                    // that has no case.
                    case COMMON_MESSAGE.CONTACT_INFO_NOTIFY:
                        break;
                    case COMMON_MESSAGE.CONTACT_UPDATA_SINGLE:
                        {
                            OnMessageCB_ContactUpdateSingleModel c = new OnMessageCB_ContactUpdateSingleModel(data);
                            EventAggregator<Base_ContactUpdateResultEventArg>.Instance.Publish(null, c.CreateContactOpResultEventArg());
                        }
                        break;
                    case COMMON_MESSAGE.CONTACT_GET_BATCH:
                        {
                            OnMessageCB_ContactBatchModel c = new OnMessageCB_ContactBatchModel(data);
                            EventAggregator<Base_ContactListInfoEventArg>.Instance.Publish(null, c.CreateContactListInfoEventArg());
                        }
                        break;
                    case COMMON_MESSAGE.RECHANGE_SUCCESS:
                        {
                            EventAggregator<ReChange_ResultEventArg>.Instance.Publish(null, new ReChange_ResultEventArg()
                            {
                                IsSuccess = true
                            });
                        }
                        break;
                    case COMMON_MESSAGE.RECHANGE_FAILURE:
                        {
                                EventAggregator<ReChange_ResultEventArg>.Instance.Publish(null, new ReChange_ResultEventArg()
                            {
                                IsSuccess = false
                            });
                        }
                        break;
                    case COMMON_MESSAGE.USER_JID:
                        {
                            OnMessageCB_UserJIDModel c = new OnMessageCB_UserJIDModel(data);

                            break;
                        }
                    case COMMON_MESSAGE.CALL_RECV_COMMON_INFO:
                        break;
                    case COMMON_MESSAGE.ROOM_NOTIFY_INFO:
                        break;
                    case COMMON_MESSAGE.CALL_CLOSED:
                        {
                            // While m_is_p2p is set, a closed message leaves the user state
                            // unchanged; otherwise the user goes back online.
                            if (RendaLiaDAL.m_is_p2p)
                            {
                                break;
                            }
                            IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
                        }
                        break;

                    case COMMON_MESSAGE.MEMBER_INFO:
                        // The parsed member info is kept in a shared static field along with its
                        // pay content. The published event is built from that same stored object.
                        RendaLiaDAL.MemberInfo = new OnMessageCB_MemberInfoModel(data);
                        RendaLiaDAL.m_payContent = RendaLiaDAL.MemberInfo.GetPayContent();
                        EventAggregator<Base_UserInfoEventArg>.Instance.Publish(null, RendaLiaDAL.MemberInfo.CreateMemberInfoEventArg());
                        break;
                    case COMMON_MESSAGE.USER_ADAPTER:
                        break;
                    case COMMON_MESSAGE.USER_STATUS_UPDATE:
                        break;
                    case COMMON_MESSAGE.RECV_CONFERE_INFO:
                        // Conference info starts one more thread, so this handler finishes before
                        // the analysis begins, and the analysis can overlap later messages.
                        System.Threading.Thread t0 = new System.Threading.Thread(() =>
                        {
                            NorriNor.Services.IxvoVo.CONF_S2C_Service._analyse_ONMESSAGE_CALLBACK__RECV_CONFERE_INFO(data);
                        });
                        t0.Start();
                        break;
                    case COMMON_MESSAGE.ROOM_WARN_CONFERE:
                        break;
                    case COMMON_MESSAGE.MSG_SYNERGY:
                        {
                            int startIndex = 0;
                            // IsAccept is set only when the extracted text equals "1"; any other
                            // value, including null, leaves it false.
                            string isAccept = SubStringService.SubString(data, "\"accept\":", ",", out startIndex, 0);
                            bool isAccept_bool = false;
                            if (isAccept == "1")
                            {
                                isAccept_bool = true;
                            }
                            // Whatever the answer, the call data is cleared and the user goes back
                            // online before subscribers are told.
                            RendaLiaDAL.ClearCallData();
                            IxvoVoSDKHelper.MTalk_SetUserState(USER_STATE.STATE_ONLINE, null);
                            EventAggregator<P2P_IncomingAcceptByThirdEventArg>.Instance.Publish(null, new P2P_IncomingAcceptByThirdEventArg() {
                                IsAccept = isAccept_bool
                            });
                        }
                        break;
                    case COMMON_MESSAGE.COMMON_NOTIFY_INFO:
                        break;
                    case COMMON_MESSAGE.USB_CHANGE:
                        {
                            // Clears the three device flags so that the stored lists count as not
                            // loaded until OnDevice_CallBack sets each flag again for its device
                            // type.
                            RendaLiaDAL.m_is_init_cameras = false;
                            RendaLiaDAL.m_is_init_speakers = false;
                            RendaLiaDAL.m_is_init_micphones = false;
                            EventAggregator<Dev_USBDeviceChangedEventArg>.Instance.Publish(
                                null, new Dev_USBDeviceChangedEventArg());
                        }
                        break;
                    default:
                        break;
                }
            });
            t.Start();
            
            MToolkit.Log.LogHelper.LogInfo("OnMessage_CallBack End");

            // Success is returned as soon as the thread starts, whatever the handling later does.
            return Enums.MTALKError.MTALKERR_SUCCESS;
        };
    }
}
