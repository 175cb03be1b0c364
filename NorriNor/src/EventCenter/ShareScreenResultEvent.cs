/*
 * Reacts to a wireless-share result on the UI thread. It closes the selection windows, hides
 * MainView, and records the P2P flag and session id. It then starts sharing the desktop, a Foxmail
 * window found by its window class, or the selected window handle. When the display mode is
 * already MultiToSingle, a MultipleToOnePreprocess event is published; otherwise WirelessShareView
 * is opened first, and non-P2P sessions switch to MultiToSingle. Errors are passed to
 * ShareScreenViewModelService on the UI thread.
 */
using CallService.EventArgs;
using NorriNor.Services;
using NorriNor.ViewModels;
using NorriNor.Helpers;
using System;
using System.Text;
using NorriNor.EventHandlers;
using NorriNor.ViewModels.Services;
using NorriNor.Consts;
using System.Windows;
using XmppService;

namespace NorriNor.EventCenter
{
    public class ShareScreenResultEvent
    {
        /// <summary>
        /// Set by testwin during window enumeration. It is static and never reset, so an earlier
        /// match survives a later search that finds nothing.
        /// </summary>
        private static IntPtr foxmailHwnd = IntPtr.Zero;

        public static void ShareScreen(WirelessShareEventArg arg1)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                SelectShareViewModleService.WinClose();
                WindowOprHelper.CloseWindow("ShareScreenWindow");
                WindowOprHelper.HideWindow("MainView");
                CallingInfoService.SetIsP2P(arg1.IsP2P);
                VideoViewModelService.sessionId = arg1.SSID;
                CallingInfoService.ClearRoomIdAndPWD();
                var wirelessShareVm = ViewModelLocator.GetInstance().WirelessShareViewModel;
                var shareScreenVm = ViewModelLocator.GetInstance().SelectShareVm;
                var videoViewModel = ViewModelLocator.GetInstance().VideoVM;
                // Without a selected window no share starts, although the main view is already
                // hidden and the room data cleared.
                if (shareScreenVm.SelectWindow != null)//判断共享窗口是否存在
                {
                    // A zero handle means the whole desktop is shared.
                    if (shareScreenVm.SelectWindow.Handle == IntPtr.Zero)//判断是否共享桌面
                    {
                        videoViewModel.IsShareDesktop = true;
                        if (ShareDataService.Instance.CurrentDisplayMode == DisplayMode.MultiToSingle)
                        {
                            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = true }, "MultipleToOnePreprocess");
                        }
                        else
                        {
                            // A P2P session keeps its current display mode but still opens the
                            // share view.
                            if (!arg1.IsP2P)
                                ShareDataService.Instance.CurrentDisplayMode = DisplayMode.MultiToSingle;
                            WindowOprHelper.CreateWindowWithoutLocation("WirelessShareView");
                        }
                        // Desktop sharing passes a zero handle together with the selected title
                        // text.
                        ShareScreenService.Start(IntPtr.Zero, shareScreenVm.SelectWindow.TitleText);
                    }
                    else
                    {
                        // A title of exactly "Foxmail" makes the code locate the window by class
                        // name instead of using the selected handle.
                        if (shareScreenVm.SelectWindow.TitleText == "Foxmail")
                        {
                            // Each top-level window is passed to testwin, which stores any match
                            // in foxmailHwnd.
                            WindowAPIHelper.EnumWindows(testwin, 0);
                            if (ShareDataService.Instance.CurrentDisplayMode == DisplayMode.MultiToSingle)
                            {
                                XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = true }, "MultipleToOnePreprocess");
                            }
                            else
                            {
                                if (!arg1.IsP2P)
                                    ShareDataService.Instance.CurrentDisplayMode = DisplayMode.MultiToSingle;
                                WindowOprHelper.CreateWindowWithVirtualDesktop("WirelessShareView", foxmailHwnd);
                            }

                            // Sharing starts with whatever foxmailHwnd holds, which is IntPtr.Zero
                            // if no window has ever matched.
                            ShareScreenService.Start(foxmailHwnd, "");

                        }
                        else
                        {
                            if (ShareDataService.Instance.CurrentDisplayMode == DisplayMode.MultiToSingle)
                            {
                                XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg() { Boolean = true }, "MultipleToOnePreprocess");
                            }
                            else
                            {
                                if (!arg1.IsP2P)
                                    ShareDataService.Instance.CurrentDisplayMode = DisplayMode.MultiToSingle;
                                WindowOprHelper.CreateWindowWithVirtualDesktop("WirelessShareView", shareScreenVm.SelectWindow.Handle);
                            }
                            ShareScreenService.Start(shareScreenVm.SelectWindow.Handle, "");
                        }
                        // Reset only after sharing of a specific window has started.
                        videoViewModel.IsShareDesktop = false;
                    }
                }
            });

        }

        /// <summary>
        /// Reads the class name into a 100-character buffer. It always returns true so enumeration
        /// continues, which means the last matching window wins.
        /// </summary>
        private static bool testwin(IntPtr hand, int prama)
        {
            StringBuilder classname = new StringBuilder(100);
            User32Helper.GetClassName(hand, classname, classname.Capacity);
            if (classname.ToString() == "TFoxMainFrm.UnicodeClass")
            {
                foxmailHwnd = hand;
            }

            return true;
        }

        /// <summary>
        /// Forwards the failure reason, tag and P2P flag on the UI dispatcher thread.
        /// </summary>
        public static void ShareScreenError(string reason, string tag,bool IsP2P)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                ShareScreenViewModelService.WirelessShareError(reason, tag, IsP2P);
            });
        }
    }
}
