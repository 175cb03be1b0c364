/*
 * Backs the general settings screen, reading its state from process-wide singletons and writing it
 * back to them. Loaded copies three user flags from the current user info model, builds a fixed
 * list of 25 language choices and checks the one matching the stored language, falling back to
 * zh-cn. LanguageChanged acts only when the selection differs from the stored language. It swaps
 * the first merged resource dictionary, relabels every list item through RefreshLocalLanguage,
 * stores and loads the new language, publishes a change event and saves the settings file. All
 * three methods take the view model from ViewModelLocator and do nothing when it is null.
 */
using System;
using System.Linq;
using System.Windows;
using NorriNor.Helpers;
using MToolKit.MVVM.Framework;
using NorriNor.EventHandlers;
using NorriNor.Models;
using NorriNor.Services;

namespace NorriNor.ViewModels.Services
{
    public class CommonSettingViewModelService
    {
        public static void Loaded()
        {
            var vm = ViewModelLocator.GetInstance().CommonSettingVM;

            if (vm == null)
                return;
            // GetCurrentInfoModel is called once per flag, and IsMuteJoinRoom is filled from
            // IsOpenAudioMicrophone rather than from a field of the same name.
            vm.IsExitToTry = UserInfoDPLService.GetCurrentInfoModel().IsExitToTry;
            vm.IsMuteJoinRoom = UserInfoDPLService.GetCurrentInfoModel().IsOpenAudioMicrophone;
            vm.IsStartBySelf = UserInfoDPLService.GetCurrentInfoModel().IsStartBySelf;

            // Key is a culture code that also names the resource file /Lang/{Key}.xaml and the
            // resource key Common_{Key}. Display is the language's own name and never changes,
            // while LocalDisplay is its name in the current UI language and is the only field
            // RefreshLocalLanguage rewrites.
            vm.LanguageCollection = new System.Collections.ObjectModel.ObservableCollection<LanguageMenuItemModel>()
            {
                new LanguageMenuItemModel{Key="ar-ae",Display="بالعربية",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_ar-ae")},
                new LanguageMenuItemModel{Key="bn-bd",Display="বাংলা",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_bn-bd")},
                new LanguageMenuItemModel{Key="de-de",Display="Deutsch",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_de-de")},
                new LanguageMenuItemModel{Key="el-gr",Display="Ελληνική γλώσσα",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_el-gr")},
                new LanguageMenuItemModel{Key="en-us",Display="English",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_en-us")},
                new LanguageMenuItemModel{Key="es-es",Display="Español",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_es-es")},
                new LanguageMenuItemModel{Key="fa-ir",Display="فارسی",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_fa-ir")},
                new LanguageMenuItemModel{Key="fr-fr",Display="Français",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_fr-fr")},
                new LanguageMenuItemModel{Key="he-il",Display="עִברִית",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_he-il")},
                new LanguageMenuItemModel{Key="id-id",Display="Indonesia",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_id-id")},
                new LanguageMenuItemModel{Key="it-it",Display="Italiano",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_it-it")},
                new LanguageMenuItemModel{Key="ja-jp",Display="日本語",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_ja-jp")},
                new LanguageMenuItemModel{Key="ko-kr",Display="한국어",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_ko-kr")},
                new LanguageMenuItemModel{Key="ku-iq",Display="Kurdî",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_ku-iq")},
                new LanguageMenuItemModel{Key="ms-my",Display="Melayu",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_ms-my")},
                new LanguageMenuItemModel{Key="nl-nl",Display="Nederlands",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_nl-nl")},
                new LanguageMenuItemModel{Key="pl-pl",Display="Język polski",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_pl-pl")},
                new LanguageMenuItemModel{Key="pt-pt",Display="Português",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_pt-pt")},
                new LanguageMenuItemModel{Key="ro-ro",Display="Română",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_ro-ro")},
                new LanguageMenuItemModel{Key="ru-ru",Display="Русский",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_ru-ru")},
                new LanguageMenuItemModel{Key="th-th",Display="ไทย",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_th-th")},
                new LanguageMenuItemModel{Key="tr-tr",Display="Türkçe",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_tr-tr") },
                new LanguageMenuItemModel{Key="vi-vn",Display="Tiếng Việt",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_vi-vn")},
                new LanguageMenuItemModel{Key="zh-cn",Display="简体中文",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_zh-cn")},
                new LanguageMenuItemModel{Key="zh-tw",Display="繁体中文",LocalDisplay=ResourceHelper.LoadLanFromKey("Common_zh-tw")},
            };
            if (vm.LanguageCollection.Count > 0)
            {
                // Matching is an exact, case-sensitive comparison of Key. A stored "en-us" selects
                // English, but "en-US" matches nothing and falls through to the zh-cn branch.
                var currLanguage = vm.LanguageCollection.FirstOrDefault(x => x.Key == SoftwareInfoModel.Instance.Language);
                if (currLanguage == null)
                {
                    // SingleOrDefault would throw if zh-cn appeared twice; with the single entry
                    // above it returns that item.
                    var zhcnModel = vm.LanguageCollection.SingleOrDefault(x => x.Key == "zh-cn");
                    if (zhcnModel != null)
                    {
                        // The fallback only marks zh-cn in the view model;
                        // SoftwareInfoModel.Instance.Language keeps its unmatched value until
                        // LanguageChanged stores a new one.
                        zhcnModel.IsChecked = true;
                        vm.CurrentLanguage = zhcnModel;
                    }
                }
                else
                {
                    currLanguage.IsChecked = true;
                    vm.CurrentLanguage = currLanguage;
                }
            }

        }

        /// <summary>
        /// Re-reads each item's LocalDisplay from whatever resources are loaded now, using the same
        /// Common_{Key} pattern as Loaded. It has to run after the dictionary swap, or the names
        /// stay in the old language.
        /// </summary>
        public static void RefreshLocalLanguage()
        {
            var vm = ViewModelLocator.GetInstance().CommonSettingVM;

            if (vm != null)
            {
                foreach (var lm in vm.LanguageCollection)
                {
                    lm.LocalDisplay = ResourceHelper.LoadLanFromKey("Common_" + lm.Key);
                }
            }
        }

        public static void LanguageChanged()
        {
            CommonSettingViewModel vm = ViewModelLocator.GetInstance().CommonSettingVM;
            if (vm != null)
            {
                if (vm.CurrentLanguage == null)
                    return;
                // Reselecting the stored language skips the resource swap, the event and the file
                // write entirely.
                if (SoftwareInfoModel.Instance.Language != vm.CurrentLanguage.Key)
                {
                    // Every item is unchecked first so that only the new choice ends up checked.
                    foreach (var lm in vm.LanguageCollection)
                    {
                        lm.IsChecked = false;
                    }
                    // Slot 0 of the application's merged dictionaries is replaced, so the language
                    // dictionary must be the first merged dictionary and at least one must exist.
                    // A key of fr-fr loads /Lang/fr-fr.xaml.
                    var dict = new ResourceDictionary() { Source = new Uri("/Lang/" + vm.CurrentLanguage.Key + ".xaml", UriKind.Relative) };
                    Application.Current.Resources.MergedDictionaries[0] = dict;
                    vm.CurrentLanguage.IsChecked = true;
                    // Runs after the swap so that LoadLanFromKey reads from the new dictionary.
                    RefreshLocalLanguage();
                    // Stored before the write below so that the saved settings carry the new key.
                    SoftwareInfoModel.Instance.Language = vm.CurrentLanguage.Key;
                    LanguageHelper.LoadLanguagePackage(vm.CurrentLanguage.Key);
                    // The event is published with a null sender and null argument, so listeners
                    // must read the new language from SoftwareInfoModel.
                    EventAggregator<LanguageChangedEventArg>.Instance.Publish(null, null);
                    // The whole SoftwareInfoModel singleton is written through XmlHelper to
                    // Config\SoftwareInfo.dat under the application base directory.
                    string sInfoFile = AppDomain.CurrentDomain.BaseDirectory + @"Config\SoftwareInfo.dat";
                    XmlHelper.Write<SoftwareInfoModel>(SoftwareInfoModel.Instance, sInfoFile);
                }
            }
        }
    }
}
