/*
 * Handles a presenter-change notification on a new background thread by moving the IsPresent flag
 * between members in RendaLiaDAL's member list and publishing room messages. When setting is true,
 * any current presenter is cleared and announced with BE_CANCEL_PERSENTER, then the member whose
 * number matches is flagged and BE_SET_PRESENTER is published. When setting is false, any
 * presenter is cleared, all members are refreshed and a cancel message naming number is published.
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
    class OnPresenterChanged_CallBack
    {
        public static OnPresenterChanged PresenterChanged = (bool setting, string number) =>
        {
            // The delegate returns as soon as the thread starts, so member state and events change
            // after the caller has returned.
            Thread t = new Thread(() =>
            {
                if(setting)
                {
                    RoomMemberInfoModel model = RendaLiaDAL.FindRoomMemberInfoModel(x => x.IsPresent);
                    if (model != null)
                    {
                        // The old presenter is cleared before the new one is set, so this handler
                        // leaves at most one member flagged; this cancel message carries
                        // IsChangePresenter = true, which the plain cancel in the else branch does
                        // not set.
                        model.IsPresent = false;
                        EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null,
                            new CONF_RoomMessageEventArg() { Number = model.Number, MessageEnum = RoomMessageEnum.BE_CANCEL_PERSENTER, IsChangePresenter = true });
                    }
                    RoomMemberInfoModel setmodel = RendaLiaDAL.FindRoomMemberInfoModel(x => x.Number == number);
                    if (setmodel != null)
                    {
                        setmodel.IsPresent = setting;
                        // Refresh and BE_SET_PRESENTER happen only when number matches a member;
                        // with an unknown number the old presenter is still cleared, but nothing
                        // is refreshed or published.
                        RendaLiaDAL.UpdateAllMember(false);

                        EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null,
                            new CONF_RoomMessageEventArg() { Number = number, MessageEnum = RoomMessageEnum.BE_SET_PRESENTER });
                    }
                }
                else
                {
                    RoomMemberInfoModel model = RendaLiaDAL.FindRoomMemberInfoModel(x => x.IsPresent);
                    if (model != null)
                    {
                        model.IsPresent = false;
                    }
                    // In the cancel path the refresh and the publish run even when no presenter
                    // was found.
                    RendaLiaDAL.UpdateAllMember(false);

                    EventAggregator<CONF_RoomMessageEventArg>.Instance.Publish(null,
                          new CONF_RoomMessageEventArg() { Number = number, MessageEnum = RoomMessageEnum.BE_CANCEL_PERSENTER });
                }
            });
            t.Start();
        };
    }
}
