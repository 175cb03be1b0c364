using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using MToolKit.MVVM.Framework;
using RendaLia;
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Services;
using RendaLia.Struct;
using Xunit;

namespace NorriNor.Tests.RendaLiaPart
{
    // One class: the handlers share RendaLiaDAL's static call state, so these run one at a time.
    public class RendaLiaTests
    {
        [Fact]
        public void UserJoiningTheRoom_BecomesAJoinedMember_AndEntersTheCallRecord()
        {
            RendaLiaDAL.ClearCallData();
            RendaLiaDAL.m_number = "1000";
            CONF_MemberCountChangedEventArg members = null;
            Base_CallRecordCreateEventArg record = null;
            Action<object, CONF_MemberCountChangedEventArg> onMembers = (s, e) => members = e;
            Action<object, Base_CallRecordCreateEventArg> onRecord = (s, e) => record = e;
            EventAggregator<CONF_MemberCountChangedEventArg>.Instance.Event += onMembers;
            EventAggregator<Base_CallRecordCreateEventArg>.Instance.Event += onRecord;

            var user = new RoomUser { number = "1002", nickName = "", imageId = "a.png", mobile = "", scSourceNumber = "", idType = ROOM_ID_TYPE.ROOM_ID_HOST, isCloseMic = true };
            IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf<RoomUser>());
            try
            {
                Marshal.StructureToPtr(user, native, false);
                OnUserAdd_CallBack.UserAdd(native, false);
                Marshal.DestroyStructure<RoomUser>(native);
            }
            finally
            {
                Marshal.FreeHGlobal(native);
                EventAggregator<CONF_MemberCountChangedEventArg>.Instance.Event -= onMembers;
                EventAggregator<Base_CallRecordCreateEventArg>.Instance.Event -= onRecord;
            }

            RoomMemberInfoModel member = Assert.Single(members.MemberList);
            Assert.Equal("1002", member.Number);
            Assert.Equal("1002", member.NickName);
            Assert.Equal(IDTypeEnum.ROOM_ID_HOST, member.IDType);
            Assert.Equal(RoomMemberInfoModel.JoinStateEnum.JOINED, member.JoinState);
            Assert.True(member.IsCloseMic);
            Assert.True(RendaLiaDAL.m_is_confere);
            Assert.True(record.IsCONF && record.IsSuccess);
            Assert.Equal(new[] { "1002" }, record.Numbers);
        }

        [Fact]
        public void RoomClosed_EndsOurCallOnlyForOurRoom_AndIsAlwaysPublished()
        {
            RendaLiaDAL.ClearCallData();
            RendaLiaDAL.m_is_confere = true;
            RendaLiaDAL.m_roomId = "R1";
            var closed = new BlockingCollection<string>();
            Action<object, CONF_RoomClosedEventArg> onClosed = (s, e) => closed.Add(e.RoomId);
            EventAggregator<CONF_RoomClosedEventArg>.Instance.Event += onClosed;
            try
            {
                OnRoomClosed_CallBack.RoomClosed("R2");
                Assert.True(closed.TryTake(out string other, 5000));
                Assert.Equal("R2", other);
                Assert.Equal("R1", RendaLiaDAL.m_roomId);
                Assert.True(RendaLiaDAL.m_is_confere);

                OnRoomClosed_CallBack.RoomClosed("R1");
                Assert.True(closed.TryTake(out string ours, 5000));
                Assert.Equal("R1", ours);
                Assert.Equal("", RendaLiaDAL.m_roomId);
                Assert.False(RendaLiaDAL.m_is_confere);
            }
            finally
            {
                EventAggregator<CONF_RoomClosedEventArg>.Instance.Event -= onClosed;
            }
        }
    }
}
