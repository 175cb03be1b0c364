using System;
using System.Reflection;
using System.Windows;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.Views;

namespace NorriNor
{
    public partial class App : Application
    {
        /// <summary>
        /// The program's start: settings and texts first (view models read resources as they are
        /// built), then the registrations, the service layer and the event hub, then the login
        /// window. Closing the login window shuts the program down; logging in opens MainView
        /// (with it the tray icon, and the join of the meeting the command line names).
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Config\SoftwareInfo.dat names the language; its dictionary replaces the default one.
            string language = SoftwareInfoModel.Instance.Language;
            Resources.MergedDictionaries[0] = new ResourceDictionary { Source = new Uri("/Lang/" + language + ".xaml", UriKind.Relative) };
            LanguageHelper.LoadLanguagePackage(language);
            GlobalModel.SoftWareVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The command line names a meeting to join once signed in: the room, then its password.
            if (e.Args.Length > 0) StartupArgsModel.RoomName = e.Args[0];
            if (e.Args.Length > 1) StartupArgsModel.Password = e.Args[1];

            AppStartup.RegisterTypes();
            // The window and user-control keys, one list a group of screens.
            RegisterViewsA();
            RegisterViewsB();

            XmppService.BaiscService.Init();
            EventCenter.EventManager.ListenEvent();
            LastSettingsDPLService.ReadLastNumber();
            HistoryLoginPoolModel.GetInstance().LoadHistoryLoginList();
            NotifyIconManager.Init();
            NetWorkHelper.StartCheckNetwork();

            var login = new LoginView();
            WindowOprHelper.AddLogin("LoginView", login);
            login.Show();
        }
    }
}
