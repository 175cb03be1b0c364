/*
 * On a background thread, stores the room password-lock state and then calls SendCONFInfo with the
 * Chang_Room_PsLock change type.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using MToolkit.Log;
using System.Threading;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnScreenLockChanged_CallBack
    {
        public static OnScreenLockChanged ScreenLockChanged = (bool islock) =>
        {
            Thread t = new Thread(() =>
            {
                // The flag is stored before SendCONFInfo is called.
                RendaLiaDAL.m_is_confere_psLock = islock;
                RendaLiaDAL.SendCONFInfo(RoomInfoChangedTypeEnum.Chang_Room_PsLock);
            });
            t.Start();
        };
    }
}
