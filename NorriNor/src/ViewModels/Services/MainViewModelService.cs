/*
 * Drives the main window's behaviour through static handlers that its view model and the event
 * aggregator call: window placement and joining a room named at startup, the personal and
 * enterprise contact books, booked meetings, calls, sharing, search, logout and shutdown. State is
 * shared through static fields: the cached contact books, a gate flag that stops most user
 * actions, and a one-slot semaphore that serialises every rebuild of the booked-meeting list
 * against a once-started status loop. The enterprise tree is built from the server reply by
 * GetEnterpriseShowModels and GetShowModelFromGroup. updateEnterpriseCount stamps "(n)" member
 * counts on its groups, and NoticeRBookChanged patches single nodes that the breadth-first finders
 * locate. Work that runs on threads or tasks returns to the UI through
 * Application.Current.Dispatcher before it touches the view model or any window.
 */
using CallService;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NorriNor.Controls.Base;
using IxbeTor.EventArg;
using IxbeTor.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NorriNor.Consts;
using NorriNor.EventCenter;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using UpdateLib;

namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// viewmodel事件处理服务
    /// </summary>
    public class MainViewModelService
    {
        /// <summary>
        /// Created anew by each CopyLink call; it hides the copy-success notice two seconds after a
        /// copy, and Timer_Tick stops it and sets this field back to null.
        /// </summary>
        private static DispatcherTimer timer;

        private static readonly object lockObject = new object();
        private static readonly object lockmetting = new object();

        /// <summary>
        /// Personal contact book last read from disk by GetLocalUserContact; it is replaced only
        /// when that read returns at least one contact.
        /// </summary>
        public static LocalUserContactModel LocalUserContact = new LocalUserContactModel();
        /// <summary>
        /// Enterprise book last read from disk by GetLocalEnterpriseContact; its Version decides
        /// which version GetEnterpriseContact asks the server for, and an empty Version means a
        /// full fetch ("-1").
        /// </summary>
        public static LocalEnterpriseContactModel LocalEnterpriseContact = new LocalEnterpriseContactModel();
        public static bool isLoadUserInfo = false;

        /// <summary>
        /// Makes sure GetBookConfInfosAsync starts UpdateAppointedMettingStatus only once; the loop
        /// sets it back to false when it ends after logout, so the next refresh can start a new
        /// loop.
        /// </summary>
        private static bool isUpdateAppointedMettingStatusCalled = false;
        /// <summary>
        /// One-slot semaphore that BookMeeting_Event, GetBookConfInfosAsync and
        /// UpdateAppointedMettingStatus each take before touching AppointMeetingInfos, so a rebuild
        /// of the list and a status pass never interleave; WaitAsync lets async callers wait
        /// without blocking a thread.
        /// </summary>
        private static readonly SemaphoreSlim AsyncLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Gate value: while it is 1, adding, deleting and editing contacts, placing calls,
        /// creating rooms, joining booked meetings and the double-click handler all return at once.
        /// </summary>
        public static int ContectIsClose = 0;

        /// <summary>
        /// WinLoaded
        /// </summary>
        public async static void WinLoaded()
        {
            // Left = work-area width − window width − 10% of work-area width, which puts the right
            // edge 10% in from the right. Top = H − h − (H − h)/2 = (H − h)/2, which centres the
            // window vertically. For a 1920×1040 work area and a 400×700 window: Left = 1920 − 400
            // − 192 = 1328, Top = 1040 − 700 − 170 = 170.
            var view = WindowOprHelper.GetWindow("MainView");
            double Left = SystemParameters.WorkArea.Width - view.Width - SystemParameters.WorkArea.Width * 0.1;
            double Top = SystemParameters.WorkArea.Height - view.Height - (SystemParameters.WorkArea.Height - view.Height) / 2.0;
            WindowOprHelper.SetWindowPosition("MainView", Left, Top);
            //界面初始化处理
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            // Each load starts with the personal-data panel closed.
            vm.OpenPersonalData = false;
            // 加载通话记录
            UserInfoDPLService.LoadCallRecord(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl);

            // UnInit before Init means Init always runs on a reset helper, also when the main
            // window loads again after an earlier session.
            RoomMemberInfoChangedHelper.UnInit();
            RoomMemberInfoChangedHelper.Init();

            //ContactPoolModel构建
            ContactPoolModel.GetInstance().SetDisplayContactItems(vm.ContactCollection);

            #region 消息处理
            // WinClosed removes this handler, so each load and close stays paired and one booking
            // result opens only one detail window.
            EventAggregator<BookMeettingEventArgs>.Instance.Event += BookMeeting_Event;
            #endregion

            // The exit-enterprise button stays visible only for the two known server addresses
            // below, which map to fixed HTTPS portals. Any other configured value is used as a
            // host name: the link is built to its port 9906 login page, and the button is hidden.
            vm.ExitEnterpriseVisibility = Visibility.Visible;
            if (SoftwareInfoModel.Instance.GetSysConfigUrl == "http://test.videoconf.example")
                vm.CreateEnterpriseUri = new Uri("https://tcloud.videoconf.example");
            else if (SoftwareInfoModel.Instance.GetSysConfigUrl == "http://videoconf.example")
                vm.CreateEnterpriseUri = new Uri("https://cloud.videoconf.example");
            else
            {
                vm.CreateEnterpriseUri = new Uri($"http://{SoftwareInfoModel.Instance.GetSysConfigUrl}:9906/login");
                vm.ExitEnterpriseVisibility = Visibility.Collapsed;
            }


                // The call is not awaited, so the window keeps loading while device information is
                // fetched.
                DeviceInfoDPLService.GetDeviceInfoAsync();

            // Refreshes the tray menu texts in the current language.
            ViewModelLocator.GetInstance().TaskbarIconVM.LanguageChanged();
            // The tray icon (App resources) shows from the first main window on; false keeps
            // the process out of Windows' efficiency mode.
            ((H.NotifyIcon.TaskbarIcon)Application.Current.FindResource("TaskbarIcon")).ForceCreate(false);

            // The video-on and personal-number choices are copied from the saved user info so the
            // home page shows them at once.
            vm.IsStartVideo = UserInfoDPLService.GetCurrentInfoModel().IsStartVideo;
            vm.IsUsePersonalNum = UserInfoDPLService.GetCurrentInfoModel().IsUsePersonalNum;

            // Only a launch that carried a room name goes on to join a room automatically; a
            // normal start ends here.
            if (string.IsNullOrEmpty(StartupArgsModel.RoomName))
                return;

            // The join starts two seconds after loading; the delay is awaited, so the UI stays
            // responsive in the meantime.
            await Task.Delay(2000);

            string pass = "";
            // A null startup password becomes "" for CallingInfoService, while ConferenceService
            // gets StartupArgsModel.Password as it stands.
            pass = string.IsNullOrEmpty(StartupArgsModel.Password) ? "" : StartupArgsModel.Password;
            CallingInfoService.JoinRoom(StartupArgsModel.RoomName, pass, false, false, false);
            ConferenceService.JoinRoom(StartupArgsModel.RoomName, StartupArgsModel.Password, UserInfoDPLService.GetCurrentInfoModel().NickName, UserInfoDPLService.GetCurrentInfoModel().IconPath, true, true, false, false, false, false);
            ViewModelLocator.GetInstance().JoiningRoomVm.JoinTip = ResourceHelper.LoadLanFromKey("JoiningRoomView_Joining");
            WindowOprHelper.CreateWindow("JoiningRoomView");
            // The startup arguments are cleared after use, so a later load of the main window, for
            // example after logging in again, does not join the same room a second time.
            StartupArgsModel.RoomName = "";
            StartupArgsModel.Password = "";
        }

        /// <summary>
        /// Counterpart of WinLoaded: it unsubscribes BookMeeting_Event so a closed window gets no
        /// booking results and a later load does not add a second handler.
        /// </summary>
        public static void WinClosed()
        {
            #region 消息处理
            EventAggregator<BookMeettingEventArgs>.Instance.Event -= BookMeeting_Event;
            #endregion
        }

        /// <summary>
        /// 退出企业
        /// </summary>
        public async static void ExitEnterprise()
        {
            // Asks for confirmation first; the dialog result is true only when the user confirms.
            ViewModelLocator.GetInstance().ComfirmVM.Tip = ResourceHelper.LoadLanFromKey("MainView_ComfirmExitEnterprise");
            var result = WindowOprHelper.CreateDialogWindow("ComfirmView");
            if (result)
            {
                var addr = CommonKey.ExitEnterprise + "/" + UserInfoDPLService.GetCurrentInfoModel().Number;
                // The GET to CommonKey.ExitEnterprise/<own number> runs on the thread pool so the
                // UI thread is not blocked while it waits for the server.
                var res = await Task.Run(() => HttpHelper.Get(addr));
                RecvExitEnterpriseResult recvExit = JsonConvert.DeserializeObject<RecvExitEnterpriseResult>(res);
                // The enterprise tree is fetched again afterwards; the server's answer to that
                // fetch ("notExistsAddrBook" or new data) decides whether the tree is cleared or
                // rebuilt.
                GetEnterpriseContact();
            }
        }

        /// <summary>
        /// Handles the result of a booking. On failure it shows a notice. On success it closes both
        /// booking windows, reloads all bookings from the server, rebuilds the list under AsyncLock
        /// and opens the detail window for the new booking.
        /// </summary>
        private async static void BookMeeting_Event(object arg1, BookMeettingEventArgs arg2)
        {
            var vm = ViewModelLocator.GetInstance().MainVM;
            if (!arg2.Result)
            {
                // The notice is posted to the dispatcher from a new thread with BeginInvoke, so
                // this handler returns before the modal notice is shown.
                Thread thread = new Thread(delegate ()
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NoticeView noticeMain = new NoticeView(ResourceHelper.LoadLanFromKey("MainView_BookMeetingFailTip"));
                        noticeMain.ShowDialog();
                    }));
                });
                thread.Start();
            }
            else
            {
                try
                {
                    // The windows are closed on the UI thread whichever thread raised the event,
                    // and before the reload, so they are gone while the server is queried.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        WindowOprHelper.CloseWindow("AppointmentMeetingView");
                        WindowOprHelper.CloseWindow("BookRoomSelectTimeView");
                    });
                    // The server request runs before the semaphore is taken, so the status loop is
                    // not held up while waiting for the network.
                    List<BookMeeting> meetings = await NorriNor.Services.RendaLia.GetBookMeetingsAsync(CommonKey.RoomBook, UserInfoDPLService.UserAccount.Number, UserInfoDPLService.Jid);

                    await AsyncLock.WaitAsync();
                    try
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            vm.AppointMeetingInfos.Clear();
                            // The new list comes from ToProcessAppointmentInformation: it is
                            // sorted by local start time and leaves out meetings that have already
                            // ended.
                            vm.AppointMeetingInfos = CollectionUtils.ToObservableCollection(ToProcessAppointmentInformation(meetings));
                            // The detail window shows the entry whose BookId matches the event's
                            // roomId; if none matches, for example because the meeting has already
                            // ended, CurrentMeetingInfo becomes null.
                            ViewModelLocator.GetInstance().AppointmentDetailVm.CurrentMeetingInfo = vm.AppointMeetingInfos.FirstOrDefault(x => x.BookId == arg2.roomId);
                            WindowOprHelper.CreateWindow("AppointmentDetailView");
                        });
                    }
                    finally
                    {
                        AsyncLock.Release();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #region 敏感字处理
        /// <summary>
        /// 加载敏感词
        /// </summary>
        private static void LoadSensitiveWords()
        {
            // Runs on a background task: each of the nine resource word lists is split on '\n'
            // into the helper's set, and initWordsLib runs only after all nine have been added.
            Task.Factory.StartNew(() =>
            {
                SensitiveWordsHelper.InitHashSet(Properties.Resources.反动, '\n');
                SensitiveWordsHelper.InitHashSet(Properties.Resources.广告, '\n');
                SensitiveWordsHelper.InitHashSet(Properties.Resources.政治类, '\n');
                SensitiveWordsHelper.InitHashSet(Properties.Resources.暴恐词库, '\n');
                SensitiveWordsHelper.InitHashSet(Properties.Resources.民生, '\n');
                SensitiveWordsHelper.InitHashSet(Properties.Resources.涉枪涉爆违法信息关键词, '\n');
                SensitiveWordsHelper.InitHashSet(Properties.Resources.网址, '\n');
                SensitiveWordsHelper.InitHashSet(Properties.Resources.色情词库, '\n');
                SensitiveWordsHelper.InitHashSet(Properties.Resources.敏感词, '\n');
                SensitiveWordsHelper.initWordsLib();
            });
        }
        #endregion

        #region 会议处理
        /// <summary>
        /// 查看预约会议
        /// </summary>
        /// <param name="model"></param>
        public static void ViewMeetingDetail(AppointMeetingInfoModel model)
        {
            // The detail is opened as a dialog, and the row's popup is closed only once that
            // dialog call returns.
            ViewModelLocator.GetInstance().AppointmentDetailVm.CurrentMeetingInfo = model;
            WindowOprHelper.CreateDialogWindow("AppointmentDetailView");
            model.MorePopupIsOpen = false;
        }
        #endregion

        #region 联系人
        /// <summary>
        /// 读取本地通讯录
        /// </summary>
        /// <returns></returns>
        public static async Task GetLocalUserContact()
        {
            // Reads the personal book saved for this account and server. If the file is missing or
            // empty, the else branch asks the server for a full batch (version "0") and shows an
            // empty book header.
            LocalUserContactModel model = UserContactDPLService.ReadContact(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl);
            if (model != null && (model.Contacts.Count > 0))
            {
                var vm = ViewModelLocator.GetInstance().MainVM;
                ObservableCollection<ContactItemModel> oldcontacts = new ObservableCollection<ContactItemModel>();
                foreach (var contact in model.Contacts)
                {
                    // Entries whose number or name is "#" are left out of the list and of
                    // everything built from it below.
                    if (contact.MzNumber != "#" && contact.Name != "#")
                    {
                        oldcontacts.Add(contact);
                    }
                }
                // Order matters: the view collection, then the tree built from it (which also sets
                // IsDevice on each contact), then the contact pool, and only then the cache, all
                // sharing the same contact objects.
                vm.ContactCollection = oldcontacts;
                vm.BindingContact = GetShowCollction(oldcontacts);
                ContactPoolModel.GetInstance().SetAllContact(oldcontacts);
                LocalUserContact = model;
                LogHelper.LogInfo("LocalUserContactCount" + LocalUserContact.Contacts.Count);
                // Polls every 10 ms until CommonKey.MyIfBatch holds a value, because it is the
                // first argument of the batch avatar request below; there is no time limit on this
                // wait.
                bool isload = false;
                while (!isload)
                {
                    if (!string.IsNullOrEmpty(CommonKey.MyIfBatch))
                    {
                        isload = true;
                    }
                    await Task.Delay(10);
                }
                if (oldcontacts.Count > 0)
                {
                    // The numbers are passed in the same order as the contacts, one per contact.
                    string[] user = new string[oldcontacts.Count];
                    for (int i = 0; i < oldcontacts.Count; i++)
                    {
                        user[i] = oldcontacts[i].MzNumber;
                    }

                    // One batch request fetches profile data for all saved numbers; an empty reply
                    // leaves every avatar as it was.
                    var info = await NorriNor.Services.RendaLia.GetOtherInfoBatch(CommonKey.MyIfBatch, UserInfoDPLService.Jid, user);
                    if (!string.IsNullOrEmpty(info))
                    {
                        ContactAvatarInfoModel root = JsonConvert.DeserializeObject<ContactAvatarInfoModel>(info);
                        if (root?.Data?.Count() > 0)
                        {
                            foreach (var item in root.Data)
                            {
                                foreach (var cont in oldcontacts)
                                {
                                    // A server entry matches a contact by either its mobile or its
                                    // number, and an AvatarId equal to the text "null" is skipped.
                                    // Each pair is checked (entries × contacts), so when several
                                    // entries match one contact, the last one wins.
                                    if ((item.Mobile == cont.MzNumber || item.Number == cont.MzNumber) && item.AvatarId != "null")
                                    {
                                        cont.AvatarId = item.AvatarId;
                                    }
                                }
                            }
                        }
                    }

                }
                // When the version saved with the book differs from the user's ContactVer, the
                // server is asked for the changes since the saved version.
                if (UserInfoDPLService.GetCurrentInfoModel().ContactVer != model.Version)
                    XmppService.OptionalService.GetContactBatch(model.Version);
            }
            else
            {
                XmppService.OptionalService.GetContactBatch("0");
                CreateLocalUserContact();
            }
        }

        public static void CreateLocalUserContact()
        {
            // Runs on the UI thread and adds a single "(0)" personal-book header, so an account
            // with no saved contacts still shows the book node.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var vm = ViewModelLocator.GetInstance().MainVM;
                BindingContactModel bc = new BindingContactModel();
                bc.Name = ResourceHelper.LoadLanFromKey("MainView_PersonalAddrBook") + "(0)";
                vm.BindingContact.Add(bc);
            });
        }

        /// <summary>
        /// Restores the enterprise tree from disk at start. The name and tooltip default to the
        /// no-enterprise text and are replaced only when a saved book exists.
        /// </summary>
        public static void GetLocalEnterpriseContact()
        {
            LocalEnterpriseContactModel model = UserContactDPLService.ReadEnterpriseContact(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl);
            ViewModelLocator.GetInstance().MainVM.EnterPriseName = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
            ViewModelLocator.GetInstance().MainVM.EnterPriseNameTip = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
            if (model == null)
            {
                ViewModelLocator.GetInstance().MainVM.NoEnterpriseTipVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                ViewModelLocator.GetInstance().MainVM.NoEnterpriseTipVisibility = System.Windows.Visibility.Collapsed;
                ViewModelLocator.GetInstance().MainVM.EnterpriseNumber = model.CompanyName;
                ViewModelLocator.GetInstance().MainVM.EnterpriseAdmin = model.NickName;
                UserInfoDPLService.UserAccount.EnterpriseName = model.CompanyName;
                ViewModelLocator.GetInstance().MainVM.EnterPriseName = model.CompanyName;
                SetEnterpriseNameTooltip();
            }
            // The tree view always gets a fresh collection; it is empty when no book was saved,
            // and the cache is replaced only when one was.
            ObservableCollection<EnterpriseShowModel> EnterpriseShowModels = new ObservableCollection<EnterpriseShowModel>();
            if (model != null)
            {
                model.LocalContacts.ForEach(p => EnterpriseShowModels.Add(p));
                LocalEnterpriseContact = model;
            }
            ViewModelLocator.GetInstance().MainVM.EnterpriseShowModels = EnterpriseShowModels;
            if (EnterpriseShowModels.Count > 0)
            {
                // The saved root name carries a "(count)" suffix, and LastIndexOf("(") strips only
                // the last bracket group: for example "Team(12)" gives "Team" for the enterprise
                // name and the account.
                if (EnterpriseShowModels[0].Name.Contains("(") && EnterpriseShowModels[0].Name.EndsWith(")"))
                {
                    int index = EnterpriseShowModels[0].Name.LastIndexOf("(");
                    string CompanyName0 = EnterpriseShowModels[0].Name.Substring(0, index);
                    ViewModelLocator.GetInstance().MainVM.EnterPriseName = CompanyName0;
                    SetEnterpriseNameTooltip();
                    UserInfoDPLService.UserAccount.EnterpriseName = CompanyName0;
                }
                LogHelper.LogInfo("Local Enterprise Name: " + EnterpriseShowModels[0].Name);
                // updateEnterpriseCount recounts the leaf contacts and rewrites every sub-group
                // name with its own "(n)"; the root name is then given the total.
                int count = updateEnterpriseCount(EnterpriseShowModels[0]);
                // A name over 16 characters keeps its first 16 and gets "..." before the count
                // suffix; a shorter name just gets the count appended.
                if (EnterpriseShowModels[0].Name.Length > 16)
                {
                    EnterpriseShowModels[0].Name = EnterpriseShowModels[0].Name.Substring(0, 16) + "...(" + count.ToString() + ")";
                }
                else
                {
                    EnterpriseShowModels[0].Name = EnterpriseShowModels[0].Name + "(" + count.ToString() + ")";
                }
                // The first two children are the member and device groups, and they are relabelled
                // in the current language while their "(n)" suffix is kept. For "Members(5)":
                // index = 7, cut = 10 − 7 = 3, Substring(10 − 3) = "(5)", and the result is the
                // member label + "(5)". Names without a trailing bracket group keep their text.
                for (int i = 0; i < 2; i++)
                {
                    string name = "";
                    if (EnterpriseShowModels.Count > 0 && EnterpriseShowModels[0].Contacts.Count > i)
                    {
                        if (EnterpriseShowModels[0].Contacts[i].Name.Contains("(") && EnterpriseShowModels[0].Contacts[i].Name.EndsWith(")"))
                        {
                            name = EnterpriseShowModels[0].Contacts[i].Name;
                        }
                        var index = EnterpriseShowModels[0].Contacts[i].Name.IndexOf("(");
                        var cut = EnterpriseShowModels[0].Contacts[i].Name.Length - index;
                        if (i == 0)
                        {
                            if (!string.IsNullOrEmpty(name))
                                EnterpriseShowModels[0].Contacts[i].Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseMember") + name.Substring(name.Length - cut);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(name))
                                EnterpriseShowModels[0].Contacts[i].Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseDevice") + name.Substring(name.Length - cut);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one pushed change of the enterprise book ("add", "del" or "up") to the tree on
        /// the UI thread. BeginInvoke queues the work, so this method returns before the change is
        /// applied; any other Act value changes nothing.
        /// </summary>
        public static void NoticeRBookChanged(NoticeRBookInfo jsoninfo)
        {
            var vm = ViewModelLocator.GetInstance().MainVM;
            if (jsoninfo == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (jsoninfo.EnterBook != null)
                    {
                        switch (jsoninfo.EnterBook.Act)
                        {
                            case "add":
                                // Changes are applied only when a tree is already shown; otherwise
                                // the push is ignored.
                                if (vm.EnterpriseShowModels?.Count > 0)
                                {
                                    ViewModelLocator.GetInstance().MainVM.NoEnterpriseTipVisibility = System.Windows.Visibility.Collapsed;
                                    EnterpriseShowModel group = FindNodeByGroupId(vm.EnterpriseShowModels[0], jsoninfo.EnterBook.GroupId);
                                    // An unknown GroupId means the local tree does not match the
                                    // server, so the whole book is fetched again instead of being
                                    // patched.
                                    if (group == null) { GetEnterpriseContact(); return; }
                                    EnterpriseShowModel add = new EnterpriseShowModel()
                                    {
                                        Name = jsoninfo.EnterBook.NickName,
                                        Number = jsoninfo.EnterBook.MzNumber,
                                        Id = jsoninfo.EnterBook.BookId,
                                    };
                                    // A new node counts as a device when its group's name contains
                                    // the localized device label, because groups carry no device
                                    // flag of their own.
                                    if (group.Name.Contains(ResourceHelper.LoadLanFromKey("MainView_EnterpriseDevice")))
                                    {
                                        add.IsDevice = true;
                                    }
                                    else
                                    {
                                        add.IsDevice = false;
                                    }

                                    group.Contacts.Add(add);

                                    // After the node is added, all group counts are rebuilt. The
                                    // root's suffix is then cut at its first "(", so a company
                                    // name that itself contains "(" is shortened there. The count
                                    // is added back with the same 16-character rule used
                                    // elsewhere.
                                    var count = updateEnterpriseCount(vm.EnterpriseShowModels[0]);
                                    if (vm.EnterpriseShowModels[0].Name.EndsWith(")"))
                                    {
                                        var index = vm.EnterpriseShowModels[0].Name.IndexOf('(');
                                        vm.EnterpriseShowModels[0].Name = vm.EnterpriseShowModels[0].Name.Substring(0, index);
                                    }
                                    vm.EnterPriseName = vm.EnterpriseShowModels[0].Name;
                                    if (vm.EnterpriseShowModels[0].Name.Length > 16)
                                    {
                                        vm.EnterpriseShowModels[0].Name = vm.EnterpriseShowModels[0].Name.Substring(0, 16) + "...(" + count.ToString() + ")";
                                    }
                                    else
                                    {
                                        vm.EnterpriseShowModels[0].Name = vm.EnterpriseShowModels[0].Name + "(" + count.ToString() + ")";
                                    }

                                }
                                break;
                            case "del":
                                if (vm.EnterpriseShowModels?.Count > 0)
                                {
                                    EnterpriseShowModel group = FindNodeByGroupId(vm.EnterpriseShowModels[0], jsoninfo.EnterBook.GroupId);
                                    // A push for a group or node that is not in the tree is
                                    // ignored.
                                    if (group == null) return;
                                    EnterpriseShowModel delete = FindNodeByBookId(vm.EnterpriseShowModels[0], jsoninfo.EnterBook.BookId);
                                    if (delete == null) return;
                                    // When the deleted node is the current user (matched by number
                                    // or mobile), the user has left the enterprise: the whole tree
                                    // and the saved book are cleared instead of removing one node.
                                    if (UserInfoDPLService.GetCurrentInfoModel().Mobile == delete.Number || delete.Number == UserInfoDPLService.GetCurrentInfoModel().Number)
                                    {
                                        ClearEnterpriseTree();
                                        vm.NoEnterpriseTipVisibility = System.Windows.Visibility.Visible;
                                        UserInfoDPLService.GetCurrentInfoModel().InCompany = false;
                                        return;
                                    }
                                    group.Contacts.Remove(delete);
                                    var count = updateEnterpriseCount(vm.EnterpriseShowModels[0]);
                                    if (vm.EnterpriseShowModels[0].Name.EndsWith(")"))
                                    {
                                        var index = vm.EnterpriseShowModels[0].Name.IndexOf('(');
                                        vm.EnterpriseShowModels[0].Name = vm.EnterpriseShowModels[0].Name.Substring(0, index);
                                    }
                                    vm.EnterPriseName = vm.EnterpriseShowModels[0].Name;
                                    if (vm.EnterpriseShowModels[0].Name.Length > 16)
                                    {
                                        vm.EnterpriseShowModels[0].Name = vm.EnterpriseShowModels[0].Name.Substring(0, 16) + "...(" + count.ToString() + ")";
                                    }
                                    else
                                    {
                                        vm.EnterpriseShowModels[0].Name = vm.EnterpriseShowModels[0].Name + "(" + count.ToString() + ")";
                                    }
                                }
                                break;
                            case "up":
                                if (vm.EnterpriseShowModels?.Count > 0)
                                {
                                    EnterpriseShowModel update = FindNodeByBookId(vm.EnterpriseShowModels[0], jsoninfo.EnterBook.BookId);
                                    // Only fields that the push carries (non-null) and that differ
                                    // from the node are written, so a partial update keeps the
                                    // other values.
                                    if (jsoninfo.EnterBook.NickName != null && update.Name != jsoninfo.EnterBook.NickName)
                                        update.Name = jsoninfo.EnterBook.NickName;
                                    if (jsoninfo.EnterBook.AvatarId != null && update.AvatarId != jsoninfo.EnterBook.AvatarId)
                                    {
                                        update.AvatarId = jsoninfo.EnterBook?.AvatarId;
                                    }
                                }
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error while patching is logged with its stack trace only; the tree keeps
                    // whatever changes were made before the error.
                    MToolkit.Log.LogHelper.LogError("Update Enterprise Err:" + ex.StackTrace);
                }
            }));
        }

        /// <summary>
        /// Returns how many contacts with a non-empty Number lie below model, and as it goes
        /// renames every nested group to "name(count)". For example, a group "Sales" holding two
        /// contacts and a sub-group "East" with one contact becomes "East(1)" and "Sales(3)", and 3
        /// is added to the parent's count. The node passed in is not renamed.
        /// </summary>
        private static int updateEnterpriseCount(EnterpriseShowModel model)
        {
            int count = 0;
            foreach (var member in model.Contacts)
            {
                // A non-empty Number marks a contact leaf, which counts as one.
                if (!string.IsNullOrEmpty(member.Number))
                {
                    count++;
                }
                else if (member.Contacts.Count > 0 || member.Number == null)
                {
                    int res = updateEnterpriseCount(member);
                    // An old "(n)" is cut at the first "(" before the new count is added, so
                    // repeated calls do not stack suffixes.
                    if (member.Name.EndsWith(")"))
                    {
                        var s = member.Name.IndexOf("(");
                        var w = member.Name.IndexOf(')');
                        member.Name = member.Name.Substring(0, s);
                    }
                    member.Name = member.Name + "(" + res.ToString() + ")";
                    count += res;
                }
            }
            return count;
        }

        /// <summary>
        /// Breadth-first search from model, the root included; it returns the first node in level
        /// order whose Id equals BookId, or null when model is null or no node matches.
        /// </summary>
        private static EnterpriseShowModel FindNodeByBookId(EnterpriseShowModel model, string BookId)
        {
            if (model == null)
            {
                return null;
            }
            Queue<EnterpriseShowModel> nodes = new Queue<EnterpriseShowModel>();
            nodes.Enqueue(model);

            while (nodes.Count > 0)
            {
                EnterpriseShowModel currentNode = nodes.Dequeue();
                if (currentNode.Id == BookId)
                {
                    return currentNode;
                }
                if (currentNode.Contacts != null)
                {
                    foreach (var node in currentNode.Contacts)
                    {
                        nodes.Enqueue(node);
                    }
                }

            }
            return null; // 未找到对应BookId的节点
        }

        /// <summary>
        /// Same breadth-first search as FindNodeByBookId, but it compares GroupId, so the group
        /// closest to the root wins when several share an id.
        /// </summary>
        private static EnterpriseShowModel FindNodeByGroupId(EnterpriseShowModel model, string GroupId)
        {
            if (model == null)
            {
                return null;
            }
            Queue<EnterpriseShowModel> nodes = new Queue<EnterpriseShowModel>();
            nodes.Enqueue(model);

            while (nodes.Count > 0)
            {
                EnterpriseShowModel currentNode = nodes.Dequeue();
                if (currentNode.GroupId == GroupId)
                {
                    return currentNode;
                }
                if (currentNode.Contacts != null)
                {
                    foreach (var node in currentNode.Contacts)
                    {
                        nodes.Enqueue(node);
                    }
                }

            }
            return null; // 未找到对应GroupId的节点
        }

        /// <summary>
        /// Fetches the enterprise book from the server and applies it on the UI thread. The version
        /// sent is the cached one, or "-1" for a full download when no book is cached.
        /// </summary>
        public static void GetEnterpriseContact()
        {
            string ver = "";
            ver = string.IsNullOrEmpty(LocalEnterpriseContact.Version) ? "-1" : LocalEnterpriseContact.Version;
            // A user flagged as in a company while no enterprise number is shown gets a full
            // download even if a version is cached, because the cached book cannot be used to fill
            // the view.
            if (UserInfoDPLService.GetCurrentInfoModel().InCompany && string.IsNullOrEmpty(ViewModelLocator.GetInstance().MainVM.EnterpriseNumber) && !string.IsNullOrEmpty(LocalEnterpriseContact.Version))
                ver = "-1";
            Task.Run(() =>
            {
                // The GET runs on the pool thread and the result is handled with
                // Dispatcher.Invoke, so every view-model write happens on the UI thread.
                var resJosn = HttpHelper.Get(CommonKey.EnterpriseContact + UserInfoDPLService.UserAccount.Number + "/" + ver);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (!string.IsNullOrEmpty(resJosn))
                    {
                        var msgModel = JsonConvert.DeserializeObject<EnterpriseContactRepModel>(resJosn);
                        if (msgModel.data != null)
                        {
                            var model = msgModel.data;
                            string Version = msgModel.data.Version;
                            ViewModelLocator.GetInstance().MainVM.EnterpriseNumber = msgModel.data.companyCode;
                            ViewModelLocator.GetInstance().MainVM.EnterpriseAdmin = msgModel.data.nickName;
                            if (model == null)
                                return;
                            UserInfoDPLService.UserAccount.EnterpriseName = model.CompanyName;
                            UserInfoDPLService.GetCurrentInfoModel().InCompany = true;
                            ViewModelLocator.GetInstance().MainVM.EnterPriseName = model.CompanyName;
                            SetEnterpriseNameTooltip();
                            // Two separate trees are built from the same reply: the shown one may
                            // get its root name shortened below, while the saved one keeps the
                            // full name so the shortening is never written to disk.
                            ObservableCollection<EnterpriseShowModel> EnterpriseShowModels = new ObservableCollection<EnterpriseShowModel>() { GetEnterpriseShowModels(model) };
                            ObservableCollection<EnterpriseShowModel> DBEnterpriseShowModels = new ObservableCollection<EnterpriseShowModel>() { GetEnterpriseShowModels(model) };
                            if (EnterpriseShowModels.Count > 0)
                            {
                                ViewModelLocator.GetInstance().MainVM.NoEnterpriseTipVisibility = System.Windows.Visibility.Collapsed;
                                if (EnterpriseShowModels[0].Name.Length > 16)
                                {
                                    // A long root keeps its first 16 characters, then "...", then
                                    // its last bracket group. For example, "International Research
                                    // Group(40)" (32 characters) becomes "International
                                    // Re...(40)".
                                    if (EnterpriseShowModels[0].Name.Length > 16 && EnterpriseShowModels[0].Name.Contains("(") && EnterpriseShowModels[0].Name.EndsWith(")"))
                                    {
                                        var index = EnterpriseShowModels[0].Name.LastIndexOf("(");
                                        EnterpriseShowModels[0].Name = EnterpriseShowModels[0].Name.Substring(0, 16) + "..." + EnterpriseShowModels[0].Name.Substring(index);
                                    }
                                }
                                ViewModelLocator.GetInstance().MainVM.EnterpriseShowModels = EnterpriseShowModels;
                                UserContactDPLService.SaveEnterpriseContact(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl, new LocalEnterpriseContactModel
                                {
                                    Version = Version,
                                    CompanyCode = msgModel.data.companyCode,
                                    CompanyName = model.CompanyName,
                                    NickName = msgModel.data.nickName,
                                    LocalContacts = DBEnterpriseShowModels.ToList(),
                                });
                            }
                        }
                        else if (msgModel.msg == "notExistsAddrBook")
                        {
                            ViewModelLocator.GetInstance().MainVM.EnterpriseNumber = "";
                            ViewModelLocator.GetInstance().MainVM.EnterpriseAdmin = "";
                            ViewModelLocator.GetInstance().MainVM.EnterPriseName = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
                            ViewModelLocator.GetInstance().MainVM.EnterPriseNameTip = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
                            ViewModelLocator.GetInstance().MainVM.NoEnterpriseTipVisibility = System.Windows.Visibility.Visible;
                            UserInfoDPLService.GetCurrentInfoModel().InCompany = false;
                            ClearEnterpriseTree();
                        }
                        else if (msgModel.msg != "noChg")
                        {
                            ViewModelLocator.GetInstance().MainVM.EnterpriseNumber = "";
                            ViewModelLocator.GetInstance().MainVM.EnterpriseAdmin = "";
                            return;
                        }
                    }
                    else if (ver.Equals("-1"))
                    {
                        ViewModelLocator.GetInstance().MainVM.EnterPriseName = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
                        ViewModelLocator.GetInstance().MainVM.EnterPriseNameTip = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
                        ViewModelLocator.GetInstance().MainVM.NoEnterpriseTipVisibility = System.Windows.Visibility.Visible;
                        UserInfoDPLService.GetCurrentInfoModel().InCompany = false;
                        ClearEnterpriseTree();
                    }
                });
            });
        }

        /// <summary>
        /// Replaces the tree with a placeholder whose root, member group and device group all show
        /// "(0)", and deletes the saved enterprise book for the current number and server.
        /// </summary>
        private static void ClearEnterpriseTree()
        {
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            if (vm.EnterpriseShowModels != null)
            {
                // The old collection is cleared before being replaced, so anything still bound to
                // it also shows nothing.
                vm.EnterpriseShowModels.Clear();
            }
            ObservableCollection<EnterpriseShowModel> enterpriseShowModels = new ObservableCollection<EnterpriseShowModel>();
            EnterpriseShowModel root = new EnterpriseShowModel();
            root.Contacts = new ObservableCollection<EnterpriseShowModel>();
            EnterpriseShowModel member = new EnterpriseShowModel();
            EnterpriseShowModel device = new EnterpriseShowModel();
            member.Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseMember") + "(0)";
            device.Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseDevice") + "(0)";
            root.Contacts.Add(member);
            root.Contacts.Add(device);
            root.Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseAddrBook") + "(0)";
            enterpriseShowModels.Add(root);
            vm.EnterpriseShowModels = enterpriseShowModels;
            vm.EnterPriseName = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
            vm.EnterPriseNameTip = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
            UserContactDPLService.DeleteEnterpriseContact(UserInfoDPLService.GetCurrentInfoModel().Number, SoftwareInfoModel.Instance.GetSysConfigUrl);
        }

        /// <summary>
        /// Builds the shown tree from a server reply: a root named after the company, a member
        /// group from UserList and a device group from DeviceList. Only the first entry of each
        /// list is read.
        /// </summary>
        private static EnterpriseShowModel GetEnterpriseShowModels(EnterpriseContactModel model)
        {
            EnterpriseShowModel enterparentMZ = new EnterpriseShowModel();
            enterparentMZ.Name = model.CompanyName;
            if (model.UserList != null && model.UserList.Count > 0)
            {
                // Sub-groups are added first and the group's own contacts are appended after them,
                // so nested groups come before direct members in the view.
                EnterpriseShowModel parent = new EnterpriseShowModel() { GroupId = model.UserList[0].GroupId, Contacts = CollectionUtils.ToObservableCollection(GetShowModelFromGroup(model.UserList[0].Children)) };
                int childCount = 0;
                if (model.UserList[0].Books.Count > 0)
                {
                    foreach (var entermodel in model.UserList[0].Books)
                    {
                        childCount++;
                        parent.Contacts.Add(new EnterpriseShowModel() { Name = entermodel.NickName, Number = entermodel.MzNumber, Id = entermodel.Id, AvatarId = entermodel.AvatarId, IsDevice = false });
                    }
                }
                parent.Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseMember");
                enterparentMZ.Contacts.Add(parent);
            }
            if (model.DeviceList != null && model.DeviceList.Count > 0)
            {
                int childCount = 0;
                // Device nodes get IsDevice = true, both here and, through the flag passed to
                // GetShowModelFromGroup, in every nested group.
                EnterpriseShowModel parent = new EnterpriseShowModel() { Contacts = CollectionUtils.ToObservableCollection(GetShowModelFromGroup(model.DeviceList[0].Children, true)), GroupId = model.DeviceList[0].GroupId };
                if (model.DeviceList[0].Books.Count > 0)
                {
                    foreach (var entermodel in model.DeviceList[0].Books)
                    {
                        childCount++;
                        parent.Contacts.Add(new EnterpriseShowModel() { Name = entermodel.NickName, Number = entermodel.MzNumber, Id = entermodel.Id, AvatarId = entermodel.AvatarId, IsDevice = true });
                    }
                }
                parent.Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseDevice");
                enterparentMZ.Contacts.Add(parent);

            }
            var count = 0;
            // The counting pass also writes "(n)" onto every sub-group; only the root's suffix is
            // added here.
            count = updateEnterpriseCount(enterparentMZ);
            enterparentMZ.Name = enterparentMZ.Name + "(" + count.ToString() + ")";
            return enterparentMZ;
        }

        /// <summary>
        /// Recursively turns server groups into tree nodes in the order given. Each group's own
        /// contacts come first, then its child groups, and isDevice is passed on to every leaf.
        /// </summary>
        private static List<EnterpriseShowModel> GetShowModelFromGroup(List<EnterpriseContactGroupModel> models, bool isDevice = false)
        {
            List<EnterpriseShowModel> Temp = new List<EnterpriseShowModel>();
            int childCount;
            foreach (EnterpriseContactGroupModel g in models)
            {
                childCount = 0;
                EnterpriseShowModel enter = new EnterpriseShowModel() { Name = g.GroupName, GroupId = g.GroupId };
                Temp.Add(enter);
                foreach (var bookarr in g.Books)
                {
                    childCount++;
                    enter.Name = g.GroupName;
                    enter.Contacts.Add(new EnterpriseShowModel() { Name = bookarr.NickName, Number = bookarr.MzNumber, Id = bookarr.Id, AvatarId = bookarr.AvatarId, IsDevice = isDevice });
                }
                GetShowModelFromGroup(g.Children, isDevice)
                    .ForEach(p => enter.Contacts.Add(p));
            }
            return Temp;
        }
        /// <summary>
        /// Runs every second until logout, each pass holding AsyncLock. It marks each booked
        /// meeting as in progress or not, and removes meetings that have ended, comparing with the
        /// current time in the meeting's own time zone.
        /// </summary>
        private static async Task UpdateAppointedMettingStatus()
        {
            var vm = ViewModelLocator.GetInstance().MainVM;
            while (!vm.isLogout)
            {
                await AsyncLock.WaitAsync();
                try
                {
                    ObservableCollection<AppointMeetingInfoModel> infos = ViewModelLocator.GetInstance().MainVM.AppointMeetingInfos;
                    if (infos.Count > 0)
                    {
                        ObservableCollection<AppointMeetingInfoModel> ls = new ObservableCollection<AppointMeetingInfoModel>();
                        foreach (var item in infos)
                        {
                            string date = string.Empty;
                            string enddate = string.Empty;
                            DateTime startresult;
                            // Dates come from StartTime/EndTime in "yyyyMMddHHmm" form. If those
                            // do not parse, the current year is joined to MeetingDate ("MM-dd"),
                            // so a meeting across a year boundary takes this year.
                            if (DateTime.TryParseExact(item.StartTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out startresult))
                                date = startresult.Date.ToString("yyyy-MM-dd");
                            else
                                date = DateTime.Now.Year.ToString() + "-" + item.MeetingDate;
                            DateTime endresult;
                            if (DateTime.TryParseExact(item.EndTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out endresult))
                                enddate = endresult.Date.ToString("yyyy-MM-dd");
                            else
                                enddate = DateTime.Now.Year.ToString() + "-" + item.MeetingDate;
                            var time = item.MeetingTime;
                            // MeetingTime has the form "HH:mm-HH:mm", for example "14:00-15:30",
                            // which gives "14:00" for the start and "15:30" for the end. The
                            // ParseExact calls below throw on any other shape, and that ends the
                            // whole pass.
                            var arrtime = time.Split('-');
                            DateTime startT = DateTime.ParseExact(date + " " + arrtime[0], "yyyy-MM-dd HH:mm", CultureInfo.CurrentCulture);
                            DateTime startE = DateTime.ParseExact(enddate + " " + arrtime[1], "yyyy-MM-dd HH:mm", CultureInfo.CurrentCulture);
                            var now = TimeZoneHelper.GetTimeFromTimeZone(item.TimeZoneId);
                            // A meeting strictly between its start and end is in progress and
                            // cannot be edited. Every other meeting gets IsOperate = true, which
                            // overwrites the value ToProcessAppointmentInformation derived from
                            // operateType.
                            if (DateTime.Compare(startT, now) < 0 && DateTime.Compare(startE, now) > 0)
                            {
                                item.IsInProcess = true;
                                item.IsOperate = false;
                            }
                            else
                            {
                                item.IsInProcess = false;
                                item.IsOperate = true;
                            }
                            // Ended meetings are collected first and removed after the loop,
                            // because the collection cannot change while it is being enumerated.
                            if (DateTime.Compare(startE, now) < 0)
                            {
                                ls.Add(item);
                            }
                        }
                        if (ls.Count > 0)
                        {
                            foreach (var item in ls)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    ViewModelLocator.GetInstance().MainVM.AppointMeetingInfos.Remove(item);
                                });
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    AsyncLock.Release();
                    // The semaphore is released before the one-second wait, so other list rebuilds
                    // can run between passes.
                    await Task.Delay(1000);
                }
            }
            isUpdateAppointedMettingStatusCalled = false;
        }

        /// <summary>
        /// Sets the avatar image and user name from the saved user info. It returns false when the
        /// image cannot be loaded, and the previous image and name then stay in place.
        /// </summary>
        public static bool GetIconAndNickName(MainViewModel vm)
        {
            try
            {
                string BasePath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

                // With no icon path, the built-in default picture is used.
                if (string.IsNullOrEmpty(UserInfoDPLService.GetCurrentInfoModel().IconPath))
                {
                    vm.PicBitmapImage = Application.Current.FindResource("MainDefalutPic") as BitmapImage;
                    vm.UserName = UserInfoDPLService.GetCurrentInfoModel().NickName;
                    return true;
                }
                // Only the file name after the last "/" of the icon path is used; it is looked up
                // in a picture folder under the roaming application-data folder.
                var ind = UserInfoDPLService.GetCurrentInfoModel().IconPath.LastIndexOf("/");
                var str = UserInfoDPLService.GetCurrentInfoModel().IconPath.Substring(ind + 1);

                FileInfo fi = new FileInfo(BasePath + "\\ixvoVoPic\\" + str);
                var pbody = File.ReadAllBytes(fi.FullName);
                BitmapImage PicBI = new BitmapImage();

                using (MemoryStream stream = new MemoryStream(pbody))
                {
                    PicBI.BeginInit();
                    // OnLoad reads the whole image during EndInit, so the stream can be disposed
                    // afterwards, and Freeze lets the image be used from any thread.
                    PicBI.CacheOption = BitmapCacheOption.OnLoad;
                    PicBI.StreamSource = stream;
                    PicBI.EndInit();
                    PicBI.Freeze();
                }
                vm.PicBitmapImage = PicBI;
                vm.UserName = UserInfoDPLService.GetCurrentInfoModel().NickName;
                return true;
            }
            catch (Exception e)
            {
                LogHelper.LogError("LoadLocalIcon" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// windows的拖拉事件
        /// </summary>
        public static void MouseButtonLeftDown()
        {
            WindowOprHelper.MoveWindow("MainView");
        }

        /// <summary>
        /// 显示主页
        /// </summary>
        public static void ShowHome()
        {
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            vm.ConnecterVisibility = System.Windows.Visibility.Collapsed;
            vm.HomeVisibility = System.Windows.Visibility.Visible;
            // Clearing CallNumber also clears the dial and search text when returning to the home
            // page.
            vm.CallNumber = "";
        }

        /// <summary>
        /// 显示连接器
        /// </summary>
        public static void ShowConnecter()
        {
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            vm.HomeVisibility = System.Windows.Visibility.Collapsed;
            vm.ConnecterVisibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// 注销操作
        /// </summary>
        public static void Logout()
        {
            // With the heartbeat intact, sub-windows are closed and the server logout is sent.
            // Setting isLogout also ends the meeting status loop after its next pass. With a
            // broken heartbeat, LoginStateEvent finishes the logout and stops automatic login
            // instead.
            if (LoginStateEvent.HeartBeatHasBreak == false)
            {
                CloseSubWin();
                XmppService.BaiscService.Logout();
                ViewModelLocator.GetInstance().MainVM.isLogout = true;
            }
            else
            {
                LoginStateEvent.LogoutAfter();
                LoginStateEvent.StopAutoLogin();
            }
        }

        /// <summary>
        /// 添加联系人
        /// </summary>
        public static void AddContact()
        {
            // AddContactVM is shared by all contact dialogs, so its fields are reset before
            // showing it. On OK the contact is sent over XMPP, and ModifyUserInfo records the
            // change with Type 0 (add); UpdateContact uses 1 and DeleteContact uses 2.
            if (ContectIsClose == 1) return;
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            if (vm == null)
            {
            }
            else
            {
                AddContactViewModel acvm = ViewModelLocator.GetInstance().AddContactVM;
                acvm.Name = "";
                acvm.MzNumber = "";
                acvm.OldMzNumber = "";
                acvm.Title = ResourceHelper.LoadLanFromKey("AddContactView_Title");
                WindowOprHelper.CreateWindowWithDataContextAndShowDialog("AddContactView", acvm);
                if (acvm != null && acvm.IsOK)
                {
                    XmppService.OptionalService.AddContact(acvm.Name, acvm.MzNumber);
                    UserInfoDPLService.GetCurrentInfoModel().ModifyUserInfo = new CurrentModifyUserInfo() { Name = acvm.Name, Number = acvm.MzNumber, Type = 0 };
                }
            }

        }

        /// <summary>
        /// 删除联系人
        /// </summary>
        public static void DeleteContact(object parameter)
        {
            // Accepts either a book entry (ContactItemModel) or a search hit
            // (ContactSearchResult); any other parameter does nothing. Only the "zh-cn" text puts
            // the quoted contact name between the two tip parts.
            if (ContectIsClose == 1) return;
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            if (vm == null)
            {
            }
            else
            {
                string Title = string.Empty;
                string UpTip = ResourceHelper.LoadLanFromKey("MainView_DeleteContent");
                string AfterTip = ResourceHelper.LoadLanFromKey("MainView_DeleteContentAfter");
                string ok = ResourceHelper.LoadLanFromKey("Common_OK");
                string cancel = ResourceHelper.LoadLanFromKey("Common_Cancel");
                string tip = string.Empty;
                if (parameter is ContactItemModel)
                {
                    ContactItemModel contactItem = parameter as ContactItemModel;
                    if (SoftwareInfoModel.Instance.Language == "zh-cn")
                        tip = UpTip + "\"" + contactItem.Name + "\"" + AfterTip;
                    else
                        tip = UpTip + AfterTip;
                    CustomOkCancelBox box = new CustomOkCancelBox(Title, tip, ok, cancel)
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen
                    };
                    if (box.ShowDialog() == true)
                    {
                        if (vm.ContactCollection != null)
                        {
                            // Deletion needs both confirmation and a loaded contact list. The
                            // contact is removed from the local pool before the XMPP delete is
                            // sent, then recorded with Type 2.
                            ContactPoolModel.GetInstance().DeleteSavedContact(contactItem.MzNumber);
                            XmppService.OptionalService.DeleteContact(contactItem.MzNumber);
                            UserInfoDPLService.GetCurrentInfoModel().ModifyUserInfo = new CurrentModifyUserInfo() { Name = contactItem.Name, Number = contactItem.MzNumber, Type = 2 };
                        }
                    }
                }
                else
                {
                    ContactSearchResult conSearch = parameter as ContactSearchResult;
                    if (conSearch != null)
                    {
                        if (SoftwareInfoModel.Instance.Language == "zh-cn")
                            tip = UpTip + "\"" + conSearch.Name + "\"" + AfterTip;
                        else
                            tip = UpTip + AfterTip;
                        CustomOkCancelBox box = new CustomOkCancelBox(Title, tip, ok, cancel)
                        {
                            WindowStartupLocation = WindowStartupLocation.CenterScreen
                        };
                        if (box.ShowDialog() == true)
                        {
                            if (vm.ContactCollection != null)
                            {
                                ContactPoolModel.GetInstance().DeleteSavedContact(conSearch.Number);
                                XmppService.OptionalService.DeleteContact(conSearch.Number);
                                UserInfoDPLService.GetCurrentInfoModel().ModifyUserInfo = new CurrentModifyUserInfo() { Name = conSearch.Name, Number = conSearch.Number, Type = 2 };
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 更新联系人
        /// </summary>
        public static void UpdateContact(object parameter)
        {
            // Takes the name and number from a book entry or a search hit and opens the edit
            // dialog for them. The current number is also passed as the old number, so a changed
            // number can be matched on the server.
            if (ContectIsClose == 1) return;
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            if (vm == null)
            {
            }
            else
            {
                string Name;
                string Number;
                string OldNumber;
                if (parameter is ContactItemModel)
                {
                    ContactItemModel contactItem = parameter as ContactItemModel;
                    Name = contactItem.Name;
                    Number = contactItem.MzNumber;
                    OldNumber = contactItem.MzNumber;
                    UpdateContact(Name, Number, OldNumber);
                }
                else
                {
                    ContactSearchResult conSearch = parameter as ContactSearchResult;
                    if (conSearch != null)
                    {
                        Name = conSearch.Name;
                        Number = conSearch.Number;
                        OldNumber = conSearch.Number;
                        UpdateContact(Name, Number, OldNumber);
                    }
                    else
                    {
                        return;
                    }
                }

            }

        }

        /// <summary>
        /// A number counts as known when it is in ContactCollection under a name other than the
        /// localized "unknown" text. Known numbers get the edit title and an update on OK; unknown
        /// ones get the add title and an add on OK.
        /// </summary>
        public static void UpdateContact(string name, string number, string oldNumber)
        {
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            bool isKnown;
            var cnt = vm.ContactCollection.FirstOrDefault(p => p.MzNumber == number);
            if (cnt != null && cnt.Name != ResourceHelper.LoadLanFromKey("Common_Unknown"))
                isKnown = true;
            else
                isKnown = false;

            AddContactViewModel acvm = ViewModelLocator.GetInstance().AddContactVM;

            if (isKnown)
            {
                acvm.Title = ResourceHelper.LoadLanFromKey("MainView_UpdataContact");
            }
            else
            {
                acvm.Title = ResourceHelper.LoadLanFromKey("AddContactView_Title");
            }
            acvm.Name = name;
            acvm.MzNumber = number;
            acvm.OldMzNumber = oldNumber;

            WindowOprHelper.CreateWindowWithDataContextAndShowDialog("AddContactView", acvm);
            if (acvm != null && acvm.IsOK)
            {
                if (isKnown)
                {
                    // Pressing OK without changing the name or number sends nothing.
                    if (acvm.Name == name && acvm.MzNumber == number)
                    {
                        return;
                    }
                    // The update is keyed by the old number and recorded with Type 1, holding both
                    // the old and the new number.
                    XmppService.OptionalService.UpdateContact(acvm.Name, oldNumber, acvm.MzNumber, false);
                    UserInfoDPLService.GetCurrentInfoModel().ModifyUserInfo = new CurrentModifyUserInfo() { Name = acvm.Name, NewNumber = acvm.MzNumber, Number = acvm.OldMzNumber, Type = 1 };
                }
                else
                {
                    // Adding a number that was not known records no ModifyUserInfo entry.
                    XmppService.OptionalService.AddContact(acvm.Name, acvm.MzNumber);
                }
            }
        }
        #endregion

        /// <summary>
        /// Whether the server answered the last network check.
        /// </summary>
        public static bool CheckNetworkStatus()
        {
            return NetWorkHelper.NetWorkIsRuning;
        }


        #region 呼叫相关
        /// <summary>
        /// 通话
        /// </summary>
        public static void VideoCall(string Number)
        {
            // A call starts only when no calling, incoming, video or share-select window is open
            // and no wireless-share window exists; otherwise the request is ignored.
            if (!(!WindowOprHelper.IsExist("CallingView") && !WindowOprHelper.IsExist("IncomingView") && !WindowOprHelper.IsExist("VideoView") && !WindowOprHelper.IsExist("SelectShareView")) || WindowOprHelper.IsExist("WirelessShareView"))
            {

            }
            else
            {
                MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
                if (vm == null)
                {
                    return;
                }

                try
                {
                    // The gate check runs on a new thread, and the window work is marshalled back
                    // to the UI thread with Invoke.
                    Thread t = new Thread(delegate ()
                    {
                        if (ContectIsClose == 1) return;
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Calling your own number, mobile or e-mail shows a notice instead of
                            // opening the calling window.
                            if (UserInfoDPLService.GetCurrentInfoModel().Number == Number || UserInfoDPLService.GetCurrentInfoModel().Mobile == Number || UserInfoDPLService.GetCurrentInfoModel().Email == Number)
                            {
                                var noticeMain = new NoticeView(ResourceHelper.LoadLanFromKey("MainView_CannotCallSelf"));
                                noticeMain.ShowDialog();
                            }
                            else
                                WindowOprHelper.CreateWindow("CallingView");
                        });
                    });
                    t.Start();
                }
                catch (Exception e)
                {
                    LogHelper.LogError(e);
                }
            }
        }

        /// <summary>
        /// 共享
        /// </summary>
        public static void ShareCall()
        {
            // Any outgoing call is ended and any incoming call rejected first. The share window
            // opens only when CloseOtherWindow returns true, with the PC-sound option shown.
            if (WindowOprHelper.IsExist("CallingView"))
            {
                CallingViewModelService.WinClosed();
            }
            if (WindowOprHelper.IsExist("IncomingView"))
            {
                IncomingViewModelService.RejectCall();
            }
            if (User32Helper.CloseOtherWindow())
            {
                ViewModelLocator.GetInstance().SelectShareVm.ShowCollectPCSoundVisibility = System.Windows.Visibility.Visible;
                WindowOprHelper.CreateWindow("ShareScreenWindow");
            }
        }

        /// <summary>
        /// 复制链接
        /// </summary>
        /// <param name="parameter"></param>
        public static void CopyLink(object parameter)
        {
            // A new timer is created on each call, before the parameter is checked; it is started
            // only after a copy attempt.
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(2);
            timer.Tick += new EventHandler(Timer_Tick);
            AppointMeetingInfoModel model = parameter as AppointMeetingInfoModel;
            if (model == null)
            {
                return;
            }
            model.MorePopupIsOpen = false;

            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            if (vm == null)
            {
                return;
            }
            string pw = "";
            // The localized "no password" placeholder that ToProcessAppointmentInformation sets is
            // turned back into an empty password for the link request.
            if (model.MeetingPWD == ResourceHelper.LoadLanFromKey("Common_NoPassword"))
            {
                pw = "";
            }
            else
            {
                pw = model.MeetingPWD;
            }
            string[] timearr = model.MeetingTime.Split('-');
            string StartTime = timearr[0];
            string endTime = timearr[1];
            string startDate;
            DateTime startresult;
            // Dates are formatted as "yyyy/MM/dd" with the invariant culture. The fallback joins
            // the current year to MeetingDate and swaps '-' for '/', so "MM-dd" becomes
            // "yyyy/MM/dd" for this year.
            if (DateTime.TryParseExact(model.StartTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out startresult))
                startDate = startresult.Date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            else
                startDate = (DateTime.Now.Year.ToString() +"/"+ model.MeetingDate).Replace('-', '/');
            string endDate;
            DateTime endresult;
            if (DateTime.TryParseExact(model.EndTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out endresult))
                endDate = endresult.Date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            else
                endDate = (DateTime.Now.Year.ToString() + "/" + model.MeetingDate).Replace('-', '/');
            // The share code is requested synchronously on the calling thread; an empty result
            // means the request failed.
            string url = NorriNor.Services.RendaLia.GetShareLink(CommonKey.ShareCodeApply, model.MeetingName, model.MeetingNumber, pw, startDate + " " + StartTime, endDate + " " + endTime, vm.UserName + ResourceHelper.LoadLanFromKey("Conference_InviteText"), model.TimeZoneId);
            if (string.IsNullOrEmpty(url))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    NoticeView noticeMain = new NoticeView(ResourceHelper.LoadLanFromKey("Conference_GetShareCodeFailTip"));
                    noticeMain.ShowDialog();
                });
            }
            else
            {
                var zone = TimeZoneHelper.GetMeetingTimeZone(model.TimeZoneId);
                try
                {
                    // The invitation text holds the inviter, subject, date and time with the
                    // meeting's zone name, the share address plus the code, the spaced meeting
                    // number, the password (the placeholder text when there is none) and the
                    // download information.
                    Clipboard.SetDataObject(vm.UserName + ResourceHelper.LoadLanFromKey("Conference_InviteText") + "\r\n"
                       + ResourceHelper.LoadLanFromKey("Conference_ThemeTip") + model.MeetingName + "\r\n" +
                       ResourceHelper.LoadLanFromKey("Conference_Time") + startDate + "  " + model.MeetingTime + " " + zone + "\r\n" + "\r\n" +
                       ResourceHelper.LoadLanFromKey("Conference_LinkJoinRoom") + "\r\n" + CommonKey.ShareAddress + url + "\r\n\r\n" +
                       ResourceHelper.LoadLanFromKey("Conference_Number") + SetNumberSpacing(model.MeetingNumber) + "\r\n" +
                       ResourceHelper.LoadLanFromKey("Conference_Password") + model.MeetingPWD + "\r\n" + "\r\n" +
                       ResourceHelper.LoadLanFromKey("Common_DownLoadAddress") + "\r\n" + ResourceHelper.LoadLanFromKey("Common_DownLoadWebAddress"));
                    vm.CopysucVisibility = Visibility.Visible;
                }
                catch (Exception ex)
                {
                    var comEx = ex as System.Runtime.InteropServices.COMException;
                    // A COMException with this specific error code is still treated as a
                    // successful copy. Any other failure leaves the success notice hidden, and the
                    // timer starts either way.
                    if (comEx != null && comEx.ErrorCode == -2147221040)
                    {
                        vm.CopysucVisibility = Visibility.Visible;
                    }
                }
                timer.Start();
            }
        }

        /// <summary>
        /// 加空格
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string SetNumberSpacing(string number)
        {
            // Groups digits with spaces for display. 9 or 10 characters: "123456789" → "123 456
            // 789", "1234567890" → "123 456 7890". 14 characters: "12345678901234" → "123 456 7890
            // 1234". Other lengths come back unchanged, and null or "" returns null.
            if (string.IsNullOrEmpty(number))
            {
                return null;
            }
            else
            {
                if (number.Length == 9 || number.Length == 10)
                {
                    return number.Insert(3, " ").Insert(7, " ");
                }
                else if (number.Length == 14)
                {
                    return number.Insert(3, " ").Insert(7, " ").Insert(12, " ");
                }
                else
                {
                    return number;
                }
            }
        }

        /// <summary>
        /// Hides the copy notice, stops the timer that fired, and clears the static field so the
        /// next copy creates a new one.
        /// </summary>
        private static void Timer_Tick(object sender, EventArgs e)
        {
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            if (vm == null)
            {
            }
            else
            {
                vm.CopysucVisibility = Visibility.Collapsed;
                ((DispatcherTimer)sender).Stop();
                timer = null;
            }
        }

        /// <summary>
        /// 创建预选会议
        /// </summary>
        public static void CreateRoom()
        {
            // Starts an instant meeting: any pending outgoing or incoming call is ended first,
            // then the room is created on a worker thread.
            LogHelper.LogInfo("Click Quickly Conference");
            if (WindowOprHelper.IsExist("CallingView"))
            {
                CallingViewModelService.WinClosed();
            }
            if (WindowOprHelper.IsExist("IncomingView"))
            {
                IncomingViewModelService.RejectCall();
            }
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            try
            {
                Thread t = new Thread(delegate ()
                {
                    if (ContectIsClose == 1) return;
                    CallingInfoService.CreateRoom(vm.IsUsePersonalNum);
                    // With the personal number option the room id is the user's own number;
                    // otherwise "0" is passed.
                    string roomId = vm.IsUsePersonalNum ? UserInfoDPLService.GetCurrentInfoModel().Number : "0";
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (User32Helper.CloseOtherWindow())
                        {
                            LogHelper.LogInfo("RandomNum Meeting");
                            // The join is attempted only if CloseOtherWindow succeeds. Video
                            // starts off when the user's IsStartVideo setting is false, because
                            // the flag passed is its negation.
                            ConferenceService.JoinRoom(roomId, "", UserInfoDPLService.GetCurrentInfoModel().NickName, UserInfoDPLService.GetCurrentInfoModel().IconPath, false, !UserInfoDPLService.GetCurrentInfoModel().IsStartVideo, false, false, false, false);
                            ViewModelLocator.GetInstance().JoiningRoomVm.JoinTip = ResourceHelper.LoadLanFromKey("JoiningRoomView_Starting");
                            WindowOprHelper.CreateDialogWindowWithOwner("JoiningRoomView", "MainView");
                        }
                    });
                });
                t.Start();
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }
        }
        #endregion

        #region 配置修改
        /// <summary>
        /// 通话记录消息修改
        /// </summary>
        /// <param name="vm"></param>
        public static void Base_CallRecordCreate(MainViewModel vm)
        {
        }
        #endregion

        #region 菜单相关
        /// <summary>
        /// 打开个人资料
        /// </summary>
        public static void OpenPersonalData()
        {
            ViewModelLocator.GetInstance().MainVM.OpenPersonalData = true;
        }

        /// <summary>
        /// 语言发生变化
        /// </summary>
        /// <returns></returns>
        public async static Task LanguageChanged()
        {
            // Updates texts that are built in code rather than bound to resources: the tray menu,
            // the enterprise name when not in a company, the booked-meeting list and the tree
            // headers. All but the tray menu are updated only while logged in.
            ViewModelLocator.GetInstance().TaskbarIconVM.LanguageChanged();
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            if (!vm.isLogout && UserInfoDPLService.GetCurrentInfoModel() != null)
            {
                if (!UserInfoDPLService.GetCurrentInfoModel().InCompany)
                {
                    vm.EnterPriseName = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
                    vm.EnterPriseNameTip = ResourceHelper.LoadLanFromKey("Common_NoEnterprise");
                }
                SetEnterpriseNameTooltip();

                // Reloading the bookings regenerates the localized "no password" text inside each
                // entry.
                await GetBookConfInfosAsync(vm);
                if (vm.BindingContact.Count > 0)
                {
                    // The personal header is rebuilt from the new label and the number of contacts
                    // under it.
                    vm.BindingContact[0].Name = ResourceHelper.LoadLanFromKey("MainView_PersonalAddrBook") + string.Format("({0})", vm.BindingContact[0].Contactcollection.Count);
                }
                ObservableCollection<EnterpriseShowModel> enterpriseShowModels = vm.EnterpriseShowModels;
                if (enterpriseShowModels != null && enterpriseShowModels.Count > 0)
                {
                    if (!UserInfoDPLService.GetCurrentInfoModel().InCompany)
                    {
                        // Without a company the root shows the localized address-book label with
                        // "(0)"; a company name is left untouched.
                        enterpriseShowModels[0].Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseAddrBook") + "(0)";
                    }
                    // Same relabelling as in GetLocalEnterpriseContact: the member and device
                    // groups keep their "(n)" suffix and take the new language's label.
                    for (int i = 0; i < 2; i++)
                    {
                        string name = "";
                        if (enterpriseShowModels.Count > 0 && enterpriseShowModels[0].Contacts.Count > i)
                        {
                            if (enterpriseShowModels[0].Contacts[i].Name.Contains("(") && enterpriseShowModels[0].Contacts[i].Name.EndsWith(")"))
                            {
                                name = enterpriseShowModels[0].Contacts[i].Name;
                            }
                            var index = enterpriseShowModels[0].Contacts[i].Name.IndexOf("(");
                            var cut = enterpriseShowModels[0].Contacts[i].Name.Length - index;

                            if (i == 0)
                            {
                                if (!string.IsNullOrEmpty(name))
                                    enterpriseShowModels[0].Contacts[i].Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseMember") + name.Substring(name.Length - cut);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(name))
                                    enterpriseShowModels[0].Contacts[i].Name = ResourceHelper.LoadLanFromKey("MainView_EnterpriseDevice") + name.Substring(name.Length - cut);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads booked meetings from the server and, holding AsyncLock, replaces the list on the
        /// UI thread. The list stays empty when the server returns null.
        /// </summary>
        public async static Task GetBookConfInfosAsync(MainViewModel vm)
        {
            try
            {
                List<BookMeeting> meetings = await NorriNor.Services.RendaLia.GetBookMeetingsAsync(CommonKey.RoomBook, UserInfoDPLService.UserAccount.Number, UserInfoDPLService.Jid);

                await AsyncLock.WaitAsync();
                try
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        vm.AppointMeetingInfos.Clear();
                        if (meetings != null)
                        {
                            var hash = ToProcessAppointmentInformation(meetings);
                            vm.AppointMeetingInfos = CollectionUtils.ToObservableCollection(hash);
                            // The list is a new collection each time, so grouping by MeetingDate
                            // is set again on its default view.
                            ICollectionView view = CollectionViewSource.GetDefaultView(vm.AppointMeetingInfos);
                            view.GroupDescriptions.Clear();
                            view.GroupDescriptions.Add(new PropertyGroupDescription("MeetingDate"));
                            // The status loop is started from here only the first time; its flag
                            // is cleared again only when the loop ends after logout.
                            if (!isUpdateAppointedMettingStatusCalled)
                            {
                                Task.Factory.StartNew(() => UpdateAppointedMettingStatus());
                                isUpdateAppointedMettingStatusCalled = true;
                            }
                        }
                    });
                }
                finally
                {
                    AsyncLock.Release();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 按键辅助 - 设置
        /// </summary>
        public static void SystemSetting()
        {
            // Settings open only when CloseOtherWindow allows it, and the personal-data panel is
            // closed as they open.
            if (User32Helper.CloseOtherWindow())
            {
                WindowOprHelper.CreateWindow("SettingView");
                ViewModelLocator.GetInstance().MainVM.OpenPersonalData = false;
            }
        }

        /// <summary>
        /// 最小化
        /// </summary>
        internal static void Min()
        {
            WindowOprHelper.HideWindow("MainView");
        }

        /// <summary>
        /// 窗口关闭处理
        /// </summary>
        internal static void Close()
        {
            // IsExitToTry chooses between quitting the app and hiding the main window, which
            // leaves the app running.
            if (!UserInfoDPLService.GetCurrentInfoModel().IsExitToTry)
            {
                CloseApp();
            }
            else
            {
                WindowOprHelper.HideWindow("MainView");
            }
        }

        /// <summary>
        /// 关闭软件
        /// </summary>
        public async static void CloseApp()
        {
            // Shuts the app down. An open video window must agree to close first, and a refusal
            // cancels the exit. Login state and user settings are saved before the process is
            // killed.
            VideoViewModel video = ViewModelLocator.GetInstance().VideoVM;
            if (video != null && video.Win != null)
            {
                // The video window is restored from minimized unless screen sharing is on, so its
                // close confirmation is visible.
                if (!WindowOprHelper.IsExist("ShareView")) video.Win.WindowState = WindowState.Normal;
                var isclosed = await VideoViewModelService.WinClosed(true);
                if (!isclosed)
                    return;
            }
            CloseSubWin();
            // IsLogout is true when quitting from the login view, and false when quitting from the
            // main view while logged in.
            if (WindowOprHelper.IsExist("LoginView"))
                LastLoginModel.Instance.IsLogout = true;
            else if (WindowOprHelper.IsExist("MainView"))
                LastLoginModel.Instance.IsLogout = false;
            LastSettingsDPLService.SaveLastNumber();
            // Auto-login is always set on exit, and remember-password follows the checkbox on the
            // phone login view.
            UserInfoDPLService.GetCurrentInfoModel().IsAutoLogin = true;
            UserInfoDPLService.GetCurrentInfoModel().IsRememberPassword = ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword;
            UserInfoDPLService.Save(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl, true);
            XmppService.BaiscService.UnInit();
            if (WindowOprHelper.IsExist("MainView"))
            {
                ViewModelLocator.GetInstance().LoginVM.IsCloseMainView = true;
                WindowOprHelper.CloseWindow("MainView");
            }
            // Kill ends the process at once, so every save and uninit step has to come before it.
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// 关闭子窗口
        /// </summary>
        private static void CloseSubWin()
        {
            // Runs on the UI thread. The video window is closed as a self hang-up without asking
            // for confirmation, and the meeting helpers are reset only when that window was
            // actually loaded.
            Application.Current.Dispatcher.Invoke(() =>
            {
                CallingViewModel vm = ViewModelLocator.GetInstance().CallingVM;
                WindowOprHelper.CloseWindow("IncomingView");
                VideoViewModel videoVm = ViewModelLocator.GetInstance().VideoVM;
                if (videoVm != null && videoVm.Win != null && videoVm.Win.IsLoaded)
                {
                    videoVm.RequireCloseConfirmation = false;
                    videoVm.isHungUpBySelf = true;
                    WindowOprHelper.CloseWindow("VideoView");
                    RoomMemberInfoChangedHelper.UnInit();
                    MemberNetStateManager.Instance.Clear();
                    CONFFramModelManger.Instance.Clear();
                }
                WindowOprHelper.CloseWindow("WirelessShareView");
                WindowOprHelper.CloseWindow("SettingView");
                WindowOprHelper.CloseWindow("PastMeetingDetailsWindow");
                WindowOprHelper.CloseWindow("PastMeetingsWindow");
                if (WindowOprHelper.IsExist("JoinRoomView"))
                {
                    WindowOprHelper.CloseWindow("JoinRoomView");
                }
            });
        }

        /// <summary>
        /// Updates search results for the dial box: empty text hides them; any other text clears
        /// the results and fills them first from the personal book, then from the enterprise tree.
        /// </summary>
        public static void CallNumberChanged()
        {
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            try
            {
                if (vm != null)
                {
                    if (vm.CallNumber == null || vm.CallNumber == "")
                    {
                        vm.ShowSearchResult = Visibility.Collapsed;
                    }
                    else
                    {
                        vm.ShowSearchResult = Visibility.Visible;
                        vm.ConSearchResults.Clear();
                        if (vm.BindingContact != null && vm.BindingContact.Count >0)
                            searchLocalContacts(vm.BindingContact[0], vm.CallNumber);
                        if (vm.EnterpriseShowModels != null && vm.EnterpriseShowModels.Count > 0)
                            SearchEnterpriseContact(vm.EnterpriseShowModels[0], vm.CallNumber);

                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }
        /// <summary>
        /// Numbers match as case-sensitive substrings and names case-insensitively through ToUpper;
        /// contacts without a number are skipped. Numbers starting with 6 or 8 are marked as
        /// devices, and a contact in both books appears twice.
        /// </summary>
        public static void searchLocalContacts(BindingContactModel model, string keyWord)
        {
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            foreach (var contact in model.Contactcollection)
            {
                if (!string.IsNullOrEmpty(contact.MzNumber))
                {
                    if (contact.MzNumber.Contains(keyWord) || contact.Name.ToUpper().Contains(keyWord.ToUpper()))
                    {
                        vm.ConSearchResults.Add(new ContactSearchResult()
                        {
                            Name = contact.Name,
                            Number = contact.MzNumber,
                            type = 0,
                            AvatarId = contact.AvatarId,
                            IsDevice = contact.MzNumber.StartsWith("6") || contact.MzNumber.StartsWith("8") ? true : false,
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Walks the tree depth-first, descending into every node. Only nodes with both a number
        /// and a name can match, so group headers never appear as results; hits get type 1 and keep
        /// the tree's device flag.
        /// </summary>
        public static void SearchEnterpriseContact(EnterpriseShowModel models, string keyWord)
        {
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            if (models.Contacts.Count > 0)
            {
                foreach (var model in models.Contacts)
                {
                    if (!string.IsNullOrEmpty(model.Number) && !string.IsNullOrEmpty(model.Name))
                    {
                        if (model.Number.Contains(keyWord) || model.Name.ToUpper().Contains(keyWord.ToUpper()))
                        {
                            vm.ConSearchResults.Add(new ContactSearchResult()
                            {
                                Name = model.Name,
                                Number = model.Number,
                                type = 1,
                                AvatarId = model.AvatarId,
                                IsDevice = model.IsDevice
                            });
                        }
                    }
                    SearchEnterpriseContact(model, keyWord);
                }
            }
        }

        /// <summary>
        /// Wraps all contacts under one header "label(count)". It sets IsDevice on the passed-in
        /// items themselves (numbers starting with 6 or 8), and the same objects are added to the
        /// header's collection.
        /// </summary>
        public static ObservableCollection<BindingContactModel> GetShowCollction(ObservableCollection<ContactItemModel> contactItemModels)
        {
            ObservableCollection<BindingContactModel> bindingContactModels = new ObservableCollection<BindingContactModel>();
            BindingContactModel bindingRoot = new BindingContactModel() { Name = ResourceHelper.LoadLanFromKey("MainView_PersonalAddrBook") + "(" + contactItemModels.Count.ToString() + ")", MzNumber = "", IsDevice = false };
            foreach (var item in contactItemModels)
            {
                if (item.MzNumber.StartsWith("6") || item.MzNumber.StartsWith("8"))
                {
                    item.IsDevice = true;
                }
                else
                {
                    item.IsDevice = false;
                }
                bindingRoot.Contactcollection.Add(item);
            }
            bindingContactModels.Add(bindingRoot);
            return bindingContactModels;
        }

        /// <summary>
        /// 加入会议
        /// </summary>
        public static void JoinRoom()
        {
            // Any pending call is ended first, and the join dialog opens only if CloseOtherWindow
            // succeeds.
            if (WindowOprHelper.IsExist("CallingView"))
            {
                CallingViewModelService.WinClosed();
            }
            if (WindowOprHelper.IsExist("IncomingView"))
            {
                IncomingViewModelService.RejectCall();
            }
            if (User32Helper.CloseOtherWindow())
            {
                WindowOprHelper.CreateWindow("JoinRoomView");
            }
        }

        /// <summary>
        /// 预约会议加入
        /// </summary>
        public static void BookJoinRoom(object obj)
        {
            // Joins a booked meeting. The gate and CloseOtherWindow can both stop it, and the "no
            // password" placeholder is turned back into an empty password before both join calls.
            var model = obj as AppointMeetingInfoModel;
            if (model == null || ContectIsClose == 1)  
            {
                return;
            }
            if (!User32Helper.CloseOtherWindow())
            {
                return;
            }

            string pw = model.MeetingPWD == ResourceHelper.LoadLanFromKey("Common_NoPassword") ? "" : model.MeetingPWD;
            CallingInfoService.JoinRoom(model.MeetingNumber, pw, false, false, false);
            ConferenceService.JoinRoom(model.MeetingNumber, pw, UserInfoDPLService.GetCurrentInfoModel().NickName, UserInfoDPLService.GetCurrentInfoModel().IconPath, true, true, false, false, false, false);
            ViewModelLocator.GetInstance().JoiningRoomVm.JoinTip = ResourceHelper.LoadLanFromKey("JoiningRoomView_Joining");
            WindowOprHelper.CreateDialogWindowWithOwner("JoiningRoomView", "MainView");
        }

        /// <summary>
        /// 取消预约
        /// </summary>
        /// <param name="obj"></param>
        public static async void DeleteBookmeeting(object obj)
        {
            var info = obj as AppointMeetingInfoModel;
            if (info == null)
                return;
            info.MorePopupIsOpen = false;
            // The confirmation box is owned by the main window; only a true DialogResult sends the
            // cancellation.
            CustomOkCancelBox box = new CustomOkCancelBox("", ResourceHelper.LoadLanFromKey("Conference_IsDeleteConf"), ResourceHelper.LoadLanFromKey("Conference_ConfirmDel"), ResourceHelper.LoadLanFromKey("Conference_CavcelDel"))
            {
                Owner = WindowOprHelper.GetWindow("MainView")
            };
            box.ShowDialog();
            if (box.DialogResult.Value)
            {
                // The list is reloaded only when the server confirms the deletion;
                // GetBookConfInfosAsync then takes AsyncLock itself.
                var result = await NorriNor.Services.RendaLia.DeleteBookmeetingAsync(CommonKey.DelBook, info.BookId, UserInfoDPLService.Jid);
                if (result)
                {
                    await GetBookConfInfosAsync(ViewModelLocator.GetInstance().MainVM);
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// 窗口双击事件
        /// </summary>
        internal static void DoubleClick(EventCommandParameter parameter)
        {
            // Acts only on the second click of a double-click, and only when the gate is open and
            // the parameter is a window.
            MouseButtonEventArgs me = parameter.EventArgs as MouseButtonEventArgs;
            if (me.ClickCount == 2)
            {
                if (ContectIsClose == 1) return;
                Window win = parameter.Parameter as Window;
                if (win == null)
                {
                    return;
                }
                MainViewModel vm = win.DataContext as MainViewModel;
                if (vm != null)
                {
                }
            }
        }
        #endregion 呼叫相关

        #region 预约会议处理
        /// <summary>
        /// 预约会议
        /// </summary>
        public static void AppointMeeting()
        {
            // CurrentMeetingInfo is cleared so the booking flow opened next starts a new meeting
            // instead of editing the last one.
            if (User32Helper.CloseOtherWindow())
            {
                //更新预约修改数据
                ViewModelLocator.GetInstance().AppointMeetingVM.CurrentMeetingInfo = null;
                WindowOprHelper.CreateWindowWithOwner("SelectAppointTypeView", WindowOprHelper.GetWindow("MainView"));
            }
        }

        /// <summary>
        /// 打开预约菜单
        /// </summary>
        public static void OpenMorePopup(object parameter)
        {
            AppointMeetingInfoModel model = parameter as AppointMeetingInfoModel;
            model.MorePopupIsOpen = true;
        }

        /// <summary>
        /// 修改预约
        /// </summary>
        /// <param name="model"></param>
        public static void ModifyAppointment(AppointMeetingInfoModel model)
        {
            // MeetingType 0 opens the meeting editor; any other type opens the room-booking editor
            // in edit mode.
            if (model.MeetingType == 0)
            {
                // Setting null first makes the property change even when the same model was shown
                // before.
                ViewModelLocator.GetInstance().AppointMeetingVM.CurrentMeetingInfo = null;
                ViewModelLocator.GetInstance().AppointMeetingVM.CurrentMeetingInfo = model;
                WindowOprHelper.CreateWindow("AppointmentMeetingView");
            }
            else
            {
                var vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
                vm.IsEditBookInfo = true;
                vm.EditBookInfo = model;
                WindowOprHelper.CreateWindow("BookRoomSelectTimeView");
            }
            model.MorePopupIsOpen = false;
        }
        #endregion

        /// <summary>
        /// The tooltip mirrors EnterPriseName, so it must be called after each change of that name.
        /// </summary>
        private static void SetEnterpriseNameTooltip()
        {
            ViewModelLocator.GetInstance().MainVM.EnterPriseNameTip = ViewModelLocator.GetInstance().MainVM.EnterPriseName;
        }

        /// <summary>
        /// 对0313版本后的预约会议数据进行汇总并升序返回结果
        /// </summary>
        /// <param name="meetings"></param>
        /// <returns></returns>
        public static List<AppointMeetingInfoModel> ToProcessAppointmentInformation(List<BookMeeting> meetings)
        {
            // Turns server bookings into list entries sorted by local start time, leaving out
            // meetings whose end, converted to local time, has already passed.
            List<AppointMeetingInfoModel> result = new List<AppointMeetingInfoModel>();
            // startT uses "yyyyMMddHHmm", so its numeric order is also its time order.
            meetings = meetings.OrderBy(x => long.Parse(x.startT)).ToList();
            foreach (var item in meetings)
            {
                DateTime StartTime = DateTime.ParseExact(item.startT, "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                DateTime EndTime = DateTime.ParseExact(item.endT, "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                var timezone = item.timeZoneId;
                // Bookings in the system's own time-zone id keep their times, and others are
                // converted from their zone to it. The Display* and Local* fields hold local
                // times, while MeetingDate and MeetingTime stay in the meeting's own zone.
                var defaultzone = NodaTime.DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
                DateTime displayStartTime;
                DateTime displayEndTime;
                if (timezone == defaultzone)
                {
                    displayStartTime = StartTime;
                    displayEndTime = EndTime;
                }
                else
                {
                    displayStartTime = TimeZoneHelper.ConvertTimezone(timezone, defaultzone, StartTime);
                    displayEndTime = TimeZoneHelper.ConvertTimezone(timezone, defaultzone, EndTime);
                }
                DateTime now = DateTime.Now;
                if (DateTime.Compare(displayEndTime, now) < 0)
                {
                    continue;
                }
                result.Add(new AppointMeetingInfoModel()
                {
                    StartTime = item.startT,
                    EndTime = item.endT,
                    MeetingDate = StartTime.ToString("MM-dd"),
                    MeetingName = item.roomSubject,
                    MeetingNumber = item.roomId,
                    MeetingPWD = item.joinPsw == "" ? ResourceHelper.LoadLanFromKey("Common_NoPassword") : item.joinPsw,
                    MeetingTime = StartTime.ToString("HH:mm") + "-" + EndTime.ToString("HH:mm"),
                    BookId = item.bookId,
                    MeetingType = Convert.ToInt32(item.type),
                    IsOperate = (item.operateType == "1" ? 1 : 0) == 1,
                    CanExit = item.operateType == "2",
                    TimeZone = item.timeZone,
                    TimeZoneId = item.timeZoneId,
                    DeviceNumbers = item.deviceNumbers,
                    DisplayMeetingDate = displayStartTime.ToString("yyyy-MM-dd"),
                    DisplayMeetingTime = displayStartTime.ToString("HH:mm") + "-" + displayEndTime.ToString("HH:mm"),
                    LocalStartTime = displayStartTime.ToString("yyyyMMddHHmm"),
                    LocalEndTime = displayEndTime.ToString("yyyyMMddHHmm"),
                });
            }
            // The list is sorted again by local start, because converting meetings from different
            // zones can change their order.
            var r = result.OrderBy(x => long.Parse(x.LocalStartTime)).ToList();
            return r;
        }
    }
}
