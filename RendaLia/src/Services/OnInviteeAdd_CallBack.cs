/*
 * On a new thread, writes the added invitee's number to the console and constructs a
 * RoomMemberInfoModel for it with the publisher role and the given mobile; no event is published.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Struct;
using RendaLia.Enums;


namespace RendaLia.Services
{
    class OnInviteeAdd_CallBack
    {
        /// <summary>
        /// 加入人
        /// 添加了会中人员
        /// </summary>
        public static Struct.OnInviteeAdd InviteeAdd = (number, mobile) =>
        {
            Thread t = new Thread(() =>
            {
                Console.WriteLine("InviteeAdd:==================" + number);
                RoomMemberInfoModel model = new RoomMemberInfoModel(number, false, false, false, false, IDTypeEnum.ROOM_ID_PUBLISHER, false, mobile);

            });
            t.Start();


        };


    }
}
