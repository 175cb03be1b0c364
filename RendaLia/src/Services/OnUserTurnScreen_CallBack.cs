/*
 * Mirrors a member's screen-share start or stop on a background thread. It publishes a
 * CONF_ScreenStatusChangedEventArg with the member's number as SrcScreenNumber and an empty
 * ScreenNumber, sets IsScreen on the matching member if there is one, and refreshes all members.
 * The type argument is not read.
 */
using RendaLia.Enums;
using RendaLia.EventHandlers;
using RendaLia.Struct;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System.Threading;
using RendaLia.Models;

namespace RendaLia.Services
{
    class OnUserTurnScreen_CallBack
    {
        public static OnUserTurnScreen TurnScreen = (string number, bool isscreen, SCREEN_SOURCE_TYPE type) =>
        {
            Thread t = new Thread(() =>
            {
                // The lookup can return null; the event is still published, and only the model
                // update is skipped.
                RoomMemberInfoModel model = RendaLiaDAL.FindRoomMemberInfoModel(x => x.Number == number);
                if (isscreen)
                {
                    // Start events always report ScreenSrcType "Other", while stop events leave it
                    // unset.
                    EventAggregator<CONF_ScreenStatusChangedEventArg>.Instance.Publish(null,
                        new CONF_ScreenStatusChangedEventArg() { IsScreen = true, ScreenNumber = "", SrcScreenNumber = number, ScreenSrcType = "Other" });
                    if (model != null) model.IsScreen = true;
                }
                else
                {
                    EventAggregator<CONF_ScreenStatusChangedEventArg>.Instance.Publish(null,
                        new CONF_ScreenStatusChangedEventArg() { IsScreen = false, ScreenNumber = "", SrcScreenNumber = number});
                    if (model != null) model.IsScreen = false;
                }
                // The refresh runs in both branches, even when no member matched.
                RendaLiaDAL.UpdateAllMember(true);
            });
            t.Start();
        };
    }
}
