using NorriNor.Helpers;
using NorriNor.Views;

namespace NorriNor
{
    public partial class App
    {
        /// <summary>
        /// 注册主界面、通话、会议、共享与白板的窗口：键为代码中使用的类名
        /// </summary>
        internal static void RegisterViewsB()
        {
            WindowOprHelper.Register<MainView>(nameof(MainView));
            WindowOprHelper.Register<AddContactView>(nameof(AddContactView));
            WindowOprHelper.Register<CallingView>(nameof(CallingView));
            WindowOprHelper.Register<IncomingView>(nameof(IncomingView));
            WindowOprHelper.Register<JoinRoomView>(nameof(JoinRoomView));
            WindowOprHelper.Register<JoiningRoomView>(nameof(JoiningRoomView));
            WindowOprHelper.Register<SelectAppointTypeView>(nameof(SelectAppointTypeView));
            WindowOprHelper.Register<AppointmentMeetingView>(nameof(AppointmentMeetingView));
            WindowOprHelper.Register<BookRoomSelectTimeView>(nameof(BookRoomSelectTimeView));
            WindowOprHelper.Register<AppointmentDetailView>(nameof(AppointmentDetailView));
            WindowOprHelper.Register<PastMeetingsWindow>(nameof(PastMeetingsWindow));
            WindowOprHelper.Register<PastMeetingDetailsWindow>(nameof(PastMeetingDetailsWindow));
            WindowOprHelper.Register<FakeSendingView>(nameof(FakeSendingView));

            WindowOprHelper.Register<VideoView>(nameof(VideoView));
            WindowOprHelper.Register<ConferencExitView>(nameof(ConferencExitView));
            WindowOprHelper.Register<ConferenceToolView>(nameof(ConferenceToolView));
            WindowOprHelper.Register<ConferenceChatView>(nameof(ConferenceChatView));
            WindowOprHelper.Register<ConferenceManageView>(nameof(ConferenceManageView));
            WindowOprHelper.Register<ConferenceInviteView>(nameof(ConferenceInviteView));
            WindowOprHelper.Register<ConferenceOverView>(nameof(ConferenceOverView));
            WindowOprHelper.Register<PeerCollectionInfoView>(nameof(PeerCollectionInfoView));
            WindowOprHelper.Register<ConferenceEncoderSetView>(nameof(ConferenceEncoderSetView));
            WindowOprHelper.Register<CallStatusView>(nameof(CallStatusView));
            WindowOprHelper.Register<InterpretersView>(nameof(InterpretersView));

            WindowOprHelper.Register<ShareScreenWindow>(nameof(ShareScreenWindow));
            WindowOprHelper.Register<SelectShareView>(nameof(SelectShareView));
            WindowOprHelper.Register<ShareView>(nameof(ShareView));
            WindowOprHelper.Register<WirelessShareView>(nameof(WirelessShareView));
            WindowOprHelper.Register<NTipView>(nameof(NTipView));

            WindowOprHelper.Register<WhiteBoardView>(nameof(WhiteBoardView));
            WindowOprHelper.Register<WhiteBoardBarView>(nameof(WhiteBoardBarView));
            WindowOprHelper.Register<WhiteBoardTipView>(nameof(WhiteBoardTipView));
        }
    }
}
