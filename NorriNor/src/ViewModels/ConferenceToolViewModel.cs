/*
 * Drives the tool strip that holds the chat and member tabs beside the video window, and pops
 * those tabs out into their own windows. Each tab has two flags. IsShow* means the tab is the one
 * shown in the strip, and IsClose* means it has left the strip, whether popped out or closed.
 * ShowTabNum drops by one each time a single tab leaves. When a tab leaves and the other has
 * already left, ConferenceToolViewModelService.Closed is called; otherwise the remaining tab is
 * shown. Popped-out windows sit at fixed offsets from the VideoView window, and an existing window
 * is moved and brought forward instead of being created again.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class ConferenceToolViewModel : BaseViewModel
    {
		private bool isShowChat;
		private bool isShowMember;
		private bool isCloseMember;
		/// <summary>
		/// True once chat has left the strip. It is read by AllPopup to skip chat and by the member
		/// handlers to decide whether the strip is now empty.
		/// </summary>
		private bool isCloseChat;
		private bool chatSettingIsChecked;
		private bool memberSettingIsChecked;
		private double toolCornerRadius;
		/// <summary>
		/// Count of tabs in the strip, held as a double. Each single-tab pop-out or close subtracts
		/// 1, and nothing in this class adds to it or stops it below zero.
		/// </summary>
		private double showTabNum;
		public bool IsShowChat
        {
            get { return isShowChat; }
            set
            {
                isShowChat = value;
                base.RaisePropertyChanged("IsShowChat");
            }
        }

        public bool IsShowMember
        {
            get { return isShowMember; }
            set
            {
                isShowMember = value;
                base.RaisePropertyChanged("IsShowMember");
            }
        }

        public bool IsCloseMember
        {
            get { return isCloseMember; }
            set
            {
                isCloseMember = value;
                base.RaisePropertyChanged("IsCloseMember");
            }
        }

        public bool IsCloseChat
        {
            get { return isCloseChat; }
            set
            {
                isCloseChat = value;
                base.RaisePropertyChanged("IsCloseChat");
            }
        }

		public bool ChatSettingIsChecked
        {
            get { return chatSettingIsChecked; }
            set
            {
                chatSettingIsChecked = value;
                base.RaisePropertyChanged("ChatSettingIsChecked");
            }
        }

		public bool MemberSettingIsChecked
        {
            get { return memberSettingIsChecked; }
            set
            {
                memberSettingIsChecked = value;
                base.RaisePropertyChanged("MemberSettingIsChecked");
            }
        }

        public double ToolCornerRadius
        {
            get { return toolCornerRadius; }
            set
            {
                toolCornerRadius = value;
                base.RaisePropertyChanged("ToolCornerRadius");
            }
        }

        public double ShowTabNum
        {
            get { return showTabNum; }
            set
            {
                showTabNum = value;
                base.RaisePropertyChanged("ShowTabNum");
            }
        }
        /// <summary>
        /// Plain auto-property without change notification, so a binding will not see values
        /// assigned after it first reads.
        /// </summary>
        public bool IsAdsorptionVideo { get; set; }

        public ICommand LoadedCommand { get; set; }
        public ICommand ClosedCommand { get; set; }
        public ICommand WinClosingCommand { get; set; }
        public ICommand ChatLeftButtonDownCommand { get; set; }
        public ICommand MemberLeftButtonDownCommand { get; set; }
        public ICommand AllPopupCommand { get; set; }
        public ICommand CloseAllAppsCommand { get; set; }
        public ICommand MemberPopupCommand { get; set; }
        public ICommand ChatPopupCommand { get; set; }
        public ICommand MemberCloseCommand { get; set; }
        public ICommand ChatCloseCommand { get; set; }
        public ICommand OpenPeerConnectionInfoWindowCommand { get; set; }

        protected override void InitializedAttribute()
        {
           
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            ClosedCommand = new DelegateCommand<object>(WinClose);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
            ChatLeftButtonDownCommand = new DelegateCommand<object>(ChatLeftButtonDown);
            MemberLeftButtonDownCommand = new DelegateCommand<object>(MemberLeftButtonDown);
            AllPopupCommand=new DelegateCommand<object>(AllPopup);
            CloseAllAppsCommand=new DelegateCommand<object>(CloseAllApps);
            MemberPopupCommand=new DelegateCommand<object>(MemberPopup);
            MemberCloseCommand = new DelegateCommand<object>(MemberClose);
            ChatPopupCommand=new DelegateCommand<object>(ChatPopup);
            ChatCloseCommand=new DelegateCommand<object>(ChatClose);
            OpenPeerConnectionInfoWindowCommand = new DelegateCommand<object>(_ =>
            {
                // The peer info view gets, as its data context, whatever instance the locator
                // holds for PeerCollectionInfoViewVM.
                PeerCollectionInfoViewModel peerVM = ViewModelLocator.GetInstance().PeerCollectionInfoViewVM;
                WindowOprHelper.CreateOrShowWindowWithDataContext("PeerCollectionInfoView", peerVM);
            });
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinLoad(object j)
        {
            ConferenceToolViewModelService.Loaded();
			// Runs after the service's load step, in that order, each time the load command fires.
			WindowLayerManager.AnnotateWindowLayer();
        }

        private void WinClose(object j)
        {
            ConferenceToolViewModelService.Closed();
        }

        private void WinMove(object j)
        {
            ConferenceToolViewModelService.DragMove();
        }

        private void WinMouseMove(object j)
        {
            ConferenceToolViewModelService.DragMoveing();
        }

        private void WinMoveClose(object j)
        {
            ConferenceToolViewModelService.DragMoveClose();
        }

        /// <summary>
        /// Mouse-down on the chat and member headers is handled entirely by the service.
        /// </summary>
        private void ChatLeftButtonDown(object j)
        {
            ConferenceToolViewModelService.ChatLeftButtonDown();
        }

        private void MemberLeftButtonDown(object j)
        {
            ConferenceToolViewModelService.MemberLeftButtonDown();
        }

        private void WinClosing(object j)
        {
            WindowOprHelper.RemoveWindowInstance("ConferenceToolView");
        }
        private void AllPopup(object j)
        {
            // Both pop-outs are placed relative to this one position, which is read once before
            // either window is touched.
            WindowOprHelper.WindowPos videoview = WindowOprHelper.GetWindowPosition("VideoView");
            // Only a tab still in the strip is popped out; a tab already closed or popped is left
            // alone.
            if (!IsCloseChat)
            {
                if (WindowOprHelper.IsExist("ConferenceChatView"))
                {
                    var chatWindow = WindowOprHelper.GetWindow("ConferenceChatView");
					// Chat goes 755 right of and 42 below the video window's top-left corner. With
					// the video window at Left 100, Top 50, chat lands at 855, 92.
					chatWindow.Left = videoview.Left + Convert.ToDouble(755);
					chatWindow.Top = videoview.Top + Convert.ToDouble(42);
					// User32Helper.SwitchToThisWindow works on a native handle, so the WPF
					// window's handle is taken through WindowInteropHelper.
					IntPtr w = new System.Windows.Interop.WindowInteropHelper(chatWindow).Handle;
                    User32Helper.SwitchToThisWindow(w, true);
                }
                else
                {
                    // The new window is created first and positioned afterwards by name, so
                    // SetWindowPosition relies on the creation just before it.
                    WindowOprHelper.CreateWindow("ConferenceChatView");
                    WindowOprHelper.SetWindowPosition("ConferenceChatView", videoview.Left + Convert.ToDouble(755), videoview.Top + Convert.ToDouble(42));
                }
            }

            if (!IsCloseMember)
            {
                if (WindowOprHelper.IsExist("ConferenceManageView"))
                {
                    var memberWindow = WindowOprHelper.GetWindow("ConferenceManageView");
					// The member window sits 100 left of chat, at offsets 655 and 42. With the
					// video window at 100, 50 it goes to 755, 92.
					memberWindow.Left = videoview.Left + Convert.ToDouble(655);
					memberWindow.Top = videoview.Top + Convert.ToDouble(42);

					IntPtr w = new System.Windows.Interop.WindowInteropHelper(memberWindow).Handle;
                    User32Helper.SwitchToThisWindow(w, true);
                }
                else
                {
                    WindowOprHelper.CreateWindow("ConferenceManageView");
                    WindowOprHelper.SetWindowPosition("ConferenceManageView", videoview.Left + Convert.ToDouble(655), videoview.Top + Convert.ToDouble(42));
                }
            }
            // This method changes none of the IsShow, IsClose or ShowTabNum values. It calls
            // Closed after the pop-outs whichever tabs were moved.
            ConferenceToolViewModelService.Closed();
        }

        private void CloseAllApps(object j)
        {
            ConferenceToolViewModelService.Closed();
        }

        private void MemberPopup(object j)
        {
            // The same 655, 42 offset as AllPopup, so the member window lands in one place
            // whichever command opens it.
            WindowOprHelper.WindowPos videoview = WindowOprHelper.GetWindowPosition("VideoView");
            if (WindowOprHelper.IsExist("ConferenceManageView"))
            {
                var memberWindow = WindowOprHelper.GetWindow("ConferenceManageView");
                memberWindow.Left = videoview.Left + Convert.ToDouble(655); ;
                memberWindow.Top = videoview.Top + Convert.ToDouble(42);
                IntPtr w = new System.Windows.Interop.WindowInteropHelper(memberWindow).Handle;
                User32Helper.SwitchToThisWindow(w, true);
            }
            else
            {
                WindowOprHelper.CreateWindow("ConferenceManageView");
                WindowOprHelper.SetWindowPosition("ConferenceManageView", videoview.Left + Convert.ToDouble(655), videoview.Top + Convert.ToDouble(42));
            }


            // The member tab is marked as gone. If chat had already gone, the strip is empty and
            // the service closes it; otherwise chat becomes the shown tab, and the member settings
            // check is cleared.
            IsShowMember = false;
            IsCloseMember = true;
            ShowTabNum -= 1; 
            if (IsCloseChat)
            {
                ConferenceToolViewModelService.Closed();
            }
            else
            {
                MemberSettingIsChecked = false;
                IsShowChat = true;
            }
        }

        /// <summary>
        /// Public and opens no window. It clears the search text on the locator's ConfManageVM,
        /// then does the same flag and count bookkeeping as MemberPopup but leaves
        /// MemberSettingIsChecked untouched.
        /// </summary>
        public void MemberClose(object j)
        {
            ViewModelLocator.GetInstance().ConfManageVM.SearchPersonText = "";
            IsCloseMember = true;
            IsShowMember = false;
            ShowTabNum -= 1;
            if (IsCloseChat)
            {
                ConferenceToolViewModelService.Closed();
            }
            else
            {
                
                IsShowChat = true;
            }
        }
        private void ChatPopup(object j)
        {
            WindowOprHelper.WindowPos videoview = WindowOprHelper.GetWindowPosition("VideoView");
            if (WindowOprHelper.IsExist("ConferenceChatView"))
            {
                var chatWindow = WindowOprHelper.GetWindow("ConferenceChatView");
				chatWindow.Left = videoview.Left + Convert.ToDouble(755);
				chatWindow.Top = videoview.Top + Convert.ToDouble(42);
                IntPtr w = new System.Windows.Interop.WindowInteropHelper(chatWindow).Handle;
                User32Helper.SwitchToThisWindow(w, true);
            }
            else
            {
                WindowOprHelper.CreateWindow("ConferenceChatView");
                WindowOprHelper.SetWindowPosition("ConferenceChatView", videoview.Left + Convert.ToDouble(755), videoview.Top + Convert.ToDouble(42));
            }

            // Mirror of MemberPopup with chat and members swapped. Starting from both tabs in the
            // strip and ShowTabNum 2, popping chat leaves 1 and shows members; popping members
            // next leaves 0 and calls Closed.
            IsShowChat = false;
            IsCloseChat = true;
            ShowTabNum -= 1;
            if (IsCloseMember)
            {
                ConferenceToolViewModelService.Closed();
            }
            else
            {
                IsShowMember = true;
                ChatSettingIsChecked = false;
            }

			
        }

        /// <summary>
        /// Same bookkeeping as ChatPopup, but no window is opened and ChatSettingIsChecked is not
        /// changed.
        /// </summary>
        public void ChatClose(object j)
		{
			IsCloseChat = true;
			IsShowChat = false;
			ShowTabNum -= 1;
			if (IsCloseMember)
			{
				ConferenceToolViewModelService.Closed();
			}
            else
            {
                IsShowMember = true;
            }
		}
	}
}
