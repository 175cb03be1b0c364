/*
 * Handles a member joining the room by copying a native RoomUser struct from the pointer and then
 * adding a new RoomMemberInfoModel or refreshing the existing one in RendaLiaDAL. Unlike most
 * handlers here, it runs directly on the calling thread without starting a new one. For the local
 * user it first disables the camera or microphone when none is present, so the member record shows
 * them closed. A new member can also trigger presenter and screen-share events before it is added,
 * and every call ends by sending a success call record.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using System.Runtime.InteropServices;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnUserAdd_CallBack
    {
        public static OnUserAdd UserAdd = (user, exist) =>
        {
            // The conference flag is set on every join, whether or not the member is new.
            RendaLiaDAL.m_is_confere = true;
            // PtrToStructure builds a managed copy of the native struct, so the isCloseVideo and
            // isCloseMic changes below affect only this copy.
            RoomUser userinfo = (RoomUser)Marshal.PtrToStructure(user, typeof(RoomUser));

            LogHelper.LogInfo("UserAdd---Number---" + userinfo.number);

            // Only the local user's entry is adjusted: with zero cameras the camera is disabled
            // and the joiner is recorded as video-closed, and with zero microphones the same is
            // done for the mic.
            if (userinfo.number == RendaLiaDAL.m_number)
            {
                if (RendaLia.GetCameras().Count == 0)
                {
                    RendaLia.Dev_SetDeviceEnable(DeviceTypeEnum.CAMERA, false);
                    userinfo.isCloseVideo = true;
                }

                if (RendaLia.GetMicPhones().Count == 0)
                {
                    RendaLia.Dev_SetDeviceEnable(DeviceTypeEnum.MICROPHONE, false);
                    userinfo.isCloseMic = true;
                }
            }
            // Defaults to PUBLISHER, so any idType other than host or cohost maps to publisher.
            IDTypeEnum conFIDType = IDTypeEnum.ROOM_ID_PUBLISHER;
            switch (userinfo.idType)
            {
                case ROOM_ID_TYPE.ROOM_ID_PUBLISHER: conFIDType = IDTypeEnum.ROOM_ID_PUBLISHER; break;
                case ROOM_ID_TYPE.ROOM_ID_HOST: conFIDType = IDTypeEnum.ROOM_ID_HOST; break;
                case ROOM_ID_TYPE.ROOM_ID_COHOST: conFIDType = IDTypeEnum.ROOM_ID_COHOST; break;
            }
            bool conIsUpdateToPresent = false;
            // The member is flagged as presenter when its number equals m_confere_present.
            if (userinfo.number == RendaLiaDAL.m_confere_present)
            {
                conIsUpdateToPresent = true;
            }
            RoomMemberInfoModel model = RendaLiaDAL.FindRoomMemberInfoModel(x => x.Number == userinfo.number);
            if (model == null)
            {
                // The display name falls back to the number when nickName is null or empty; for
                // example, nickName "" with number "1001" gives NickName "1001".
                string tempShowName = "";
                if (string.IsNullOrEmpty(userinfo.nickName)) tempShowName = userinfo.number;
                else tempShowName = userinfo.nickName;
                RoomMemberInfoModel memberModel = new RoomMemberInfoModel(userinfo.number, userinfo.isCloseVideo, userinfo.isCloseMic, userinfo.isCloseSpeaker,
                    true, conFIDType, conIsUpdateToPresent, userinfo.mobile)
                {
                    IsScreen = userinfo.isScreen,
                    SrcScreenNumber = userinfo.scSourceNumber,
                    NickName = tempShowName,
                    AvatarId = userinfo.imageId
                };
                // Presenter and screen events are published before AddConfMemberInfo, so
                // subscribers receive them before the member is in the list.
                if (memberModel.IsPresent)
                {
                    EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null,
                        new CONF_RoomMessageEventArg() { MessageEnum = RoomMessageEnum.BE_SET_PRESENTER, Number = memberModel.Number });
                }
                if (memberModel.IsScreen)
                {
                    // An empty scSourceNumber gives ScreenSrcType "Other" and any other value
                    // gives "PC"; only "" is tested, so null also takes the "PC" branch.
                    if (userinfo.scSourceNumber == "")
                    {
                        EventAggregator<CONF_ScreenStatusChangedEventArg>.Instance.Publish(null,
                        new CONF_ScreenStatusChangedEventArg() { IsScreen = true, ScreenNumber = memberModel.Number, SrcScreenNumber = userinfo.scSourceNumber, ScreenSrcType = "Other" });
                    }
                    else
                    {
                        EventAggregator<CONF_ScreenStatusChangedEventArg>.Instance.Publish(null,
                        new CONF_ScreenStatusChangedEventArg() { IsScreen = true, ScreenNumber = memberModel.Number, SrcScreenNumber = userinfo.scSourceNumber, ScreenSrcType = "PC" });
                    }
                }
                // The exist flag from the callback is passed through unchanged.
                RendaLiaDAL.AddConfMemberInfo(memberModel, exist);
            }
            else
            {
                // For a known member, join state, role, device states and nickname are
                // overwritten; the nickname is copied as is, without the fallback to the number,
                // and presenter, screen, mobile and avatar fields are left unchanged.
                model.JoinState = RoomMemberInfoModel.JoinStateEnum.JOINED;
                model.IDType = conFIDType;
                model.IsCloseMic = userinfo.isCloseMic;
                model.IsCloseSpeaker = userinfo.isCloseSpeaker;
                model.IsCloseVideo = userinfo.isCloseVideo;
                model.NickName = userinfo.nickName;
                RendaLiaDAL.UpdateAllMember(true);
            }
            // A success call record is sent on every join, for both new and existing members.
            RendaLiaDAL.SendSuccessCallRecord();
            isSendCallRecord = true;
        };
        /// <summary>
        /// Becomes true after the first join sends a success call record and then stays true.
        /// </summary>
        private static bool isSendCallRecord = false;
    }
}
