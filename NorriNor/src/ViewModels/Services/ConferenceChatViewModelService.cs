/*
 * Handles the in-meeting chat panel, which lives either in its own window or as a tab of the
 * conference tool window. Loaded fills the recipient, permission and send-key lists and sizes the
 * content to whichever of those two windows exists. The four input handlers share one check of the
 * typed text before calling InputText. InputText chooses public or private delivery, serializes a
 * SendChatModel to JSON for ConferenceService, and echoes the message into both the video view's
 * chat records and the panel's history. Choices are recognised by comparing list titles with
 * localized resource strings, so the titles and the lookups must come from the same loaded
 * language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NorriNor.Helpers;
using CallService;
using CallService.Enum;

using NorriNor.Services;
using NorriNor.Models;
using System.Windows.Controls;
using NorriNor.Models.Conference;
using Newtonsoft.Json;
using NorriNor.Views;
using NorriNor.ViewModels;
using Application = System.Windows.Application;
using static System.Windows.SystemParameters;

namespace NorriNor.ViewModels.Services
{
    public class ConferenceChatViewModelService
    {
        private static double WinLeft, WinTop, WinWidth, WinHeight;

        public static void Loaded()
        {
            var vm = ViewModelLocator.GetInstance().ConferenceChatVM;
            InitChatPersonList();
            InitChatPermissionList();
            // The two send-key entries keep this order: Enter sends by default, and Ctrl+Enter
            // sends when the second entry is checked.
            vm.SendLevelList.Clear();
            vm.SendLevelList.Add(new ChatPersonModel() { Checked = true, Title = ResourceHelper.LoadLanFromKey("ConferenceChatView_PressEnter") });
            vm.SendLevelList.Add(new ChatPersonModel() { Checked = false, Title = ResourceHelper.LoadLanFromKey("ConferenceChatView_PressCtrlEnter") });
            // A non-empty recipient list needs a checked entry here; otherwise FirstOrDefault
            // returns null and reading Title throws.
            if (vm.ChatPersonList != null && vm.ChatPersonList.Count > 0)
                vm.ChatToPersonText = vm.ChatPersonList.FirstOrDefault((ChatPersonModel t) => t.Checked).Title;
            // The content width is the host window's width less 20. A 360-wide chat window gives
            // 340, which is also the value used when neither window is open.
            if (WindowOprHelper.IsExist("ConferenceChatView"))
            {
                vm.WinWidth = WindowOprHelper.GetWindow("ConferenceChatView").Width - 20;
            }
            else if (WindowOprHelper.IsExist("ConferenceToolView"))
            {
                vm.WinWidth = WindowOprHelper.GetWindow("ConferenceToolView").Width - 20;
            }
            else
            {
                vm.WinWidth = 340;
            }

        }
        public static void Closed()
        {
            WindowOprHelper.CloseWindow("ConferenceChatView");
        }
        /// <summary>
        /// Moves chat out of its own window and into the tool window. The chat window closes and
        /// the chat flag is set. An open tool window is brought forward with tab index 2 selected;
        /// otherwise IsAdsorptionVideo is set and a new tool window is created.
        /// </summary>
        public static void MoveSidebar(object j)
        {
            WindowOprHelper.CloseWindow("ConferenceChatView");
            ViewModelLocator.GetInstance().ConferenceToolVM.IsShowChat = true;
            if (WindowOprHelper.IsExist("ConferenceToolView"))
            {
                var win = WindowOprHelper.GetWindow("ConferenceToolView");
                win.Activate();
                ConferenceToolViewModelService.InitTab(2);
            }
            else
            {
                ViewModelLocator.GetInstance().ConferenceToolVM.IsAdsorptionVideo = true;
                WindowOprHelper.CreateWindow("ConferenceToolView");
            }
        }
        public static void WinMini(object j)
        {
            ConferenceChatView win = j as ConferenceChatView;
            if (win == null) return;
            win.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// Maximizing hides the maximize button through MaxSizeVisibility, and ToNormalSize shows
        /// it again.
        /// </summary>
        public static void WinMax(object j)
        {
            ConferenceChatView win = j as ConferenceChatView;
            if (win == null) return;
            ConferenceChatViewModel vm = win.DataContext as ConferenceChatViewModel;
            if (vm == null)
                return;
            win.WindowState = System.Windows.WindowState.Maximized;
            vm.MaxSizeVisibility = Visibility.Collapsed;
        }
        public static void ToNormalSize(object j)
        {
            ConferenceChatView win = j as ConferenceChatView;
            var vm = win.DataContext as ConferenceChatViewModel;

            vm.MaxSizeVisibility = Visibility.Visible;
            win.WindowState = System.Windows.WindowState.Normal;
        }
        public static void WindowSizeChanged(object j)
        {
            Window win = j as Window;
            var vm = ViewModelLocator.GetInstance().ConferenceChatVM;
            // Recomputes the content width with the same rule as Loaded.
            if (WindowOprHelper.IsExist("ConferenceChatView"))
            {
                vm.WinWidth = WindowOprHelper.GetWindow("ConferenceChatView").Width - 20;
            }
            else if (WindowOprHelper.IsExist("ConferenceToolView"))
            {
                vm.WinWidth = WindowOprHelper.GetWindow("ConferenceToolView").Width - 20;
            }
            else
            {
                vm.WinWidth = 340;
            }
            // If the window is larger than the work area in either direction (for example 1100
            // high against a 1040 work area), it is set back to Normal and resized to fill the
            // work area from 0,0.
            if (win.ActualHeight > SystemParameters.WorkArea.Height || win.ActualWidth > SystemParameters.WorkArea.Width)
            {
                win.WindowState = WindowState.Normal;
                win.Top = 0;
                win.Left = 0;
                win.Height = SystemParameters.WorkArea.Height;
                win.Width = SystemParameters.WorkArea.Width;

            }
        }
        public static void DragMove()
        {
            WindowOprHelper.MoveWindow("ConferenceChatView");

            Window win = WindowOprHelper.GetWindow("ConferenceChatView");
            // Exact equality with the work-area size identifies a window filled by
            // WindowSizeChanged. Once such a window is dragged below the top edge, it shrinks to
            // 300 by 520 and moves to the video window's position offset 755 right and 42 down.
            if (win.Width == SystemParameters.WorkArea.Width && win.Height == SystemParameters.WorkArea.Height && win.Top > 0)
            {
                win.Width = 300;
                win.Height = 520;
                var videoWinPos = WindowOprHelper.GetWindowPosition("VideoView");
                win.Left = videoWinPos.Left + 755;
                win.Top = videoWinPos.Top + 42;
            }
        }
        public static void InputTextEnter(object j)
        {
            TextBox txtInputChat = j as TextBox;
            if (txtInputChat == null) return;
            ConferenceChatViewModel viewModel = ViewModelLocator.GetInstance().ConferenceChatVM;

            // Shared by every input handler: empty text does nothing, while whitespace-only text
            // shows the cannot-send-blank tip in the video view and clears the box.
            if (string.IsNullOrEmpty(viewModel.InputChatText))
                return;

            if (string.IsNullOrWhiteSpace(viewModel.InputChatText))
            {
                ViewModelLocator.GetInstance().VideoVM.NoChatTipVisibility = Visibility.Visible;
                ViewModelLocator.GetInstance().VideoVM.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_CannotSendBlank");
                viewModel.InputChatText = string.Empty;
                return;
            }

            // When Ctrl+Enter is the chosen send key, Enter inserts a new line instead and moves
            // the caret to the end, scrolled into view. First throws if no send option is checked.
            if (viewModel.SendLevelList.First(t => t.Checked).Title == ResourceHelper.LoadLanFromKey("ConferenceChatView_PressCtrlEnter"))
            {
                viewModel.InputChatText += Environment.NewLine;
                txtInputChat.Select(txtInputChat.Text.Length, 0);
                txtInputChat.ScrollToEnd();
                return;
            }

            InputText();
           
        }
        public static void InputTextCtrlEnter(object j)
        {

            TextBox txtInputChat = j as TextBox;
            if (txtInputChat == null) return;
            ConferenceChatViewModel viewModel = ViewModelLocator.GetInstance().ConferenceChatVM;

            if (string.IsNullOrEmpty(viewModel.InputChatText))
                return;

            if (string.IsNullOrWhiteSpace(viewModel.InputChatText))
            {
                ViewModelLocator.GetInstance().VideoVM.NoChatTipVisibility = Visibility.Visible;
                ViewModelLocator.GetInstance().VideoVM.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_CannotSendBlank");
                viewModel.InputChatText = string.Empty;
                return;
            }

            // The mirror of InputTextEnter: with Enter as the send key, Ctrl+Enter inserts the new
            // line; otherwise it sends.
            if (viewModel.SendLevelList.First(t => t.Checked).Title == ResourceHelper.LoadLanFromKey("ConferenceChatView_PressEnter"))
            {
                viewModel.InputChatText += Environment.NewLine;
                txtInputChat.Select(txtInputChat.Text.Length, 0);
                txtInputChat.ScrollToEnd();
                return;
            }

            InputText();
        }
        public static void InputTextAltSKey(object j)
        {
            TextBox txtInputChat = j as TextBox;
            if (txtInputChat == null) return;
            ConferenceChatViewModel viewModel = ViewModelLocator.GetInstance().ConferenceChatVM;

            if (string.IsNullOrEmpty(viewModel.InputChatText))
                return;

            if (string.IsNullOrWhiteSpace(viewModel.InputChatText))
            {
                ViewModelLocator.GetInstance().VideoVM.NoChatTipVisibility = Visibility.Visible;
                ViewModelLocator.GetInstance().VideoVM.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_CannotSendBlank");
                viewModel.InputChatText = string.Empty;
                return;
            }
            // Sends without consulting the send-key choice.
            InputText();
        }
        /// <summary>
        /// Runs the same checks without a TextBox argument and always sends.
        /// </summary>
        public static void InputTextSendBtn()
        {
            ConferenceChatViewModel viewModel = ViewModelLocator.GetInstance().ConferenceChatVM;

            if (string.IsNullOrEmpty(viewModel.InputChatText))
                return;
            if (string.IsNullOrWhiteSpace(viewModel.InputChatText))
            {
                ViewModelLocator.GetInstance().VideoVM.NoChatTipVisibility = Visibility.Visible;
                ViewModelLocator.GetInstance().VideoVM.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_CannotSendBlank");
                viewModel.InputChatText = string.Empty;
                return;
            }

            InputText();
        }
        private static void InputText()
        {
            var vm = ViewModelLocator.GetInstance().VideoVM;
            ConferenceChatViewModel viewModel = ViewModelLocator.GetInstance().ConferenceChatVM;

            // The public path runs when the target text equals the localized All label. ToNumber
            // is then empty, and the echo carries the user's own meeting nickname.
            if (viewModel.ChatToPersonText == ResourceHelper.LoadLanFromKey("ConferenceChatView_All"))
            {
                SendChatModel msg = new SendChatModel
                {
                    Say = viewModel.InputChatText,
                    ToNumber = "",
                    Type = "text"
                };
                SendChatMsg(msg);
                vm.ChatRecordList.Add(new ChatMsgModel()
                {
                    NickName = vm.ThisConfMySelfNickName,
                    IsPrivateChat = false,
                    Content = viewModel.InputChatText,
                    Type = "text",
                    Time = DateTime.Now
                });
                vm.ChatRecordListFadeAway();
                // IsShowTimestamp is true only for the first entry in a given HH:mm minute. If an
                // entry stamped 14:05 exists, a second message at 14:05 shows no time, while the
                // first one at 14:06 does.
                bool hour = viewModel.ConferenceChatList.FirstOrDefault((ChatViewMsgModel t) => t.Time == DateTime.Now.ToString("HH:mm")) == null;
                viewModel.ConferenceChatList.Add(new ChatViewMsgModel() { NickName = vm.ThisConfMySelfNickName, IsPrivateChat = false, Content = viewModel.InputChatText, Type = "text", Time = DateTime.Now.ToString("HH:mm"), IsMySendPrivateChat = true, IsShowTimestamp = hour, Number = UserInfoDPLService.UserAccount.Number });
            }
            else
            {
                // A target equal to the Common_NoPassword resource string is refused: the
                // cannot-send-to-anyone tip is shown and the input is cleared.
                if (viewModel.ChatToPersonText == ResourceHelper.LoadLanFromKey("Common_NoPassword"))
                {
                    ViewModelLocator.GetInstance().VideoVM.NoChatTipVisibility = Visibility.Visible;
                    ViewModelLocator.GetInstance().VideoVM.ChatFadeTipText = ResourceHelper.LoadLanFromKey("ConferenceChatView_CannotSendAnyone");
                    viewModel.InputChatText = string.Empty;
                    return;
                }
                // The recipient number comes from the checked entry of ChatPersonList, not from
                // ChatToPersonText, and First throws if no entry is checked.
                string toNumber = viewModel.ChatPersonList.First((ChatPersonModel t) => t.Checked).Number;

                SendChatModel msg = new SendChatModel
                {
                    Say = viewModel.InputChatText,
                    ToNumber = toNumber,
                    Type = "text"
                };
                SendChatMsg(msg);
                // In the video view, a private echo is labelled with the localized
                // ConferenceChatView_I text followed by the target name, while the panel history
                // stores the target name alone.
                vm.ChatRecordList.Add(new ChatMsgModel()
                {
                    NickName = ResourceHelper.LoadLanFromKey("ConferenceChatView_I") + viewModel.ChatToPersonText,
                    IsPrivateChat = true,
                    Content = viewModel.InputChatText,
                    Type = "text",
                    Time = DateTime.Now
                });
                vm.ChatRecordListFadeAway();
                bool hour = viewModel.ConferenceChatList.FirstOrDefault((ChatViewMsgModel t) => t.Time == DateTime.Now.ToString("HH:mm")) == null;
                viewModel.ConferenceChatList.Add(new ChatViewMsgModel() { NickName = viewModel.ChatToPersonText, IsPrivateChat = true, Content = viewModel.InputChatText, Type = "text", Time = DateTime.Now.ToString("HH:mm"), IsMySendPrivateChat = true, IsShowTimestamp = hour, Number = UserInfoDPLService.UserAccount.Number });
            }
            // Reached only after a send on either path; the refused path above clears the input
            // itself and returns.
            viewModel.InputChatText = string.Empty;
        }
        /// <summary>
        /// The message goes out as the Json.NET serialization of SendChatModel.
        /// </summary>
        private static void SendChatMsg(SendChatModel msg)
        {
            string jsonData = JsonConvert.SerializeObject(msg);
            ConferenceService.SendChat(jsonData);
        }

        /// <summary>
        /// Maps a localized permission title to the token passed to RoomControl. A title that
        /// matches none of the four is ignored, and nothing is sent.
        /// </summary>
        public static void SendChatPermissionMsg(string title)
        {
            string chatPermissionStr = string.Empty;
            if (title == ResourceHelper.LoadLanFromKey("ConferenceChatView_Free"))
            {
                chatPermissionStr = "free";
            }
            else if (title == ResourceHelper.LoadLanFromKey("ConferenceChatView_PublicOnly"))
            {
                chatPermissionStr = "public_only";
            }
            else if (title == ResourceHelper.LoadLanFromKey("ConferenceChatView_HostOnly"))
            {
                chatPermissionStr = "private_host_only";
            }
            else if (title == ResourceHelper.LoadLanFromKey("ConferenceChatView_NoChatting"))
            {
                chatPermissionStr = "no_chatting";
            }
            else
            {
                return;
            }
            ConferenceManageService.RoomControl(RoomControlEnum.SetChatPermission, chatPermissionStr);
        }

        public static void InitChatPermissionList()
        {
            ConferenceChatViewModel vm = ViewModelLocator.GetInstance().ConferenceChatVM;
            // The list is rebuilt on the UI thread through the dispatcher, so callers on other
            // threads can use it.
            Application.Current.Dispatcher.Invoke(() =>
            {
                vm.ChatPermissionList.Clear();
                vm.ChatPermissionList.Add(new ChatPersonModel() { Checked = true, Title = ResourceHelper.LoadLanFromKey("ConferenceChatView_Free") });
                vm.ChatPermissionList.Add(new ChatPersonModel() { Checked = false, Title = ResourceHelper.LoadLanFromKey("ConferenceChatView_PublicOnly") });
                vm.ChatPermissionList.Add(new ChatPersonModel() { Checked = false, Title = ResourceHelper.LoadLanFromKey("ConferenceChatView_HostOnly") });
                vm.ChatPermissionList.Add(new ChatPersonModel() { Checked = false, Title = ResourceHelper.LoadLanFromKey("ConferenceChatView_NoChatting") });
                // A ChatPermissionLevel of -1 leaves Free checked. Any other level is an index
                // into the four entries in the order added above, so it must be 0 to 3; for
                // example, 2 checks HostOnly.
                if (ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel == -1) return;
                var itemUnChecked = vm.ChatPermissionList.FirstOrDefault(x => x.Checked);
                var itemChecked = vm.ChatPermissionList[ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel];
                if (itemUnChecked != null) itemUnChecked.Checked = false;
                if (itemChecked != null) itemChecked.Checked = true;
            });
        }

        /// <summary>
        /// Rebuilds the recipient list only at level 0 or for a host; in every other case
        /// ChatPersonList is left as it is.
        /// </summary>
        private static void InitChatPersonList()
        {
            // A host's list is the free one whatever the rule, as GetHostAccess builds it.
            if (ViewModelLocator.GetInstance().VideoVM.ChatPermissionLevel == 0 || ViewModelLocator.GetInstance().VideoVM.RoomInfo.IsHostAccess == true)
            {
                ViewModelLocator.GetInstance().ConferenceChatVM.ChatPermissionToFree();
            }
        }

        public static void SearchPersonChanged()
        {
            // Resetting first means each search in the rebuilt cases filters the full list rather
            // than the previous result.
            InitChatPersonList();

            var vm= ViewModelLocator.GetInstance().ConferenceChatVM;
            // Blank or whitespace search text keeps the list as reset. SearchPersonText must not
            // be null, because Trim is called on it.
            if (string.IsNullOrEmpty(vm.SearchPersonText.Trim()))
                return;
            // A case-insensitive substring test on Title, so "ost" matches "Host".
            List<ChatPersonModel> matchList = vm.ChatPersonList.Where<ChatPersonModel>(t => t.Title.IndexOf(vm.SearchPersonText.Trim(), StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            vm.ChatPersonList = matchList.ToObservableCollection();
        }
    }
}
