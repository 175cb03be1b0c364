using System;
using System.Collections.ObjectModel;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using NorriNor.Models.Conference;
using NorriNor.Services.Implementations;
using NorriNor.Services.Interfaces;
using NorriNor.ViewModels;
using NorriNor.Views;

namespace NorriNor
{
    /// <summary>
    /// What the program registers before its first window: the container's types and the window
    /// and user-control keys of WindowOprHelper.
    /// </summary>
    public static class AppStartup
    {
        /// <summary>
        /// The container builds a view model the locator names by key itself; these are the types it
        /// can only build when registered: the locator's view models without a key, and the
        /// constructor parameters of the view models (VideoViewModel's IDialogService,
        /// ShareBarWindowViewModel's member list). One action a registration, so a test can make each
        /// one on its own where the others need WPF.
        /// </summary>
        internal static readonly Action[] TypeRegistrations =
        {
            () => IocContainer.Register<IDialogService, DialogService>(),
            () => IocContainer.Register<ObservableCollection<MemberInfoModel>, ObservableCollection<MemberInfoModel>>(),
            () => IocContainer.Register<ConferenceEncoderSetViewModel, ConferenceEncoderSetViewModel>(),
            () => IocContainer.Register<PeerCollectionInfoViewModel, PeerCollectionInfoViewModel>(),
            () => IocContainer.Register<FakeSendingViewModel, FakeSendingViewModel>(),
            () => IocContainer.Register<LoadingViewModel, LoadingViewModel>(),
            () => IocContainer.Register<ChangeDisplayNameWindowViewModel, ChangeDisplayNameWindowViewModel>(),
            () => IocContainer.Register<PastMeetingsWindowViewModel, PastMeetingsWindowViewModel>(),
            () => IocContainer.Register<PastMeetingDetailsWindowViewModel, PastMeetingDetailsWindowViewModel>(),
            () => IocContainer.Register<DIYComfirmViewModel, DIYComfirmViewModel>(),
            () => IocContainer.Register<ShareBarWindowViewModel, ShareBarWindowViewModel>(),
        };

        public static void RegisterTypes()
        {
            foreach (var register in TypeRegistrations)
            {
                register();
            }
        }

        /// <summary>
        /// 注册窗口和用户控件：键为代码中使用的类名
        /// </summary>
        public static void RegisterWindows()
        {
            // Windows (created by WindowOprHelper.Create*), one line a key.
            WindowOprHelper.Register<WhiteBoardView>(nameof(WhiteBoardView));
            WindowOprHelper.Register<WhiteBoardTipView>(nameof(WhiteBoardTipView));

            // User controls (WindowOprHelper.GetUserControl), one line a key.
            WindowOprHelper.Register<VideoSettingView>(nameof(VideoSettingView));
        }
    }
}
