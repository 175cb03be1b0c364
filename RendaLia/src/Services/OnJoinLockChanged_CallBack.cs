/*
 * On a new thread, stores the join-lock state in m_is_confere_joinLock, then calls SendCONFInfo
 * with Chang_Room_JoinLock; the flag is written first so it is already set when SendCONFInfo runs.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Threading;
using RendaLia;
using RendaLia.EventHandlers;
using RendaLia.Models;
using RendaLia.Struct;
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnJoinLockChanged_CallBack
    {
        /// <summary>
        /// 会议室是否锁定加入（off 未锁定、on 已锁定）
        /// </summary>
        public static OnJoinLockChanged JoinLockChanged = (islock) =>
        {
            Thread t = new Thread(() =>
            {
                RendaLiaDAL.m_is_confere_joinLock = islock;
                RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_JoinLock);
            });
            t.Start();
        };

    }
}
