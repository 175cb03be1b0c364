/*
 * Backs a settings view with bindable flags for self-start, exiting to tray, muted room joins and
 * SDK logging, plus a language list and the current selection. Loading and language changes are
 * handed to a static view-model service, and the tray command copies IsExitToTry onto the current
 * user-info model. The language work starts in the CurrentLanguage setter rather than in a
 * command, so the service runs as soon as a different item is assigned.
 */
using MToolKit.MVVM.Framework;
using NorriNor.Models;
using NorriNor.ViewModels.Services;
using System.Collections.ObjectModel;
using System.Windows;

namespace NorriNor.ViewModels
{
    public class CommonSettingViewModel : BaseViewModel
    {
        private bool isStartBySelf;

        public bool IsStartBySelf
        {
            get { return isStartBySelf; }

            set
            {
                isStartBySelf = value;
                this.RaisePropertyChanged("IsStartBySelf");
            }
        }

        private bool isExitToTry;

        public bool IsExitToTry
        {
            get { return isExitToTry; }
            set { isExitToTry = value; this.RaisePropertyChanged("IsExitToTry"); }
        }

        private bool isMuteJoinRoom;

        public bool IsMuteJoinRoom
        {
            get { return isMuteJoinRoom; }
            set { isMuteJoinRoom = value; this.RaisePropertyChanged("IsMuteJoinRoom"); }
        }

        private ObservableCollection<LanguageMenuItemModel> languageCollection;

        public ObservableCollection<LanguageMenuItemModel> LanguageCollection
        {
            get { return languageCollection; }
            set
            {
                // This is a reference check: assigning the same collection instance raises
                // nothing, but a different instance with identical items still notifies.
                if (languageCollection == value)
                    return;
                languageCollection = value;
                this.RaisePropertyChanged("LanguageCollection");
            }
        }

        private LanguageMenuItemModel currentLanguage;

        public LanguageMenuItemModel CurrentLanguage
        {
            get { return currentLanguage; }

            set
            {
                if (currentLanguage == value)
                    return;
                currentLanguage = value;
                this.RaisePropertyChanged("CurrentLanguage");
                // The change notification is raised before the service call. Because of the guard
                // above, re-selecting the current item does not call the service.
                LangChanged();
            }
        }
        private bool sdkLog;

        public bool SdkLog
        {
            get { return sdkLog; }
            set { sdkLog = value;this.RaisePropertyChanged("SdkLog"); }
        }

        /// <summary>
        /// Starts as Collapsed, so whatever binds to it stays hidden until it is set to another
        /// value.
        /// </summary>
        private Visibility sdklogVisibility = Visibility.Collapsed;

        public Visibility SdklogVisibility
        {
            get { return sdklogVisibility; }
            set { sdklogVisibility = value; this.RaisePropertyChanged("SdklogVisibility"); }
        }

       
       
        #region Command

        public System.Windows.Input.ICommand LoadedCommand { get; set; }

        public System.Windows.Input.ICommand LanguageChangedCommand { get; set; }
        public System.Windows.Input.ICommand SDKLogCommand { get; set; }

        public System.Windows.Input.ICommand MiniToTrayCommand { get; set; }

       
       
        #endregion Command

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            SDKLogCommand = new DelegateCommand<object>(SwitchSDKLog);
            MiniToTrayCommand = new DelegateCommand<object>(MinitoTray);
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinLoad(object obj)
        {
            Services.CommonSettingViewModelService.Loaded();
        }
        /// <summary>
        /// 窗口语言切换
        /// </summary>
        private void LangChanged()
        {
            Services.CommonSettingViewModelService.LanguageChanged();
        }

        private void SwitchSDKLog(object h)
        {
         
        }
        private void MinitoTray(object j)
        {
            // The flag reaches the user-info model only when this command runs, so toggling
            // IsExitToTry alone leaves that model unchanged. The full NorriNor.Services prefix is
            // needed because a bare Services here resolves to NorriNor.ViewModels.Services.
            NorriNor.Services.UserInfoDPLService.GetCurrentInfoModel().IsExitToTry = IsExitToTry;
        }

    }
}
