/*
 * Drives the login window: title-bar moving, minimizing, closing the whole application, settings
 * and about actions, and the interface language picker. The language list is first filled from
 * LanguageHelper's packages during initialization, then replaced on window load by a fixed list of
 * 25 locale entries whose local names come from resource keys "Common_" plus the key. Selecting
 * CurrentLanguage is the one way a switch happens: its setter calls LanguageChanged. That method
 * swaps the first merged resource dictionary, refreshes the localized names, publishes a
 * language-changed event and saves SoftwareInfoModel to Config\SoftwareInfo.dat. Other login
 * actions go to static LoginViewModelService methods.
 */
using MToolKit.MVVM.Framework;
using NorriNor.Enums;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;

namespace NorriNor.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        private UserControl selectUctrol;
        private ObservableCollection<LanguageMenuItemModel> languageCollection;

        private LanguageMenuItemModel currentLanguage;

        private bool isshowSetting = false;

        public bool IsCloseLoginView { get; set; } = true;

        #region Logion页面的属性内容
        /// <summary>
        /// 邮箱-找回密码
        /// </summary>
        public bool IsEmailForgetPwd { get; set; } = false;

        /// <summary>
        /// 邮箱-注册
        /// </summary>
        public bool IsEmailRegister { get; set; } = false;

        /// <summary>
        /// 自动登录
        /// </summary>
        public bool IsAutoLogin
        {
            get; set;
        } = false;

        public bool IsCloseMainView { get; set; } = false;

        public UserControl SelectUctrol
        {
            get
            {
                return selectUctrol;
            }
            set
            {
                selectUctrol = value;
                RaisePropertyChanged("SelectUctrol");
            }
        }

        public ObservableCollection<LanguageMenuItemModel> LanguageCollection
        {
            get
            {
                return languageCollection;
            }
            set
            {
                // Reference equality guard: assigning the same collection instance raises no
                // notification.
                if (languageCollection == value)
                    return;

                languageCollection = value;
                RaisePropertyChanged("LanguageCollection");
            }
        }

        public LanguageMenuItemModel CurrentLanguage
        {
            get
            {
                return currentLanguage;
            }
            set
            {
                // Only a different item reaches LanguageChanged, so reselecting the current entry
                // does nothing.
                if (currentLanguage == value)
                    return;

                currentLanguage = value;
                RaisePropertyChanged("CurrentLanguage");

                // Runs after the property notification, so the view already shows the new
                // selection while resources are swapped.
                LanguageChanged();
            }
        }

        public bool IsShowSetting
        {
            get
            {
                return isshowSetting;
            }
            set
            {
                isshowSetting = value;
                RaisePropertyChanged("IsShowSetting");
            }
        }

        private Visibility errtipVisibility = Visibility.Collapsed;
        public Visibility ErrtipVisibility
        {
            get
            {
                return errtipVisibility;
            }
            set
            {
                errtipVisibility = value;
                RaisePropertyChanged("ErrtipVisibility");
            }
        }

        private string errtip;
        public string ErrTip
        {
            get
            {
                return this.errtip;
            }
            set
            {
                this.errtip = value;
                this.RaisePropertyChanged("ErrTip");
            }
        }

        private Visibility settingvisibility = Visibility.Visible;
        public Visibility Settingvisibility
        {
            get
            {
                return this.settingvisibility;
            }
            set
            {

                this.settingvisibility = value;
                this.RaisePropertyChanged("Settingvisibility");
            }
        }

        private bool settingLang;
        public bool SettingLang
        {
            get
            { return settingLang; }
            set
            {
                settingLang = value;
                RaisePropertyChanged("SettingLang");
            }
        }

        private Visibility miniBtnVisibility;
        public Visibility MiniBtnVisibility
        {
            get { return miniBtnVisibility; }
            set
            {
                miniBtnVisibility = value;
                RaisePropertyChanged("MiniBtnVisibility");
            }
        }

        public LoginType Type { get; set; }
        #endregion

        #region Command

        public ICommand WinLoadedCommand { get; set; }
        public ICommand MiniCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand TitleBarMouseDown { get; set; }
        public ICommand SettingBtnCommand { get; set; }
        public ICommand LoginSettingCommand { get; set; }
        public ICommand AboutCommand { get; set; }
        public ICommand SettingLangCommand { get; set; }
        #endregion


        #region 命令实现

        /// <summary>
        /// Runs when the window loads. It rebuilds the language list with localized names, selects
        /// the saved language, then lets the service do the rest of the load work.
        /// </summary>
        private void WinLoad(object j)
        {
            // Replaces the list built in InitializedAttribute with a new instance. The setter sees
            // a different reference and raises the change.
            LanguageCollection = new ObservableCollection<LanguageMenuItemModel>()
            {
                new LanguageMenuItemModel(){Key="ar-ae",Display="بالعربية", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_ar-ae") },
                new LanguageMenuItemModel(){Key="bn-bd",Display="বাংলা", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_bn-bd") },
                new LanguageMenuItemModel(){Key="de-de",Display="Deutsch", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_de-de") },
                new LanguageMenuItemModel(){Key="el-gr",Display="Ελληνική γλώσσα", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_el-gr") },
                new LanguageMenuItemModel(){Key="en-us",Display="English", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_en-us") },
                new LanguageMenuItemModel(){Key="es-es",Display="Español", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_es-es") },
                new LanguageMenuItemModel(){Key="fa-ir",Display="فارسی", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_fa-ir") },
                new LanguageMenuItemModel(){Key="fr-fr",Display="Français", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_fr-fr") },
                new LanguageMenuItemModel(){Key="he-il",Display="עִברִית", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_he-il") },
                new LanguageMenuItemModel(){Key="id-id",Display="Indonesia", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_id-id") },
                new LanguageMenuItemModel(){Key="it-it",Display="Italiano", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_it-it") },
                new LanguageMenuItemModel(){Key="ja-jp",Display="日本語", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_ja-jp") },
                new LanguageMenuItemModel(){Key="ko-kr",Display="한국어", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_ko-kr") },
                new LanguageMenuItemModel(){Key="ku-iq",Display="Kurdî", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_ku-iq") },
                new LanguageMenuItemModel(){Key="ms-my",Display="Melayu", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_ms-my") },
                new LanguageMenuItemModel(){Key="nl-nl",Display="Nederlands", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_nl-nl") },
                new LanguageMenuItemModel(){Key="pl-pl",Display="Język polski", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_pl-pl") },
                new LanguageMenuItemModel(){Key="pt-pt",Display="Português", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_pt-pt") },
                new LanguageMenuItemModel(){Key="ro-ro",Display="Română", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_ro-ro") },
                new LanguageMenuItemModel(){Key="ru-ru",Display="Русский", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_ru-ru") },
                new LanguageMenuItemModel(){Key="th-th",Display="ไทย", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_th-th") },
                new LanguageMenuItemModel(){Key="tr-tr",Display="Türkçe", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_tr-tr") },
                new LanguageMenuItemModel(){Key="vi-vn",Display="Tiếng Việt", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_vi-vn") },
                new LanguageMenuItemModel(){Key="zh-cn",Display="简体中文", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_zh-cn") },
                new LanguageMenuItemModel(){Key="zh-tw",Display="繁体中文", LocalDisplay = ResourceHelper.LoadLanFromKey("Common_zh-tw") },
            };
            // Always true for the fixed list above; the guard only matters if the list is ever
            // built empty.
            if (LanguageCollection.Count > 0)
            {
                // Matches the saved language key exactly, so case or format differences fall
                // through to the zh-cn default.
                var lang = LanguageCollection.FirstOrDefault(x => x.Key == SoftwareInfoModel.Instance.Language);
                if (lang == null)
                {
                    // Fallback for an unknown saved key. For example, saved "xx-yy" is not in the
                    // list, so zh-cn is selected; LanguageChanged then sees "xx-yy" differ from
                    // "zh-cn" and applies and saves zh-cn.
                    var zhLang = LanguageCollection.SingleOrDefault(x => x.Key == "zh-cn");
                    if (zhLang != null)
                    {
                        zhLang.IsChecked = true;
                        CurrentLanguage = zhLang;
                    }
                }
                else
                {
                    // When the saved key matches, the CurrentLanguage assignment reaches
                    // LanguageChanged, which returns early because the key is already saved. Only
                    // the check mark and selection change.
                    lang.IsChecked = true;
                    CurrentLanguage = lang;
                }
            }
            // Called last, after the language selection (and any resource swap) has finished.
            LoginViewModelService.WinLoaded();
        }
        private void WindowMove(object j)
        {
            WindowOprHelper.MoveWindow("LoginView");
        }
        private void MinWindow(object j)
        {
            WindowOprHelper.MinWindow("LoginView");
        }
        private void CloseWindow(object j)
        {
            // Closing the login window ends the whole application, not just this window.
            Application.Current.Shutdown();
        }
        private void SettingLanguage(object j)
        {
            SettingLang = true;
        }

        #endregion

        protected override void InitializedAttribute()
        {
            Title = "IxvoVo";

            // Initial list from the installed language packages, with Key and Display only;
            // LocalDisplay stays unset until WinLoad replaces the list.
            LanguageCollection = new ObservableCollection<LanguageMenuItemModel>();
            var list = LanguageHelper.ReadLanguagePackage();
            foreach (var lang in list)
            {
                LanguageCollection.Add(new LanguageMenuItemModel()
                {
                    Key = lang.Key,
                    Display = lang.Name,
                });
            }
        }

        protected override void InitializedCommand()
        {
            WinLoadedCommand = new DelegateCommand<object>(WinLoad);
            TitleBarMouseDown = new DelegateCommand<object>(WindowMove);
            MiniCommand = new DelegateCommand<object>(MinWindow);
            CloseCommand = new DelegateCommand<object>(CloseWindow);
            SettingBtnCommand = new DelegateCommand<object>(SettingClick);
            LoginSettingCommand = new DelegateCommand<object>(LoginSetting);
            AboutCommand = new DelegateCommand<object>(About);
            SettingLangCommand = new DelegateCommand<object>(SettingLanguage);
        }

        private void SettingClick(object j)
        {
            LoginViewModelService.SettingBtnClick();
        }

        private void LoginSetting(object j)
        {
            LoginViewModelService.LoginSetting();
        }

        private void About(object j)
        {
            LoginViewModelService.About();
        }

        /// <summary>
        /// Applies CurrentLanguage to the whole application. It is called from the CurrentLanguage
        /// setter and is also public.
        /// </summary>
        public void LanguageChanged()
        {

            if (CurrentLanguage == null)
                return;

            // Skips all work when the selection already matches the saved language. This avoids
            // reloading resources and rewriting the config file on startup.
            if (SoftwareInfoModel.Instance.Language == CurrentLanguage.Key)
                return;
            else
            {
                // Closes the language picker and clears every check mark so that only the new item
                // ends up checked.
                SettingLang = false;
                foreach (var languageMenu in LanguageCollection)
                {
                    languageMenu.IsChecked = false;
                }

                var skin = new ResourceDictionary();
                // Relative pack path built from the key; for example, "fr-fr" gives
                // "/Lang/fr-fr.xaml", so each listed key needs a matching XAML file.
                skin.Source = new Uri(@"/Lang/" + CurrentLanguage.Key + ".xaml", UriKind.Relative);
                // Overwrites index 0 of the merged dictionaries, which needs at least one merged
                // dictionary to exist. Other dictionaries are left in place.
                Application.Current.Resources.MergedDictionaries[0] = skin;
                CurrentLanguage.IsChecked = true;
                // Called after the dictionary swap, so the localized names are reloaded once the
                // new resources are in place.
                RefreshLocalLanguage();
                SoftwareInfoModel.Instance.Language = CurrentLanguage.Key;
                // The saved setting is updated before the language package loads and before
                // subscribers are notified, so handlers of the event read the new key.
                LanguageHelper.LoadLanguagePackage(CurrentLanguage.Key);
                // Notifies subscribers of the language-changed event; the event carries no
                // arguments.
                EventAggregator<LanguageChangedEventArg>.Instance.Publish(null, null);
                var filePath = AppDomain.CurrentDomain.BaseDirectory + @"Config\SoftwareInfo.dat";
                // Saves the whole SoftwareInfoModel to Config\SoftwareInfo.dat under the
                // application base directory, so the choice is read back as the saved language
                // next time.
                XmlHelper.Write(SoftwareInfoModel.Instance, filePath);
            }

        }

        public void RefreshLocalLanguage()
        {
            foreach (var languageMenu in LanguageCollection)
            {
                // Each entry's name is looked up by "Common_" plus its key; for example, "de-de"
                // reads "Common_de-de".
                languageMenu.LocalDisplay = ResourceHelper.LoadLanFromKey("Common_" + languageMenu.Key);
            }
        }

        protected override void RegisterLanguageHandle()
        {

        }
    }
}
