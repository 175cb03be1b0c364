/*
 * When a member leaves, copies the native RoomUser struct on the calling thread, then on a
 * background thread publishes LeaveNetMemberArg, removes the member from RendaLiaDAL, and
 * publishes a screen-stopped event if that member was sharing a screen.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using System.Runtime.InteropServices;
using System.Threading;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnUserRemove_CallBack
    {
        public static OnUserRemove UserRemove = (user) =>
        {
            // The struct is read before the thread starts, so the pointer is used only on the
            // calling thread and the thread works from the managed copy.
            RoomUser model = (RoomUser)Marshal.PtrToStructure(user, typeof(RoomUser));
            LogHelper.LogInfo("Leave+++" + model.number);
            Thread t = new Thread(() =>
            {
                // The leave event is published before the removal, so its subscribers run while
                // the member is still in the list.
                EventAggregator<LeaveNetMemberArg>.Instance.Publish(null,
                    new LeaveNetMemberArg() { Number = model.number});
                RendaLiaDAL.RemoveConfMemberInfo(model.number);
                if (model.isScreen)
                {
                    EventAggregator<CONF_ScreenStatusChangedEventArg>.Instance.Publish(null,
                        new CONF_ScreenStatusChangedEventArg() { IsScreen = false, ScreenNumber = model.number });
                }
            });
            t.Start();
        };
    }
}
