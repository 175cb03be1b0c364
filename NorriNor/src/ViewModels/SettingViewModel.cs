/*
 * Backs the settings window with a list of localized menu entries, the selected menu index and the
 * user control shown for that selection. Most commands forward to static SettingViewModelService
 * methods without passing any arguments. A language-change subscription rebuilds the menu in the
 * new language. The window-close command empties the device lists held by the audio settings view
 * model.
 */
using MToolKit.MVVM.Framework;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class SettingViewModel : BaseViewModel
    {
        private int selectmenuIndex = 0;

        /// <summary>
        /// Null until assigned; LanguageChangedEvent calls Clear on it, so it must be set before
        /// any language change is raised.
        /// </summary>
        private ObservableCollection<SettingMenuModel> menuModels;

        private UserControl selectUctrol;

        public ObservableCollection<SettingMenuModel> MenuModels
        {
            get => menuModels;
            set
            {
                menuModels = value;
                RaisePropertyChanged("MenuModels");
            }
        }

        /// <summary>
        /// Position in MenuModels; the default 0 refers to the first entry, which is the personal
        /// settings item after a rebuild.
        /// </summary>
        public int SelectMenuIndex
        {
            get => selectmenuIndex; set
            {
                selectmenuIndex = value;
                this.RaisePropertyChanged("SelectMenuIndex");
            }
        }

        public UserControl SelectUctrol
        {
            get => selectUctrol; set
            {
                selectUctrol = value;
                RaisePropertyChanged("SelectUctrol");
            }
        }




        #region 命令绑定
        public ICommand TitleBarMouseDown { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand WinCloseCommand { get; set; }
        public ICommand SelectionChangedCommand { get; set; }
        public ICommand OpenSDKLogCommand { get; set; }

        #endregion

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            // The handler receives the EventCommandParameter but ignores it; the service call
            // takes no arguments.
            TitleBarMouseDown = new DelegateCommand<EventCommandParameter>(WinMove);
            CloseCommand = new DelegateCommand<object>(WinClose);
            // Empties the audio settings view model's microphone and speaker lists; the
            // null-conditional calls skip any list that has not been created yet.
            WinCloseCommand = new DelegateCommand<object>(_=> {
                System.Console.WriteLine("清除");
                var viewModel = ViewModelLocator.GetInstance().AudioSettingVM;
                viewModel.AudioMicrophonesCollection?.Clear();
                viewModel.AudioSpeakersCollection?.Clear();
            });
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            SelectionChangedCommand = new DelegateCommand<object>(SelectionChanged);
            OpenSDKLogCommand = new DelegateCommand<object>(OpenSdkLog);
            // Subscribed once, during initialization, so every later language change rebuilds the
            // menu.
            EventAggregator<LanguageChangedEventArg>.Instance.Event += LanguageChangedEvent;
          

        }

        private void LanguageChangedEvent(object arg1, LanguageChangedEventArg arg2)
        {
            // Rebuilds the same six entries in a fixed order, so SelectMenuIndex keeps its meaning
            // across a language change (index 3 is audio). Only Name is re-read from resources,
            // while each SourceKey stays constant.
            MenuModels.Clear();
            MenuModels.Add(new SettingMenuModel() { Name = ResourceHelper.LoadLanFromKey("SettingView_PersonalSetting" ), SourceKey = "SettingViewPersonal" });
            MenuModels.Add(new SettingMenuModel() { Name = ResourceHelper.LoadLanFromKey("SettingView_CommenSetting" ), SourceKey = "SettingViewComon" });
            MenuModels.Add(new SettingMenuModel() { Name = ResourceHelper.LoadLanFromKey("SettingView_ConferenceSetting" ), SourceKey = "SettingViewConference" });
            MenuModels.Add(new SettingMenuModel() { Name = ResourceHelper.LoadLanFromKey("SettingView_AudioSetting" ), SourceKey = "SettingViewAudio" });
            MenuModels.Add(new SettingMenuModel() { Name = ResourceHelper.LoadLanFromKey("SettingView_VideoSetting" ), SourceKey = "SettingViewVideo" });
            MenuModels.Add(new SettingMenuModel() { Name = ResourceHelper.LoadLanFromKey("SettingView_About" ), SourceKey = "SettingViewAbout" });

        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinClose(object j)
        {
            SettingViewModelService.CloseCommand();
        }

        private void WinMove(object j)
        {
            SettingViewModelService.TitleBarMouseDown();
        }

        private void WinLoad(object j)
        {
            SettingViewModelService.LoadedCommand();
        }

        private void SelectionChanged(object j)
        {
            SettingViewModelService.SelectionChanged();
        }

        private void OpenSdkLog(object j)
        {
            SettingViewModelService.OpenSdkLog();
        }
    }
}
