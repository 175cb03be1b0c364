using System;
using System.Collections.ObjectModel;
using MToolKit.MVVM.Framework;
using NorriNor.Models.Conference;
using NorriNor.Services.Implementations;
using NorriNor.Services.Interfaces;
using NorriNor.ViewModels;

namespace NorriNor
{
    /// <summary>
    /// The container registrations the program makes before its first window (the window and
    /// user-control keys of WindowOprHelper are App.RegisterViews*).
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
    }
}
