/*
 * View model behind the conference chat window: it holds the bindable state (messages, recipient
 * list, permission and send-range options, toggles, prompt texts, window button visibility) and
 * exposes commands, most of which forward straight to ConferenceChatViewModelService. Recipient,
 * permission and send-range pickers keep a single selection by unchecking the previously Checked
 * entry and checking the new one inside a synchronous UI dispatcher call. A permission string from
 * the conference server is mapped to a numeric level stored on the shared VideoVM. Losing host
 * rights uses that level to pick which ChatPermissionTo* method rebuilds ChatPersonList from
 * VideoVM.MemberShowInfo, while gaining host rights always rebuilds it as free chat.
 */
using MToolKit.MVVM.Framework;
using System.Linq;
using System.Windows;
using NorriNor.Helpers;
using NorriNor.Models;
using System.Collections.ObjectModel;
using NorriNor.Services;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// Other code reaches this view model through ViewModelLocator (ConferenceChatVM), and it in
    /// turn reads and writes VideoVM state such as ChatPermissionLevel, MemberShowInfo and the
    /// input prompt.
    /// </summary>
    public class ConferenceChatViewModel : BaseViewModel
    {
        #region  消息列表显示
        /// <summary>
        /// Messages shown in the chat pane; replacing the whole collection raises a change
        /// notification so bindings pick up the new instance, while item changes are reported by
        /// ObservableCollection itself.
        /// </summary>
        private ObservableCollection<ChatViewMsgModel> conferenceChatList = new ObservableCollection<ChatViewMsgModel>();
        public ObservableCollection<ChatViewMsgModel> ConferenceChatList
        {
            get
            {
                return conferenceChatList;
            }
            set
            {
                conferenceChatList = value;
                RaisePropertyChanged("ConferenceChatList");
            }
        }
        #endregion

        #region  聊天人员列表显示
        /// <summary>
        /// Recipients offered in the picker; in free mode index 0 is the "All" entry with an empty
        /// Number, which ChangePrivateChatMode treats as public chat.
        /// </summary>
        private ObservableCollection<ChatPersonModel> chatPersonList = new ObservableCollection<ChatPersonModel>();
        public ObservableCollection<ChatPersonModel> ChatPersonList
        {
            get
            {
                return chatPersonList;
            }
            set
            {
                chatPersonList = value;
                RaisePropertyChanged("ChatPersonList");
            }
        }
        #endregion

        #region  聊天权限列表显示

        /// <summary>
        /// Permission options; ChatPermissionListChanged(string) and GetHostAccess index this list
        /// by ChatPermissionLevel, so position N must be the option for level N (0 free through 3
        /// no chatting).
        /// </summary>
        private ObservableCollection<ChatPersonModel> chatPermissionList = new ObservableCollection<ChatPersonModel>();
        public ObservableCollection<ChatPersonModel> ChatPermissionList
        {
            get { return chatPermissionList; }
            set
            {
                chatPermissionList = value;
                RaisePropertyChanged("ChatPermissionList");
            }
        }
        #endregion
        #region  发送范围列表显示
        /// <summary>
        /// Send-range options, selected by matching their Title against the command parameter in
        /// ChatSendModeChanged.
        /// </summary>
        private ObservableCollection<ChatPersonModel> sendLevelList = new ObservableCollection<ChatPersonModel>();
        public ObservableCollection<ChatPersonModel> SendLevelList
        {
            get { return sendLevelList; }
            set
            {
                sendLevelList = value;
                RaisePropertyChanged("SendLevelList");
            }
        }
        #endregion

        #region  搜索参会人文本

        private string searchPersonText;
        public string SearchPersonText
        {
            get { return searchPersonText; }
            set
            {
                searchPersonText = value;
                RaisePropertyChanged("SearchPersonText");
            }
        }
        #endregion

        #region  接收对象
        /// <summary>
        /// Notifies only on an actual change; turning it off also empties SearchPersonText so the
        /// search text is reset whenever the recipient chooser is closed.
        /// </summary>
        private bool isChooseSendChecked;
        public bool IsChooseSendChecked
        {
            get { return isChooseSendChecked; }
            set
            {
                if (isChooseSendChecked != value)
                {
                    isChooseSendChecked = value;
                    RaisePropertyChanged("IsChooseSendChecked");
                    if (!value) SearchPersonText = "";
                }
            }
        }

        #endregion

        #region  聊天权限
        /// <summary>
        /// Set back to false after a permission option is handled in
        /// ChatPermissionListChanged(object).
        /// </summary>
        private bool isCheckedChatPermission;
        public bool IsCheckedChatPermission
        {
            get { return isCheckedChatPermission; }
            set
            {
                isCheckedChatPermission = value;
                RaisePropertyChanged("IsCheckedChatPermission");
            }
        }
        #endregion

        #region  发送范围

        /// <summary>
        /// Set back to false after a send-range option is handled in ChatSendModeChanged.
        /// </summary>
        private bool isCheckedSendMode;
        public bool IsCheckedSendMode
        {
            get { return isCheckedSendMode; }
            set
            {
                isCheckedSendMode = value;
                RaisePropertyChanged("IsCheckedSendMode");
            }
        }
        #endregion

        #region  是否显示搜索框
        private bool isShowSearchBox;
        public bool IsShowSearchBox
        {
            get { return isShowSearchBox; }
            set
            {
                isShowSearchBox = value;
                RaisePropertyChanged("IsShowSearchBox");
            }
        }
        #endregion

        #region  是否私聊
        /// <summary>
        /// Only written by ChangePrivateChatMode: true when the selected recipient has a non-empty
        /// Number.
        /// </summary>
        private bool isPrivateChat;
        public bool IsPrivateChat
        {
            get { return isPrivateChat; }
            set
            {
                isPrivateChat = value;
                RaisePropertyChanged("IsPrivateChat");
            }
        }
        #endregion

        #region  是否全员禁言
        /// <summary>
        /// LostHostAccess sets this true only for level 3 (no chatting); every other path sets it
        /// false.
        /// </summary>
        private bool isAllMembersSilent;
        public bool IsAllMembersSilent
        {
            get { return isAllMembersSilent; }
            set
            {
                isAllMembersSilent = value;
                RaisePropertyChanged("IsAllMembersSilent");
            }
        }
        #endregion

        #region  聊天权限提示文字

        /// <summary>
        /// Empty in free mode and for hosts; otherwise holds the localized notice for the active
        /// restriction.
        /// </summary>
        private string chatPermissionText;
        public string ChatPermissionText
        {
            get { return chatPermissionText; }
            set
            {
                chatPermissionText = value;
                RaisePropertyChanged("ChatPermissionText");
            }
        }
        #endregion

        #region  窗口宽度
        private double winWidth;
        public double WinWidth
        {
            get { return winWidth; }
            set
            {
                winWidth = value;
                RaisePropertyChanged("WinWidth");
            }
        }
        #endregion

        #region  输入文本
        private string inputChatText;
        public string InputChatText
        {
            get { return inputChatText; }
            set
            {
                inputChatText = value;
                RaisePropertyChanged("InputChatText");
            }
        }
        #endregion

        #region  发送到人的文本
        private string chatToPersonText;
        public string ChatToPersonText
        {
            get { return chatToPersonText; }
            set
            {
                chatToPersonText = value;
                RaisePropertyChanged("ChatToPersonText");
            }
        }
        #endregion

        #region  最大化控件是否可见
        /// <summary>
        /// Starts Visible; changed only through the bound property.
        /// </summary>
        private Visibility maxSizeVisibility = Visibility.Visible;
        public Visibility MaxSizeVisibility
        {
            get { return maxSizeVisibility; }
            set
            {
                maxSizeVisibility = value;
                RaisePropertyChanged("MaxSizeVisibility");
            }
        }
        #endregion

        #region  移动到侧边栏控件是否可见
        /// <summary>
        /// Starts Visible; changed only through the bound property.
        /// </summary>
        private Visibility moveToSidebarVisibility = Visibility.Visible;
        public Visibility MoveToSidebarVisibility
        {
            get { return moveToSidebarVisibility; }
            set
            {
                moveToSidebarVisibility = value;
                RaisePropertyChanged("MoveToSidebarVisibility");
            }
        }
        #endregion

        #region  界面事件命令

        /// <summary>
        /// Each command below is created in InitializedCommand as a DelegateCommand&lt;object&gt;
        /// that receives the raw command parameter from the view.
        /// </summary>
        public System.Windows.Input.ICommand LoadedCommand { get; set; }

        public System.Windows.Input.ICommand ClosedCommand { get; set; }

        public System.Windows.Input.ICommand DroapMoveCommand { get; set; }

        public System.Windows.Input.ICommand WindowSizeChangedCommand { get; set; }
        public System.Windows.Input.ICommand WinClosingCommand { get; set; }
        public System.Windows.Input.ICommand InputTextEnterKeyCommand { get; set; }

        public System.Windows.Input.ICommand InputTextCtrlEnterKeyCommand { get; set; }

        public System.Windows.Input.ICommand InputTextAltSKeyCommand { get; set; }

        public System.Windows.Input.ICommand InputTextSendBtnCommand { get; set; }

        public System.Windows.Input.ICommand ChatPersonListChangedCommand { get; set; }

        public System.Windows.Input.ICommand SearchPersonChangedCommand { get; set; }

        public System.Windows.Input.ICommand MoveSidebarCommand { get; set; }

        public System.Windows.Input.ICommand WinMiniCommand { get; set; }

        public System.Windows.Input.ICommand WinMaxCommand { get; set; }
        public System.Windows.Input.ICommand ToNormalSizeCommand { get; set; }

        public System.Windows.Input.ICommand ChatPermissionListChangedCommand { get; set; }

        public System.Windows.Input.ICommand ChatSendModeChangedCommand { get; set; }
        #endregion

        #region MVVM 抽象类 实现

        /// <summary>
        /// 实现自己的实体属性
        /// </summary>
        protected override void InitializedAttribute()
        {
        }

        /// <summary>
        /// 实现自己的命令
        /// </summary>
        protected override void InitializedCommand()
        {
            // All handlers take object so one DelegateCommand<object> type serves every binding;
            // handlers that need data cast it to EventCommandParameter themselves.
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            ClosedCommand = new DelegateCommand<object>(WinClose);
            DroapMoveCommand = new DelegateCommand<object>(WinMove);
            WindowSizeChangedCommand = new DelegateCommand<object>(WinSizeChanged);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
            InputTextEnterKeyCommand = new DelegateCommand<object>(InputTextEnter);
            InputTextCtrlEnterKeyCommand = new DelegateCommand<object>(InputTextCtrlEnter);
            InputTextAltSKeyCommand = new DelegateCommand<object>(InputTextAltSKey);
            ChatPersonListChangedCommand = new DelegateCommand<object>(ChatPersonListChanged);
            InputTextSendBtnCommand = new DelegateCommand<object>(InputTextSendBtn);
            SearchPersonChangedCommand = new DelegateCommand<object>(SearchPersonChanged);
            ChatPermissionListChangedCommand = new DelegateCommand<object>(ChatPermissionListChanged);
            ChatSendModeChangedCommand = new DelegateCommand<object>(ChatSendModeChanged);
            MoveSidebarCommand = new DelegateCommand<object>(MoveSidebar);
            WinMiniCommand = new DelegateCommand<object>(WinMini);
            WinMaxCommand = new DelegateCommand<object>(WinMax);
            ToNormalSizeCommand = new DelegateCommand<object>(ToNormalSize);
        }
        /// <summary>
        /// 语言词条注册
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
        }
        /// <summary>
        /// 窗口尺寸改变
        /// </summary>
        /// <param name="j"></param>
        private void WinSizeChanged(object j)
        {
            // The raw parameter is passed through untouched; interpreting it is left to the
            // service.
            ConferenceChatViewModelService.WindowSizeChanged(j);
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="j"></param>
        private void WinLoad(object j)
        {
            // Window setup on load is delegated entirely to the service.
            ConferenceChatViewModelService.Loaded();
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="j"></param>
        private void WinClose(object j)
        {
            ConferenceChatViewModelService.Closed();
        }

        /// <summary>
        /// 拖动移动窗口
        /// </summary>
        /// <param name="j"></param>
        private void WinMove(object j)
        {
            ConferenceChatViewModelService.DragMove();
        }
        /// <summary>
        /// 移动到侧边栏
        /// </summary>
        /// <param name="j"></param>
        private void MoveSidebar(object j)
        {
            ConferenceChatViewModelService.MoveSidebar(j);
        }

        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="j"></param>
        private void WinMini(object j)
        {
            ConferenceChatViewModelService.WinMini(j);
        }
        /// <summary>
        /// 最大化
        /// </summary>
        /// <param name="j"></param>
        private void WinMax(object j)
        {
            ConferenceChatViewModelService.WinMax(j);
        }

        /// <summary>
        /// 转换为正常大小
        /// </summary>
        /// <param name="j"></param>
        private void ToNormalSize(object j)
        {
            ConferenceChatViewModelService.ToNormalSize(j);
        }
        /// <summary>
        /// 窗口关闭移除实例
        /// </summary>
        /// <param name="j"></param>
        private void WinClosing(object j)
        {
            // Runs on Closing, which WPF raises before Closed (handled by WinClose), so the window
            // instance is unregistered from WindowOprHelper before the service's close handling
            // runs.
            WindowOprHelper.RemoveWindowInstance("ConferenceChatView");
        }

        /// <summary>
        /// 回车键发送
        /// </summary>
        /// <param name="j"></param>
        private void InputTextEnter(object j)
        {
            // Enter sends; the key event parameter is handed to the service, which decides how to
            // handle it.
            ConferenceChatViewModelService.InputTextEnter(j);
        }

        /// <summary>
        /// ctrl+enter 回车换行
        /// </summary>
        /// <param name="j"></param>
        private void InputTextCtrlEnter(object j)
        {
            // Ctrl+Enter is routed separately so the service can insert a line break instead of
            // sending.
            ConferenceChatViewModelService.InputTextCtrlEnter(j);
        }

        /// <summary>
        /// alt+s 发送
        /// </summary>
        /// <param name="j"></param>
        private void InputTextAltSKey(object j)
        {
            ConferenceChatViewModelService.InputTextAltSKey(j);
        }
        /// <summary>
        /// 发送按钮点击
        /// </summary>
        /// <param name="j"></param>
        private void InputTextSendBtn(object j)
        {
            // Unlike the key handlers, the button path passes no parameter to the service.
            ConferenceChatViewModelService.InputTextSendBtn();
        }

        /// <summary>
        /// 判断出是否为私聊并切换文本框样式
        /// </summary>
        /// <param name="model"></param>
        private void ChangePrivateChatMode(ChatPersonModel model)
        {
            // An empty or null Number marks the "All" entry, so the chat is public; e.g. Number ""
            // gives false and Number "1234" gives true.
            if (model.Number?.Length == 0 || model.Number == null)
            {
                IsPrivateChat = false;
            }
            else
            {
                IsPrivateChat = true;
            }
        }

        /// <summary>
        /// 聊天对象改变
        /// </summary>
        /// <param name="j"></param>
        private void ChatPersonListChanged(object j)
        {
            // Parameters of any other type are ignored; the event parameter's text is used as the
            // member Number to select.
            EventCommandParameter para = j as EventCommandParameter;
            if (para == null) return;
            ChatToPersonChanged(para.Parameter.ToString());
            // Clearing the flag closes the chooser and, through the setter, empties the search
            // text.
            IsChooseSendChecked = false;
        }

        /// <summary>
        /// Both lookups run on the calling thread and only the Checked changes run on the
        /// dispatcher. If no entry has the given number, the previous entry is still unchecked,
        /// leaving none selected and ChatToPersonText unchanged.
        /// </summary>
        public void ChatToPersonChanged(string number)
        {
            ChatPersonModel prev = ChatPersonList.FirstOrDefault(x => x.Checked == true);
            ChatPersonModel model = ChatPersonList.FirstOrDefault(x => x.Number == number);

            // Invoke is synchronous, so the selection and IsPrivateChat are updated before this
            // method returns.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (prev != null) prev.Checked = false;

                if (model != null)
                {
                    model.Checked = true;
                    ChatToPersonText = model.Title;
                    ChangePrivateChatMode(model);
                }
            });
        }

        /// <summary>
        /// 聊天权限修改
        /// </summary>
        /// <param name="j"></param>
        private void ChatPermissionListChanged(object j)
        {
            // Options are matched by Title rather than Number, and the same title is also looked
            // up among recipients.
            EventCommandParameter para = j as EventCommandParameter;
            if (para == null) return;
            ChatPersonModel prev = ChatPermissionList.FirstOrDefault(x => x.Checked == true);
            ChatPersonModel model = ChatPermissionList.FirstOrDefault(x => x.Title == para.Parameter.ToString());
            ChatPersonModel personModel = ChatPersonList.FirstOrDefault(x => x.Title == para.Parameter.ToString());
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (prev != null) prev.Checked = false;

                if (model != null)
                {
                    model.Checked = true;
                    // The service is told about the choice only when the title matched an option;
                    // an unmatched title still unchecks the previous option.
                    ConferenceChatViewModelService.SendChatPermissionMsg(model.Title);
                }

                if (personModel != null)
                {
                    // Private mode is recomputed only when a recipient happens to carry the same
                    // title as the chosen option.
                    ChangePrivateChatMode(personModel);
                }
            });
            // Runs after the dispatcher call has finished, closing the permission picker.
            IsCheckedChatPermission = false;
        }

        /// <summary>
        /// 会议服务端 发送聊天权限
        /// </summary>
        /// <param name="title"></param>
        public void ChatPermissionListChanged(string title)
        {
            // Null or empty titles are ignored before any list or level is touched.
            if (string.IsNullOrEmpty(title)) return;

            // 先初始化自由聊天：将权限和发送范围都置为自由
            ConferenceChatViewModelService.InitChatPermissionList();
            // Example: "private_host_only" stores level 2 on VideoVM and then checks
            // ChatPermissionList[2]; an unknown title stores -1 and leaves the option selection as
            // InitChatPermissionList set it.
            Application.Current.Dispatcher.Invoke(() =>
            {
                switch (title)
                {
                    case "free":
                        ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel = 0;
                        break;
                    case "public_only":
                        ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel = 1;
                        break;
                    case "private_host_only":
                        ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel = 2;
                        break;
                    case "no_chatting":
                        ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel = 3;
                        break;
                    default:
                        ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel = -1;
                        break;
                }

                // Returning here leaves VideoVM.ChatPermissionLevel at -1, which LostHostAccess's
                // switch does not match.
                if (ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel == -1) return;

                var prevChatPermissionModel = ChatPermissionList.FirstOrDefault(x => x.Checked == true);
                // Indexing needs ChatPermissionList to hold at least level + 1 entries; there is
                // no count check on this path.
                var currentChatPermissionModel = ChatPermissionList[ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel];
                if (prevChatPermissionModel != null) prevChatPermissionModel.Checked = false;
                if (currentChatPermissionModel != null)
                {
                    currentChatPermissionModel.Checked = true;
                }
            });
        }

        /// <summary>
        /// 获取主持人权限时的处理
        /// </summary>
        public void GetHostAccess()
        {
            // Properties are set through chatVm, the locator's instance, while the permission list
            // further down is read from this instance.
            VideoViewModel videoVm = ViewModelLocator.GetInstance().VideoVM;
            ConferenceChatViewModel chatVm = ViewModelLocator.GetInstance().ConferenceChatVM;

            Application.Current.Dispatcher.Invoke(() =>
            {
                videoVm.InputEmojiIsEnabled = true;
                videoVm.InputChatTextNormal = ResourceHelper.LoadLanFromKey("ConferenceChatView_SaySomething");

                // A host always gets unrestricted chat: search shown, no silence banner, no
                // permission notice, whatever the current level.
                chatVm.IsShowSearchBox = true;
                chatVm.IsAllMembersSilent = false;
                chatVm.ChatPermissionText = string.Empty;

                // 获得主持人权限，则聊天对象列表按自由聊天处理
                chatVm.ChatPermissionToFree();

                // 获得主持人权限后，改变对应的标准位置
                if (ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel == -1) return;
                // The stored level is re-marked in the option list so the host sees the meeting's
                // actual permission even though their own chat is free.
                var prevChatPermissionModel = ChatPermissionList.FirstOrDefault(x => x.Checked == true);
                ChatPersonModel currentChatPermissionModel = null;
                // An empty list is skipped, but a non-empty list still has to contain index
                // ChatPermissionLevel.
                if (ChatPermissionList.Count > 0)
                {
                    currentChatPermissionModel = ChatPermissionList[ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel];
                }
                if (prevChatPermissionModel != null) prevChatPermissionModel.Checked = false;
                if (currentChatPermissionModel != null)
                {
                    currentChatPermissionModel.Checked = true;
                }
            });
        }

        /// <summary>
        /// 失去主持人权限时的处理
        /// </summary>
        public void LostHostAccess()
        {
            // Applies the restrictions of the current meeting-wide level to this participant once
            // they are no longer host.
            VideoViewModel videoVm = ViewModelLocator.GetInstance().VideoVM;
            ConferenceChatViewModel chatVm = ViewModelLocator.GetInstance().ConferenceChatVM;

            Application.Current.Dispatcher.Invoke(() =>
            {
                // Levels outside 0 to 3, including -1 from an unknown title, match no case and
                // leave the UI state as it was.
                switch (videoVm.ChatPermissionLevel)
                {
                    case 0://自由聊天
                        videoVm.InputEmojiIsEnabled = true;
                        videoVm.InputChatTextNormal = ResourceHelper.LoadLanFromKey("ConferenceChatView_SaySomething");
                        chatVm.IsShowSearchBox = true;
                        chatVm.IsAllMembersSilent = false;
                        chatVm.ChatPermissionText = string.Empty;
                        chatVm.ChatPermissionToFree();
                        break;
                    case 1://公开聊天-仅可公开
                        videoVm.InputEmojiIsEnabled = true;
                        videoVm.InputChatTextNormal = ResourceHelper.LoadLanFromKey("ConferenceChatView_SaySomething");
                        // Public-only hides recipient search because ChatPermissionToPublicOnly
                        // limits the recipient list.
                        chatVm.IsShowSearchBox = false;
                        chatVm.IsAllMembersSilent = false;
                        chatVm.ChatPermissionText = ResourceHelper.LoadLanFromKey("ConferenceChatView_PublicOnly");
                        chatVm.ChatPermissionToPublicOnly();
                        break;
                    case 2://公开聊天-仅可私信给管理员
                        // Levels 2 and 3 disable emoji input and replace the input prompt with the
                        // no-chat tip; only level 3 also raises the all-members-silent flag.
                        videoVm.InputEmojiIsEnabled = false;
                        videoVm.InputChatTextNormal = ResourceHelper.LoadLanFromKey("ConferenceChatView_NoChatConfTip");
                        chatVm.IsShowSearchBox = false;
                        chatVm.IsAllMembersSilent = false;
                        chatVm.ChatPermissionText = ResourceHelper.LoadLanFromKey("ConferenceChatView_HostOnly");
                        chatVm.ChatPermissionToPrivateHostOnly();
                        break;
                    case 3://禁言
                        videoVm.InputEmojiIsEnabled = false;
                        videoVm.InputChatTextNormal = ResourceHelper.LoadLanFromKey("ConferenceChatView_NoChatConfTip");
                        chatVm.IsShowSearchBox = false;
                        chatVm.IsAllMembersSilent = true;
                        chatVm.ChatPermissionText = ResourceHelper.LoadLanFromKey("ConferenceChatView_NoChatViewTip");
                        chatVm.ChatPermissionToNoChatting();
                        break;
                }
            });
        }

        /// <summary>
        /// 聊天发送范围修改
        /// </summary>
        /// <param name="j"></param>
        private void ChatSendModeChanged(object j)
        {
            // Same single-selection pattern as the recipient and permission pickers, but with no
            // service call; only the Checked flags change.
            EventCommandParameter para = j as EventCommandParameter;
            if (para == null) return;
            ChatPersonModel prev = SendLevelList.FirstOrDefault(x => x.Checked == true);
            ChatPersonModel model = SendLevelList.FirstOrDefault(x => x.Title == para.Parameter.ToString());
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (prev != null) prev.Checked = false;

                if (model != null)
                {
                    model.Checked = true;
                }
            });
            IsCheckedSendMode = false;
        }

        /// <summary>
        /// 模糊搜索聊天对象
        /// </summary>
        /// <param name="j"></param>
        private void SearchPersonChanged(object j)
        {
            ConferenceChatViewModelService.SearchPersonChanged();
        }

        #endregion

        #region  本地方法处理

        /// <summary>
        /// 权限为自由时的处理
        /// </summary>
        public void ChatPermissionToFree()
        {
            // The checked recipient's Number is captured before the list is cleared so the
            // selection can survive the rebuild.
            VideoViewModel videoVm = ViewModelLocator.GetInstance().VideoVM;
            var number = string.Empty;
            if (ChatPersonList.Count > 0 && ChatPersonList.FirstOrDefault(t => t.Checked) != null) 
                number = ChatPersonList.FirstOrDefault(t => t.Checked).Number;
            Application.Current.Dispatcher.Invoke(() =>
            {
                ChatPersonList.Clear();

                // 聊天对象默认置为全体
                ChatPersonList.Add(new ChatPersonModel
                {
                    Checked = false,
                    Number = "",
                    Title = ResourceHelper.LoadLanFromKey("ConferenceChatView_All"),
                });

                // Members are skipped if they are the signed-in account or their number starts
                // with "6", "8" or "109"; each remaining member becomes an unchecked recipient
                // titled by nickname.
                foreach (var item in videoVm.MemberShowInfo)
                {
                    if (item.Number == UserInfoDPLService.UserAccount.Number)
                    {
                        continue;
                    }

                    if (item.Number.StartsWith("6") || item.Number.StartsWith("8"))//手机和rooms则跳过
                    {
                        continue;
                    }

                    if (item.Number.StartsWith("109"))//IPC则跳过
                    {
                        continue;
                    }

                    ChatPersonList.Add(new ChatPersonModel
                    {
                        Checked = false,
                        Number = item.Number,
                        Title = item.NickName,
                    });
                }

                // With no previous recipient text, the "All" entry at index 0 becomes the
                // selection.
                if (string.IsNullOrEmpty(ChatToPersonText))
                {
                    ChatToPersonText = ChatPersonList[0].Title;
                    ChatPersonList[0].Checked = true;
                }
                else
                {
                    // Example: if member "1234" was selected and is still in MemberShowInfo it is
                    // checked again; if it has left, selection falls back to "All".
                    if (ChatPersonList.FirstOrDefault(t => t.Number == number) == null)
                    {
                        ChatToPersonText = ChatPersonList[0].Title;
                        ChatPersonList[0].Checked = true;
                    }
                    else
                    {
                        ChatPersonList.FirstOrDefault(t => t.Number == number).Checked = true;
                        ChatToPersonText = ChatPersonList.FirstOrDefault(t => t.Checked).Title;
                    }
                }

                // Lookup is by Title, so when nicknames repeat the first matching entry decides
                // private mode.
                var model = ChatPersonList.First(t => t.Title == ChatToPersonText);
                if (model != null)
                {
                    ChangePrivateChatMode(model);
                }
            });
        }

        /// <summary>
        /// 权限为 仅可公开聊天
        /// </summary>
        public void ChatPermissionToPublicOnly()
        {
            // Builds a list whose first entry is a pre-checked "All", and always makes that entry
            // the current recipient.
            VideoViewModel videoVm = ViewModelLocator.GetInstance().VideoVM;

            Application.Current.Dispatcher.Invoke(() =>
            {
                ChatPersonList.Clear();

                // 聊天对象显示为全体
                ChatPersonList.Add(new ChatPersonModel
                {
                    Checked = true,
                    Number = "",
                    Title = ResourceHelper.LoadLanFromKey("ConferenceChatView_All"),
                });

                foreach (var item in videoVm.MemberShowInfo)
                {
                    if (item.Number == UserInfoDPLService.UserAccount.Number)
                    {
                        continue;
                    }

                    if (item.Number.StartsWith("6") || item.Number.StartsWith("8"))//手机和rooms则跳过
                    {
                        continue;
                    }

                    if (item.Number.StartsWith("109"))//IPC则跳过
                    {
                        continue;
                    }

                    if (item.IdType != @"host" || item.IdType != @"cohost")
                    {
                        continue;
                    }

                    ChatPersonList.Add(new ChatPersonModel
                    {
                        Checked = false,
                        Number = item.Number,
                        Title = item.NickName,
                    });
                }

                // Index 0 is always the "All" entry added above, so public-only chat always
                // targets everyone.
                ChatToPersonText = ChatPersonList[0].Title;
            });
            // Runs after the dispatcher call returns, so it sees the rebuilt list.
            var model = ChatPersonList.First(t => t.Title == ChatToPersonText);
            if (model != null)
            {
                ChangePrivateChatMode(model);
            }
        }

        /// <summary>
        /// 权限为 公开聊天-个人仅可私信给管理员
        /// </summary>
        public void ChatPermissionToPrivateHostOnly()
        {
            // The recipient list is limited to the host followed by cohosts.
            VideoViewModel videoVm = ViewModelLocator.GetInstance().VideoVM;

            Application.Current.Dispatcher.Invoke(() =>
            {
                ChatPersonList.Clear();
                // Only the first member with IdType "host" is taken; unlike the loop below, the
                // own-account and "109" filters are not applied to it.
                var host = videoVm.MemberShowInfo.FirstOrDefault(t => t.IdType == "host");
                if (host != null)
                {
                    if (host.Number.StartsWith("6") || host.Number.StartsWith("8"))//手机和rooms则跳过
                    {
                        MToolkit.Log.LogHelper.LogInfo("虽然是主持人，但是是rooms设备，屏蔽掉，不进入列表");
                    }
                    else
                    {
                        ChatPersonList.Add(new ChatPersonModel
                        {
                            Checked = true,
                            Number = host.Number,
                            Title = host.NickName,
                        });
                    }
                }

                // The loop adds only cohosts, using the same account and number-prefix filters as
                // the other modes.
                foreach (var item in videoVm.MemberShowInfo)
                {
                    if (item.Number == UserInfoDPLService.UserAccount.Number)
                    {
                        continue;
                    }

                    if (item.Number.StartsWith("6") || item.Number.StartsWith("8"))//手机和rooms则跳过
                    {
                        continue;
                    }

                    if (item.Number.StartsWith("109"))//IPC则跳过
                    {
                        continue;
                    }

                    if (item.IdType != @"cohost")
                    {
                        continue;
                    }

                    ChatPersonList.Add(new ChatPersonModel
                    {
                        Checked = false,
                        Number = item.Number,
                        Title = item.NickName,
                    });
                }

                // If any host or cohost was added, the first one becomes the selected recipient
                // and private mode is derived from its number.
                if (ChatPersonList?.Count > 0)
                {
                    ChatToPersonText = ChatPersonList[0].Title;
                    var model1 = ChatPersonList.First();
                    if (model1 != null)
                    {
                        model1.Checked = true;
                        ChangePrivateChatMode(model1);
                    }
                }
                else
                {
                    // With no eligible recipient, a single checked placeholder with an empty
                    // Number is added, titled from the "Common_NoPassword" resource, and private
                    // mode is not recomputed.
                    ChatPersonList.Add(new ChatPersonModel
                    {
                        Checked = true,
                        Number = "",
                        Title = ResourceHelper.LoadLanFromKey("Common_NoPassword"),
                    });
                    ChatToPersonText = ChatPersonList[0].Title;
                }
            });
        }

        /// <summary>
        /// 权限为 禁言
        /// </summary>
        public void ChatPermissionToNoChatting()
        {
            // Clears on the calling thread with no dispatcher call; LostHostAccess calls it from
            // inside its own dispatcher callback.
            ChatPersonList.Clear();
        }
        #endregion
    }
}
