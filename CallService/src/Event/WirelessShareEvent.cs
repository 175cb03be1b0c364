/*
 * Turns the server's wireless-share reply into connection setup or a failure event. A successful
 * reply records room name, id, SRS URL and API port in ConferenceData, takes TURN and STUN
 * settings from the reply's coturn block or else from ShareData.ShareInfoModel, creates the local
 * connection for the room, starts the SRS stream-state timer and publishes a Type 1 success. A
 * failed reply publishes its result_code together with a version direction from GetVersionStatus.
 */
using System;
using CallService.DAL;
using CallService.EventArgs;
using CallService.Model;
using CallService.ServiceHelper;
using Newtonsoft.Json;
using XmppService.EventAggregator;
using XmppService.EventArgs;
using XmppService.Helpers;

namespace CallService.Event
{
    class WirelessShareEvent
    {
        public static void Regist()
        {
            EventAggregator<WirelessShareMessageEventArg>.Instance.Subscribe(WirelessShareResult);
        }

        public static void UnRegist()
        {
            EventAggregator<WirelessShareMessageEventArg>.Instance.Unsubscribe(WirelessShareResult);
        }
        
        private static void WirelessShareResult(object arg1, WirelessShareMessageEventArg arg2)
        {
            var recv = JsonConvert.DeserializeObject<Model.RecvWirelessShareResult>(arg2.content);
            if (recv.return_code)
            {
                int connectType = 0;
                DAL.ConferenceData.Instance.IsConfSelfWirelessShare = true;
                DAL.ConferenceData.Instance.Roominfo=new RoomInfoModel();
                DAL.ConferenceData.Instance.Roominfo.RoomName = recv.roomName;
                DAL.ConferenceData.Instance.Roominfo.RoomId = recv.roomId;
                DAL.ConferenceData.Instance.Roominfo.ScreenSrsUrl=recv.srs_url;
                DAL.ConferenceData.Instance.Roominfo.ScreenSrsHttpApiPort = recv.srs_http_api_port;
                // coturn in the reply takes precedence and overwrites the local Turn and Stun.
                if (recv.coturn != null)//有配置coturn信息
                {
                    SelfData.Instance.SelfInfo.Turn = recv.coturn.turn;
                    SelfData.Instance.SelfInfo.Stun = recv.coturn.stun;
                    connectType = recv.coturn.connectType;
                    ConferenceService.CreateSelfConnection(SelfData.Instance.SelfInfo.Turn, SelfData.Instance.SelfInfo.Stun,
                        connectType,SelfData.Instance.SelfInfo.Number,true,recv.roomId);
                }
                else
                {
                    var userInfo=ShareData.Instance.ShareInfoModel;
                    // With no ShareInfoModel the existing local Turn and Stun are reused and
                    // connectType stays 0; a null connectType also gives 0, while an empty or
                    // non-numeric one throws.
                    if (userInfo != null)
                    {
                        SelfData.Instance.SelfInfo.Turn = userInfo.turn;
                        SelfData.Instance.SelfInfo.Stun = userInfo.stun;
                        connectType = Convert.ToInt16(userInfo.connectType);
                    }
                    ConferenceService.CreateSelfConnection(SelfData.Instance.SelfInfo.Turn, SelfData.Instance.SelfInfo.Stun,
                        connectType,SelfData.Instance.SelfInfo.Number,true,recv.roomId);
                }
                SrsStreamStateTimerService.StartTimer();
                EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = true,Name = recv.roomName,Number = ShareData.Instance.ShareNumber,IsP2P = false,SSID = recv.roomInfo.room_status.sessionId,Type = "1"});
            }
            else
            {
                EventAggregator<WirelessShareEventArg>.Instance.Publish(null,new WirelessShareEventArg(){Result = false,IsP2P = false,Reason = recv.result_code,DiffVersion = GetVersionStatus(recv.roomVersion,recv.clientVersion)});
            }
        }
        
        /// <summary>
        /// Compares room and client versions as decimals: room 2.1 against client 2.0 gives Up, 1.9
        /// against 2.0 gives Down; equal values, or either string failing to parse, give an empty
        /// string.
        /// </summary>
        public static string GetVersionStatus(string rVersion,string cVersion)
        {
            var isNumberR=decimal.TryParse(rVersion, out var rVersionValue);
            var isClientR=decimal.TryParse(cVersion, out var cVersionValue);
            if (!isNumberR || !isClientR) return string.Empty;
            if (rVersionValue > cVersionValue)
                return "Up";
            return rVersionValue < cVersionValue ? "Down" : string.Empty;
        }
    }
}
