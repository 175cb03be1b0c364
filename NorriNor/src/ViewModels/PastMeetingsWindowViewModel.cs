/*
 * Backs the past-meetings window: it loads meeting history from the local SQLite table
 * PastMeetings, optionally merges in cloud records fetched over HTTP, and exposes a searchable,
 * newest-first list for binding. pastMeetingModels keeps every loaded record, while PastMeetings
 * holds only what the current search shows; searches, deletes and selection resets update one or
 * both. In edit mode, check boxes feed IsSelectAll and SelectedCount through RefreshData. Opening
 * a meeting's details fetches them from the server, falls back to a cache on the main view model,
 * and then either fills a new detail window's view model or publishes an event to an already open
 * one. Deletes remove rows locally and in the cloud, and deletes announced by other code through
 * DeletePastMeeting events are also applied to the list.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using IxbeTor.Models;
using NorriNor.Consts;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services;

namespace NorriNor.ViewModels
{
    public class PastMeetingsWindowViewModel : BaseViewModel //主窗体和属性的交互
    {
        #region 变量声明
        /// <summary>
        /// Every record loaded from the database or merged from the cloud, unfiltered; searches
        /// always rebuild the displayed list from this one.
        /// </summary>
        List<PastMeetingModel> pastMeetingModels = new List<PastMeetingModel>();
        /// <summary>
        /// The list actually shown, which is the subset of pastMeetingModels that matches
        /// SelectText; selection, counts and the empty-state message are all computed from this
        /// collection.
        /// </summary>
        ObservableCollection<PastMeetingModel> pastMeetings = new ObservableCollection<PastMeetingModel>();      
        string searchText;
        bool isSetting;
        bool isEdit;
        bool isSync;
        string selectText;
        bool isSelectAll;
        /// <summary>
        /// Its value carries no meaning; it is only flipped so that a Touch change notification
        /// goes out whenever check states are changed in bulk.
        /// </summary>
        bool touch;
        int selectedCount;
        Visibility loadingVisibility = Visibility.Collapsed;
        Visibility messageVisibility = Visibility.Collapsed;
        string message;
        Visibility errVisibility = Visibility.Collapsed;
        string errTip;
        #endregion

        /// <summary>
        /// No attribute setup is needed; fields are initialised where they are declared.
        /// </summary>
        protected override void InitializedAttribute()
        {
        }

        #region 公共属性
        //我的会议室搜索内容（关键字）
        public string SearchText
        {
            get { return searchText; }
            set
            {
                if (searchText != value)
                {
                    searchText = value;
                    // Raised only when the value actually changes, like the other setters below,
                    // so assigning the same value again sends no notification.
                    RaisePropertyChanged("SearchText");
                }
            }
        }

        //历史会议列表  
        public ObservableCollection<PastMeetingModel> PastMeetings
        {
            get { return pastMeetings; }
            set
            {
                // Unlike the other setters, this one always raises a notification, so replacing
                // the list with a new collection always refreshes the binding.
                pastMeetings = value;
                RaisePropertyChanged("PastMeetings");
            }
        }

        public bool IsSetting
        {
            get { return isSetting; }
            set
            {
                if (isSetting != value)
                {
                    isSetting = value;
                    RaisePropertyChanged("IsSetting");
                }
            }
        }


        public bool IsEdit
        {
            get { return isEdit; }
            set
            {
                if (isEdit != value)
                {
                    isEdit = value;
                    RaisePropertyChanged("IsEdit");
                }
            }
        }

        public bool IsSync
        {
            get { return isSync; }
            set
            {
                if (isSync != value)
                {
                    isSync = value;
                    RaisePropertyChanged("IsSync");
                }
            }
        }

        //查找内容
        public string SelectText
        {
            get { return selectText; }
            set
            {
                if (selectText != value)
                {
                    selectText = value;
                    RaisePropertyChanged("SelectText");
                }
            }
        }


        public bool IsSelectAll
        {
            get { return isSelectAll; }
            set
            {
                if (isSelectAll != value)
                {
                    isSelectAll = value;
                    RaisePropertyChanged("IsSelectAll");
                }
            }
        }

        public bool Touch
        {
            get { return touch; }
            set
            {
                if (touch != value)
                {
                    touch = value;
                    RaisePropertyChanged("Touch");
                }
            }
        }


        public int SelectedCount
        {
            get { return selectedCount; }
            set
            {
                if (selectedCount != value)
                {
                    selectedCount = value;
                    RaisePropertyChanged("SelectedCount");
                }
            }
        }

        public Visibility LoadingVisibility
        {
            get { return loadingVisibility; }
            set
            {
                if (loadingVisibility != value)
                {
                    loadingVisibility = value;
                    RaisePropertyChanged("LoadingVisibility");
                }
            }
        }

        public Visibility MessageVisibility
        {
            get { return messageVisibility; }
            set
            {
                if (messageVisibility != value)
                {
                    messageVisibility = value;
                    RaisePropertyChanged("MessageVisibility");
                }
            }
        }


        public string Message
        {
            get { return message; }
            set
            {
                if (message != value)
                {
                    message = value;
                    RaisePropertyChanged("Message");
                }
            }
        }


        public Visibility ErrVisibility
        {
            get { return errVisibility; }
            set
            {
                if (errVisibility != value)
                {
                    errVisibility = value;
                    RaisePropertyChanged("ErrVisibility");
                }
            }
        }


        public string ErrTip
        {
            get { return errTip; }
            set
            {
                if (errTip != value)
                {
                    errTip = value;
                    RaisePropertyChanged("ErrTip");
                }
            }
        }
        #endregion

        #region 命令
        //加载
        public ICommand WinLoadedCommand { get; set; }

        //最小化窗口
        public ICommand WinMinCommand { get; set; }

        //关闭窗口
        public ICommand WinCloseCommand { get; set; }

        //编辑
        public ICommand EditCommand { get; set; }

        //取消编辑
        public ICommand CancelEditCommand { get; set; }

        //是否同步云端
        public ICommand SyncCommand { get; set; }

        //详情
        public ICommand DetailsCommand { get; set; }

        //删除
        public ICommand DeleteCommand { get; set; }

        //分组全选
        public ICommand GroupCheckedCommand { get; set; }

        //单个选择
        public ICommand ItemCheckedCommand { get; set; }

        //全选
        public ICommand SelectedAllCommand { get; set; }

        /// <summary>
        /// Runs TextChanged, which filters pastMeetingModels by SelectText into PastMeetings.
        /// </summary>
        public ICommand TextChangedCommand { get; set; }
        #endregion


        /// <summary>
        /// Builds every command. WinLoadedCommand and WinCloseCommand must be paired, because one
        /// subscribes DetailDeteleMeeting to DeletePastMeeting and the other unsubscribes it;
        /// loading again without closing would attach the handler a second time.
        /// </summary>
        protected override void InitializedCommand()
        {
            WinLoadedCommand = new DelegateCommand<object>((_) =>
            {
                EventAggregator<DeletePastMeeting>.Instance.Event += DetailDeteleMeeting;
                // Loaded is async void, so the command returns as soon as the first await is
                // reached while the data keeps loading.
                Loaded();
            });

            WinCloseCommand = new DelegateCommand<object>((_) =>
            {
                // Unsubscribing before the window instance is removed stops delete events from
                // reaching this view model after its window has closed.
                EventAggregator<DeletePastMeeting>.Instance.Event -= DetailDeteleMeeting;
                //窗体安全关闭
                WindowOprHelper.RemoveWindowInstance("PastMeetingsWindow");
            });

            EditCommand = new DelegateCommand<object>((_) =>
            {
                // Edit mode is entered only when at least one meeting is visible; on an empty list
                // the command does nothing.
                if(PastMeetings.Count > 0)
                {
                    IsSetting = false;
                    IsEdit = true;
                }             
            });

            CancelEditCommand = new DelegateCommand<object>((_) =>
            {
                CancelEdit();
            });

            // Sync() is called once here and returns the async action; the command then runs that
            // action on every execution.
            SyncCommand = new DelegateCommand<object>(Sync());

            // Checks or clears every meeting in one date group. The parameter must be a string
            // shaped like "yyyy-MM-dd|True": the part before '|' is compared with JoinTimeDate,
            // and the part after it must parse as a bool.
            GroupCheckedCommand = new DelegateCommand<object>((obj) =>
            {
                if (obj != null)
                {
                    if (!string.IsNullOrEmpty(obj.ToString()))
                    {
                        string[] results = obj.ToString().Split('|');
                        foreach (var item in PastMeetings)
                        {
                            if (item.JoinTimeDate == results[0])
                                item.IsChecked = bool.Parse(results[1]);
                        }
                        // Recomputes IsSelectAll and SelectedCount after the group change.
                        RefreshData();
                    }
                   
                }
            });


            ItemCheckedCommand = new DelegateCommand<object>((obj) =>
            {
                // The item's IsChecked has already been changed through binding, so this only
                // recomputes the totals, and the Touch flip then signals the change.
                RefreshData();
                Touch = !Touch;
            });

            SelectedAllCommand = new DelegateCommand<object>((_) =>
            {
                foreach (var item in PastMeetings)
                {
                    // Copies the bound IsSelectAll value onto every visible item, so unchecking
                    // the select-all box clears every item as well.
                    item.IsChecked = IsSelectAll;
                }
                SelectedCount = PastMeetings.Count(p => p.IsChecked);
                Touch = !Touch;
            });


            TextChangedCommand = new DelegateCommand<object>(TextChanged);

            // Opens the details for one meeting; the parameter is its session id. The cached
            // details are looked up before any request is made, so a failed or skipped request can
            // still show them.
            DetailsCommand = new DelegateCommand<object>(async (obj) =>
            {
                 LoadingVisibility = Visibility.Visible;
                 var sessionid = obj as string;

                 var haveCache = ViewModelLocator.GetInstance().MainVM.PastMeetingDetailsCache.TryGetValue(sessionid, out PastMeetingDetailsModel model);

                 string url = CommonKey.PastMeetingDetails;
                 // When no details URL is configured, no request is made and only the cache is
                 // used.
                 if (string.IsNullOrEmpty(url))
                 {
                     LoadingVisibility = Visibility.Collapsed;
                     ShowTipOrShowCache(haveCache, sessionid, model);
                     return;
                 }
                 string content = $@"?sessionId={sessionid}&mzNumber={UserInfoDPLService.GetCurrentInfoModel().Number}";
                 // The argument 3 is passed through to HttpHelper unexplained; an empty or null
                 // result takes the fallback path below.
                 string result = await HttpHelper.GetAsync($@"{url}{content}", null, null, 3, null, default(System.Threading.CancellationToken), "获取历史记录详情");
                LoadingVisibility = Visibility.Collapsed;
                try
                {
                    if (!string.IsNullOrEmpty(result))
                    {
                        var Info = JsonConvert.DeserializeObject<PastMeetingDetailsModel>(result);
                        // A reply that fails to parse, reports status false or carries no data
                        // counts as a failure, and the cache is used instead.
                        if (Info == null || !Info.status || Info.data == null)
                        {
                            if (Info != null)
                                LogHelper.LogError($@"GetPastMeetingDetails:{Info.msg}");
                            ShowTipOrShowCache(haveCache, sessionid, model);
                            return;
                        }
                        // A successful reply overwrites the cached entry, so later failures fall
                        // back to these newest details.
                        ViewModelLocator.GetInstance().MainVM.PastMeetingDetailsCache[sessionid] = Info;
                        GoToDetialWindow(sessionid, Info);

                    }
                    else
                        ShowTipOrShowCache(haveCache, sessionid, model);

                }
                catch (Exception ex)
                {
                    LogHelper.LogError($@"GetPastMeetingDetails:{result}");
                    LogHelper.LogError($@"GetPastMeetingDetails:{ex.Message}");
                    // Parse errors are logged together with the raw response, and the code then
                    // falls back in the same way as for any other failure.
                    ShowTipOrShowCache(haveCache, sessionid, model);
                }
            });

            DeleteCommand = new DelegateCommand<object>((obj) => Delete(obj));
        }

        /// <summary>
        /// Shows the cached details when there are some; otherwise it shows the localized "failed
        /// to obtain details" error tip.
        /// </summary>
        void ShowTipOrShowCache(bool haveCache,string sessionid, PastMeetingDetailsModel Info)
        {
            if (!haveCache)
                FadeOutTip(ResourceHelper.LoadLanFromKey("PastMeetingDetailsWindow_FailedToObtainMeetingDetails"));
            else
                GoToDetialWindow(sessionid, Info);
        }

        /// <summary>
        /// Only sets the text and makes it visible; nothing in this class hides it again.
        /// </summary>
        void FadeOutTip(string Tip)
        {
            ErrTip = Tip;
            ErrVisibility = Visibility.Visible;
        }

        void GoToDetialWindow(string sessionid, PastMeetingDetailsModel info)
        {
            // First throws when the session is not in the displayed list, so details can only be
            // opened for meetings that match the current search.
            var first = PastMeetings.First(p => p.SessionId == sessionid);
            // When a details window is already open, the new meeting is sent to it as a
            // LoadNewMeetingDetails event and the window is brought forward, rather than a second
            // window being created.
            if (WindowOprHelper.IsExist("PastMeetingDetailsWindow"))
            {
                EventAggregator<LoadNewMeetingDetails>.Instance.Publish(null, new LoadNewMeetingDetails()
                {
                    Subject = first.Subject,
                    FirstJoinTime = first.JoinTimeDateTime,
                    SessionId = sessionid,
                    RoomId = first.RoomId,
                    IsCloudRecord = first.IsCloudRecord,
                    Detail = info
                });
                WindowOprHelper.ActivateWindow("PastMeetingDetailsWindow");
            }
            else
            {
                // Otherwise the shared detail view model is filled with the meeting's fields
                // before the window is created with it as its DataContext.
                var detailWinVM = ViewModelLocator.GetInstance().PastMeetingDetailsWindowViewModel;
                detailWinVM.Subject = first.Subject;
                detailWinVM.firstJoinTime = first.JoinTimeDateTime;
                detailWinVM.sessionId = sessionid;
                detailWinVM.RoomId = first.RoomId;
                detailWinVM.isCloudRecord = first.IsCloudRecord;
                detailWinVM.detail = info;

                WindowOprHelper.CreateOrShowWindowNormalWithDataContext("PastMeetingDetailsWindow", detailWinVM);
            }
        }

        /// <summary>
        /// Handles DeletePastMeeting events. Only Type 0 is applied here; the Type 1 event that
        /// Delete publishes is ignored by this handler, so its own deletes are not applied a second
        /// time.
        /// </summary>
        void DetailDeteleMeeting(object obj, DeletePastMeeting d)
        {
            if (d.Type == 0)
                DeleteMeetingsForUI(d.SessionIds);
        }

        /// <summary>
        /// Leaves edit mode. It clears the check state in both lists, since they are separate
        /// collections, then resets select-all and the counts, and finally refreshes the
        /// empty-state message.
        /// </summary>
        void CancelEdit()
        {
            foreach (var item in PastMeetings)
            {
                item.IsChecked = false;
            }

            foreach (var item in pastMeetingModels)
            {
                item.IsChecked = false;
            }
            IsSelectAll = false;
            IsEdit = false;
            // Flipped after the checks are cleared so that a change notification still goes out
            // even when IsEdit and SelectedCount were already at their reset values.
            Touch = !Touch;
            SelectedCount = PastMeetings.Count(p => p.IsChecked);
            ShowMessage();
        }

        /// <summary>
        /// Deletes one meeting when a session id is passed, or every checked visible meeting when
        /// the parameter is null. Nothing happens unless the confirmation dialog returns true.
        /// </summary>
        void Delete(object obj)
        {
            DIYComfirmViewModel vm = ViewModelLocator.GetInstance().DIYComfirmViewModel;
            vm.Tip = ResourceHelper.LoadLanFromKey("PastMeetingsWindow_CancelTip");

            if (!WindowOprHelper.CreateDialogWindowWithOwner("DIYComfirmView", "PastMeetingsWindow", vm))
                return;

            //判断是否有要删除的session
            List<string> sessionIds = new List<string>();
            // With a null parameter, only meetings in the current filtered view are collected;
            // checked items hidden by the search are left out.
            if (obj == null)
                sessionIds = PastMeetings.Where(p => p.IsChecked).Select(p => p.SessionId).ToList();
            else
                sessionIds.Add(obj.ToString());

            // Announces the delete to other subscribers with Type 1; DetailDeteleMeeting in this
            // class ignores that type.
            EventAggregator<DeletePastMeeting>.Instance.Publish(null, new DeletePastMeeting()
            {
                SessionIds = sessionIds,
                Type = 1
            });



            //如果是云端记录，则删除云端记录
            List<string> cloudsessionIds = PastMeetings.Where(item => item.IsCloudRecord && sessionIds.Contains(item.SessionId)).Select(p => p.SessionId).ToList();

            //删除云端数据
            DeleteDataAsync(sessionIds, cloudsessionIds);


            // The cloud ids above must be collected before this call, because it removes the items
            // from PastMeetings and the IsCloudRecord lookup would then find nothing.
            DeleteMeetingsForUI(sessionIds);
        }

        /// <summary>
        /// Removes the given sessions from both the visible list and the full list, then resets
        /// selection and edit mode. Ids that are not in the visible list are skipped.
        /// </summary>
        void DeleteMeetingsForUI(List<string> sessionIds)
        {
            //刷新数据
            var deleteItems = PastMeetings.Where(p => sessionIds.Contains(p.SessionId)).ToList();
            foreach (var item in deleteItems)
            {
                PastMeetings.Remove(item);
                pastMeetingModels.Remove(item);
            }

            CancelEdit();
        }

        //删除数据
        async Task DeleteDataAsync(List<string> sessionIds, List<string> cloudsessionIds)
        {
            // The local rows are deleted on a background thread, and that work is not awaited, so
            // the cloud request below can start before it finishes.
            Task.Run(() =>
            {
                using (SQLiteHelper sqlHelper = new SQLiteHelper("DataBase.db"))
                {
                    sqlHelper.DeletePastMeetingsBySessionIds(sessionIds);
                }
            });


            //删除云端数据
            if (cloudsessionIds.Count > 0)
            {
                // The request body is a JSON array of the cloud session ids; for ids a and b it is
                // ["a","b"].
                var sz = cloudsessionIds.ToArray();
                string Ids = JsonConvert.SerializeObject(sz);
                // With no delete URL configured, the cloud copies are left as they are and only
                // the local delete runs.
                if (string.IsNullOrEmpty(CommonKey.DeletePastMeetings))
                    return;
                string url = CommonKey.DeletePastMeetings;
                string result = await HttpHelper.PostAsync(url, Ids, null, null, 3,null, default(System.Threading.CancellationToken), "删除云端会议记录", "application/json");
                try
                {
                    if (!string.IsNullOrEmpty(result))
                    {
                        var Info = JsonConvert.DeserializeObject<BaseModel>(result);
                        // A failed status is only logged; the meetings have already been removed
                        // from the UI, and the caller does not wait for this result.
                        if (Info == null || !Info.status)
                        {
                            if (Info != null)
                                LogHelper.LogError($@"DeletePastMeetings:{Info.msg}");
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogError($@"DeletePastMeetings:{result}");
                    LogHelper.LogError($@"DeletePastMeetings:{ex.Message}");
                }
            }
            return;
        }

        /// <summary>
        /// Recomputes the selection summary from the visible list: IsSelectAll is true only when
        /// every item is checked, so with 3 items and 2 checked it is false and SelectedCount is 2.
        /// On an empty list 0 equals 0 and IsSelectAll would become true, which is why ShowMessage
        /// calls this only when items exist.
        /// </summary>
        void RefreshData()
        {
            //刷新全选状态
            var total = PastMeetings.Count;
            var selectedCount = PastMeetings.Count(p => p.IsChecked);
            IsSelectAll = total == selectedCount;
            SelectedCount = PastMeetings.Count(p => p.IsChecked);
        }

        /// <summary>
        /// Hides the message when meetings are visible. Otherwise it says there are no meetings at
        /// all when nothing is loaded and no search text is set, and that nothing was found in
        /// every other case.
        /// </summary>
        void ShowMessage()
        {
            if (PastMeetings.Count > 0)
            {
                MessageVisibility = Visibility.Collapsed;
                RefreshData();
            }
            else
            {
                if (pastMeetingModels.Count == 0 && string.IsNullOrEmpty(SelectText))
                    Message = ResourceHelper.LoadLanFromKey("PastMeetingsWindow_NoPastMeetings");
                else
                    Message = ResourceHelper.LoadLanFromKey("PastMeetingsWindow_NoMeetingsFound");
                MessageVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs the search on a worker thread. An empty SelectText matches every meeting, because
        /// IndexOf of an empty string returns 0.
        /// </summary>
        void TextChanged(object obj)
        {
            Task.Run(() =>
            {

                // Subject is matched case-insensitively, while RoomId is matched with a plain
                // Contains, so room ids must match exactly as typed.
                LoadingVisibility = Visibility.Visible;
                //搜索功能
                List<PastMeetingModel> pastmeetings = pastMeetingModels.Where(p => p.Subject.IndexOf(SelectText, System.StringComparison.OrdinalIgnoreCase) >= 0 || p.RoomId.Contains(SelectText)).OrderByDescending(p => p.JoinTime).ToList();
                // The matches replace PastMeetings as a new collection sorted newest first by
                // JoinTime, and ShowMessage then updates the counts or the empty-state text.
                PastMeetings = pastmeetings.ToObservableCollection();

                ShowMessage();
                LoadingVisibility = Visibility.Collapsed;
            });

        }

        /// <summary>
        /// Returns the toggle for cloud sync. IsSync holds the current state, so when it is true
        /// the user is turning sync off, and a confirmation dialog must return true before anything
        /// changes.
        /// </summary>
        Action<object> Sync()
        {
            return async (_) =>
            {
                IsSetting = false;
                if (IsSync)
                {
                    //关闭时确认栏
                    DIYComfirmViewModel vm = ViewModelLocator.GetInstance().DIYComfirmViewModel;
                    vm.Tip = ResourceHelper.LoadLanFromKey("PastMeetingsWindow_SettingDisableSync");
                    vm.SecondTip = ResourceHelper.LoadLanFromKey("PastMeetingsWindow_SettingDisableSyncTip");
                    vm.RightBtnContent = ResourceHelper.LoadLanFromKey("PastMeetingsWindow_Disable");
                    if (!WindowOprHelper.CreateDialogWindowWithOwner("DIYComfirmView", "PastMeetingsWindow", vm))
                        return;
                }

                //同步云端
                if (string.IsNullOrEmpty(CommonKey.MyIfSet)) return;

                try
                {
                    // The requested new state, !IsSync, is sent first; IsSync flips only when the
                    // server call returns true.
                    bool res = await NorriNor.Services.RendaLia.EditUserSettingAsync(CommonKey.MyIfSet, UserInfoDPLService.Jid, null, null, null, null, !IsSync);
                    if (!res) return;

                    IsSync = !IsSync;
                    // Turning sync on pulls the cloud records and rebuilds the whole list sorted
                    // by the parsed JoinTimeDateTime text. This drops any active search filter.
                    if (IsSync)
                    {
                        //获取云端数据
                        await LoadCloudPastMeetingsAsync();
                        PastMeetings = pastMeetingModels.OrderByDescending(p => DateTime.Parse(p.JoinTimeDateTime)).ToObservableCollection();
                        ShowMessage();
                    }
                }
                catch (Exception) { }
            };
        }

        /// <summary>
        /// Fills pastMeetingModels from the local table, refreshes the user settings from the
        /// server, merges cloud records if sync is on, and then publishes the sorted list. The
        /// steps run in this order because the cloud merge needs the local rows to find existing
        /// sessions.
        /// </summary>
        async void Loaded()
        {
            LoadingVisibility = Visibility.Visible;
            try
            {
                await Task.Run(() =>
                {
                    using (SQLiteHelper sqlHelper = new SQLiteHelper("DataBase.db"))
                    {
                        var table = sqlHelper.ExecuteQuery($@"SELECT * FROM PastMeetings");
                        foreach (DataRow row in table.Rows)
                        {
                            var pastMeeting = new PastMeetingModel();
                            pastMeeting.SessionId = row["sessionId"].ToString();
                            pastMeeting.RoomId = row["roomId"].ToString();
                            pastMeeting.JoinTime = long.Parse(row["joinTime"].ToString());
                            // JoinTime holds Unix milliseconds, and both display strings are built
                            // from the local joinTime column.
                            var jointime = TimeStampConverter.UnixTimeStampToLocalDateTimeMilliseconds(pastMeeting.JoinTime);
                            pastMeeting.JoinTimeDate = jointime.ToString("yyyy-MM-dd");
                            pastMeeting.JoinTimeDateTime = jointime.ToString("yyyy-MM-dd HH:mm:ss");
                            pastMeeting.Subject = row["subject"].ToString();
                            pastMeeting.Initiator = row["initiator"].ToString();
                            // A non-null cloudTime marks the row as synced, and JoinTime is then
                            // replaced by it. The date strings above still come from joinTime,
                            // while ordering and the sync cursor use cloudTime.
                            if (row["cloudTime"] is DBNull)
                                pastMeeting.IsCloudRecord = false;
                            else
                            {
                                pastMeeting.IsCloudRecord = true;
                                pastMeeting.JoinTime = long.Parse(row["cloudTime"].ToString());
                            }
                            pastMeetingModels.Add(pastMeeting);
                        }
                    }
                });
            }
            catch(Exception e)
            {
                // A database error is only logged, and loading goes on with whatever rows were
                // read before it.
                LogHelper.LogError($@"GetLocalPastMeetings:{e.Message}");
            }

            try
            {
                // The server's settings overwrite the cached user info, including
                // SyncHistoryConference; if the call fails or returns null, the cached value
                // decides sync below.
                UserSetting model = await NorriNor.Services.RendaLia.GetUserSetting(CommonKey.MyInfo, UserInfoDPLService.Jid);
                if (model != null)
                {
                    var mainView = ViewModelLocator.GetInstance().MainVM;
                    mainView.UserName = model.nickName;
                    UserInfoDPLService.GetCurrentInfoModel().NickName = model.nickName;
                    UserInfoDPLService.GetCurrentInfoModel().JoinPwd = model.joinPsw;
                    UserInfoDPLService.GetCurrentInfoModel().HostPwd = model.hostPsw;
                    UserInfoDPLService.GetCurrentInfoModel().RoomName = model.roomName;
                    UserInfoDPLService.GetCurrentInfoModel().SyncHistoryConference = model.syncHistoryConference;
                }
            }
            catch (Exception) { }

            IsSync = UserInfoDPLService.GetCurrentInfoModel().SyncHistoryConference;
            if (UserInfoDPLService.GetCurrentInfoModel().SyncHistoryConference)
                await LoadCloudPastMeetingsAsync();

            //重置一下history 名字
            pastMeetingModels.ForEach(x =>
            {
                // Swaps the literal suffix in each subject for the localized default room name.
                x.Subject = x.Subject.Replace("的云会议", ResourceHelper.LoadLanFromKey("Conference_DefaultRoomName"));
            });

            PastMeetings = pastMeetingModels.OrderByDescending(p => p.JoinTime).ToObservableCollection();
            ShowMessage();
            LoadingVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Pulls cloud history newer than the latest cloud record already held and merges it into
        /// pastMeetingModels and the database. With no cloud record loaded, joinTime stays 0 and
        /// the server is asked from the start.
        /// </summary>
        async Task LoadCloudPastMeetingsAsync()
        {
            long joinTime = 0;
            //获会议更新时间
            if (pastMeetingModels.Count > 0)
            {
                // Sorting by JoinTime in descending order means the first cloud record found has
                // the largest JoinTime, which becomes the joinTime query parameter.
                var meeting = pastMeetingModels.OrderByDescending(p => p.JoinTime).FirstOrDefault(p => p.IsCloudRecord);
                if (meeting != null)
                    joinTime = meeting.JoinTime;
            }

            // With no sync URL configured, nothing is fetched and the list stays local only.
            if (string.IsNullOrEmpty(CommonKey.SyncPastMeetings)) return;
            string url = CommonKey.SyncPastMeetings;
            string content = "?mzNumber=" + UserInfoDPLService.GetCurrentInfoModel().Number + "&joinTime=" + joinTime.ToString();
            string result = await HttpHelper.GetAsync(url + content, null, null, 3, null, default(System.Threading.CancellationToken), "获取云端历史会议记录");
            try
            {
                if (!string.IsNullOrEmpty(result))
                {
                    var Info = JsonConvert.DeserializeObject<SyncPastMeetingsInfo>(result);
                    if (Info == null || !Info.status)
                    {
                        if (Info != null)
                            LogHelper.LogError($@"GetSyncPastMeetings:{Info.msg}");
                        return;
                    }
                    if (Info.data?.Count > 0)
                    {
                        // Records are applied oldest first; each one either adds a new meeting or
                        // upgrades a local-only meeting, and meetings already marked as cloud
                        // records are left unchanged.
                        foreach (var info in Info.data.OrderBy(d => d.JoinTime))
                        {
                            //查找本地有没有
                            var pastmeeting = pastMeetingModels.FirstOrDefault(p => p.SessionId == info.SessionId);
                            // An unknown session is mapped into a new model, given display dates
                            // from its cloud JoinTime, marked as a cloud record, and added to the
                            // list.
                            if (pastmeeting == null)
                            {
                                var pastMeeting = DTOMapper.To<PastMeetingModel>(info);
                                var jointime = TimeStampConverter.UnixTimeStampToLocalDateTimeMilliseconds(info.JoinTime);
                                pastMeeting.JoinTimeDate = jointime.ToString("yyyy-MM-dd");
                                pastMeeting.JoinTimeDateTime = jointime.ToString("yyyy-MM-dd HH:mm:ss");
                                pastMeeting.IsCloudRecord = true;
                                pastMeetingModels.Add(pastMeeting);

                                //存储数据库
                                Task.Run(() =>
                                {
                                    using (SQLiteHelper sqlHelper = new SQLiteHelper("DataBase.db"))
                                    {
                                        //插入
                                        Dictionary<string, object> pastMeetingKVs = new Dictionary<string, object>
                            {
                                {"sessionId",info.SessionId},
                                {"roomId",info.RoomId},
                                {"joinTime",info.JoinTime},
                                {"subject",info.Subject},
                                {"initiator",info.Initiator},
                                { "cloudTime",info.JoinTime }
                            };
                                        sqlHelper.Insert(@"PastMeetings", pastMeetingKVs);
                                    }
                                });
                            }
                            else
                            {
                                //存储数据库
                                if (!pastmeeting.IsCloudRecord)
                                {
                                    pastmeeting.IsCloudRecord = true;
                                    pastmeeting.JoinTime = info.JoinTime;
                                    Task.Run(() =>
                                    {
                                        using (SQLiteHelper sqlHelper = new SQLiteHelper("DataBase.db"))
                                        {
                                            // The session id is put straight into the SQL text
                                            // with each single quote doubled, so an id such as a'b
                                            // becomes 'a''b' inside the statement.
                                            var sql = $@"UPDATE PastMeetings SET cloudTime = {info.JoinTime} WHERE sessionId = '{info.SessionId?.Replace("'", "''")}'";
                                            sqlHelper.ExecuteNonQuery(sql);
                                        }
                                    });
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // A response that cannot be parsed or merged is logged together with its raw text;
                // records merged before the error stay in the list.
                LogHelper.LogError($@"GetSyncPastMeetings:{result}");
                LogHelper.LogError($@"GetSyncPastMeetings:{ex.Message}");
            }
        }

        /// <summary>
        /// No language-change handling is registered; localized text is read from ResourceHelper at
        /// the moment it is shown.
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
        }
    }
}
