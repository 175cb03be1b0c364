/*
 * Tracks the window being screen-shared and keeps the remote share, its pause state and the
 * whiteboard and tip overlays in step with it; a second class stores contact lists on disk. Start
 * records the target handle, classifies it by process and class name, and opens the tip window. In
 * single-to-single calls that are not P2P it also opens the whiteboard window. It then starts a
 * polling task that ticks every 100 ms until Stop or the task itself cancels the token. The poll
 * and ChangeShareApp both hold _lockObj while they read or rewrite the static target fields. For
 * slideshow-capable targets the poll follows the foreground window, reshares a matching slideshow,
 * and falls back to the editor when that slideshow closes.
 */
using CallService;
using MToolkit.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;
using NorriNor.Views;

namespace NorriNor.Services
{
    /// <summary>
    /// All state is static. currentShareApp holds the chosen window, or zero for a desktop share.
    /// pptShareApp holds the slideshow window being followed, and isShareOtherWin says which of the
    /// two the remote share currently shows. ShareType decides whether following is tried at all,
    /// and _fore is the foreground handle from the latest tick. Start and ChangeShareApp clear
    /// pptShareApp, isShareOtherWin and ShareType before classifying a new target.
    /// </summary>
    public class ShareScreenService
    {
        //线程锁
        private static readonly object obj = new object();
        //投屏窗口IntPtr
        private static IntPtr currentShareApp = IntPtr.Zero;
        //ppt窗口IntPtr
        private static IntPtr pptShareApp = IntPtr.Zero;
        //前台窗口IntPtr
        private static IntPtr _fore = IntPtr.Zero;
        //缩放比例
        private static double scale = GetSystemScale();
        //投屏文本
        private static string shareText = "";
        //判断投屏窗口类型 提示view使用
        private static ShareTypeEnum ShareType = ShareTypeEnum.Normal;
        //投屏NTip所需参数
        private static bool isShareOtherWin = false;
        /// <summary>
        /// Taken by each poll tick and by the ChangeShareApp task, so one never rewrites the target
        /// fields while the other is reading them.
        /// </summary>
        private static readonly object _lockObj = new object();
        /// <summary>
        /// Set from targetDisplayName by Start and by ChangeShareApp, and exposed read-only through
        /// DisplayName.
        /// </summary>
        private static string displayName = "";


        /// <summary>
        /// Holds the polling task created by Start; it is set to null and then replaced on each
        /// Start.
        /// </summary>
        private static Task GetWindowStatusTask;
        /// <summary>
        /// Its token ends the polling loop. Start replaces it, and it is cancelled by Stop or by
        /// the loop itself when the shared window's process is gone.
        /// </summary>
        private static CancellationTokenSource _cts;

        /// <summary>
        /// Normal shares one fixed window. WPS and PowerPoint mark editor windows whose slideshow
        /// window the poll tries to find and share instead.
        /// </summary>
        private enum ShareTypeEnum
        {
            Normal = 0,
            WPS = 1,
            PowerPoint = 2,
        }

        public static IntPtr ShareIntPtr
        {
            get
            {
                // Returns the window currently being sent: the followed slideshow while
                // isShareOtherWin is true, otherwise the chosen target, which is zero for a
                // desktop share.
                return isShareOtherWin ? pptShareApp : currentShareApp;
            }
        }

        public static string DisplayName { get => displayName; }

        /// <summary>
        /// Begins a share of hwnd, or of the desktop when hwnd is IntPtr.Zero, and leaves a
        /// background loop running that reacts to pause flags, focus changes and the target
        /// closing. It returns once the loop has started.
        /// </summary>
        public static void Start(IntPtr hwnd, string targetDisplayName = "")
        {
            // A fresh source gives the new loop its own token, and Stop cancels whichever source
            // is current.
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
/*            
                投屏Start
 */
            var vm = ViewModelLocator.GetInstance().VideoVM;
            var svm = ViewModelLocator.GetInstance().ShareVM;
            var wsvm = ViewModelLocator.GetInstance().WirelessShareViewModel;
            shareText = vm.SharingText;
            currentShareApp = hwnd;
            // Clearing these first means a desktop share, an empty class name or a failed lookup
            // leaves the share classified as Normal.
            pptShareApp = IntPtr.Zero;
            ShareType = ShareTypeEnum.Normal;
            IntPtr localPtr = IntPtr.Zero;
            displayName = targetDisplayName;
            // Set when the chosen window is already a slideshow: a POWERPNT window of class
            // screenClass, or any wpp window. The type then stays Normal, so nothing is followed,
            // and the flag only reaches the tip and whiteboard windows.
            bool targetIsPPTScreen = false;
            if (currentShareApp != IntPtr.Zero)
            {
                // The target is shown and switched to before the loop starts, since the loop
                // counts the target being in front as actively sharing.
                User32Helper.ShowWindow(hwnd, 8);
                User32Helper.SwitchToThisWindow(hwnd, true);
                //判断投屏进程类型
                try
                {
                    // The class name is read into a 100-character buffer. An empty result is
                    // logged and the share stays Normal.
                    StringBuilder sb = new StringBuilder(100);
                    User32Helper.GetClassName(currentShareApp, sb, sb.Capacity);
                    User32Helper.GetWindowThreadProcessId(currentShareApp, out int processId);
                    // If the process has already exited, GetProcessById throws and the general
                    // catch applies. A protected process that raises Win32Exception is handled by
                    // the first catch. Both fall back to Normal.
                    Process process = Process.GetProcessById(processId);
                    Console.WriteLine("currentIntPtr：" + currentShareApp.ToString() + " ProcessId:" + processId.ToString() + " ClassName:" + sb.ToString() + " ProcessName:" + process.ProcessName);
                    LogHelper.LogInfo("currentIntPtr：" + currentShareApp.ToString() + " ProcessId:" + processId.ToString() + " ClassName:" + sb.ToString() + " ProcessName:" + process.ProcessName);
                    if (sb.Length > 0)
                    {
                        //WPS屏幕放映类名是wpsHilightScreen，但是目前遇到wps工具-放映工具打开的屏幕放映类名是空的
                        var className = sb.ToString();
                        var processName = process.ProcessName;
                        // For example, a POWERPNT window of class PPTFrameClass becomes
                        // PowerPoint, and a POWERPNT screenClass window stays Normal with
                        // targetIsPPTScreen set. Any wps window becomes WPS whatever its class,
                        // and every other process stays Normal.
                        if (processName == "POWERPNT")
                        {
                            if (className == "PPTFrameClass")
                            {
                                ShareType = ShareTypeEnum.PowerPoint;
                            }else if(className== "screenClass")
                            {
                                targetIsPPTScreen = true;
                            }
                        }
                        else if (processName == "wps")
                        {
                            ShareType = ShareTypeEnum.WPS;
                        }
                        else if(processName== "wpp")
                        {
                            targetIsPPTScreen = true;
                        }
                    }
                    else
                    {
                        LogHelper.LogInfo("初始投屏时获取ClassName长度未0，算作普通投屏");
                    }
                }
                catch (Win32Exception e)
                {
                    LogHelper.LogError("初始投屏时该进程被保护无法获取其详细信息，算作普通投屏：" + e.Message);
                    ShareType = ShareTypeEnum.Normal;
                }
                catch (Exception e)
                {
                    LogHelper.LogError("初始投屏时获取投屏窗口类型异常，算作普通投屏：" + e.Message);
                    ShareType = ShareTypeEnum.Normal;
                }
            }
            // Reset before the tip is created, so ShareIntPtr reports the chosen target and not a
            // slideshow left over from an earlier share.
            GetWindowStatusTask = null;
            isShareOtherWin = false;
            // The tip window is created for every share, including a desktop share where hwnd is
            // zero.
            WindowOprHelper.CreateWindowWithDataContext("NTipView", null, hwnd, targetIsPPTScreen);
            // The whiteboard is only opened when the call is not P2P, the display mode is
            // SingleToSingle and a session id exists.
            if (!CallingInfoService.IsP2P() && ShareDataService.Instance.CurrentDisplayMode == DisplayMode.SingleToSingle)
            {
                if (!string.IsNullOrEmpty(VideoViewModelService.sessionId))
                {
                    string localMsUri = UserInfoDPLService.GetCurrentInfoModel().Number;
                    string localSessionId = VideoViewModelService.sessionId;
                    string localDisplayName = UserInfoDPLService.GetCurrentInfoModel().NickName;
                    string localNumber = UserInfoDPLService.GetCurrentInfoModel().Number;
                    int preisHost = 0;
                    // Both share view models reset their whiteboard state before a
                    // WhiteBoardViewModel is built from the local user's number, nickname and the
                    // current session id. The number is used for both the URI and number
                    // arguments.
                    svm.resetWhiteboardState();
                    wsvm.resetWhiteboardState();
                    WhiteBoardViewModel whiteBoardViewModel = ViewModelLocator.GetInstance().GetWhiteBoardViewModel(localMsUri, localSessionId, localDisplayName, localNumber, preisHost, true, true);
                    // The whiteboard window gets the target handle and display name, the same pair
                    // that WhiteBoardChangeShareApp later hands to SwitchTargetHwnd on a change.
                    WindowOprHelper.CreateWindowWithDataContext("WhiteBoardView", whiteBoardViewModel, hwnd, targetDisplayName);
                }
            }
            User32Helper.ActivateOtherWindow(hwnd);
            // The task is created cold and started only at the end of Start, so its first tick
            // sees the classified type and the windows created above.
            GetWindowStatusTask = new Task(() =>
            {
                if (currentShareApp != IntPtr.Zero)
                {
                    LogHelper.LogInfo("共享窗口-类型" + ShareType.ToString());
                }
                else
                {
                    LogHelper.LogInfo("共享桌面");
                }
                // Each tick reads the same token captured above, so a Cancel from Stop or from
                // inside the loop ends it after the current tick.
                while (!token.IsCancellationRequested)
                {
                    // The whole tick, including the UI work it dispatches, runs under the lock.
                    lock (_lockObj)
                    {
                        if (currentShareApp == IntPtr.Zero)
                        {
                            // Dispatcher.Invoke blocks this background thread until the UI thread
                            // has set the text.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                if (WindowOprHelper.IsExist("WirelessShareView"))
                                {
                                    // For a desktop share only the status text changes. It follows
                                    // the pause flag of the wireless view model when that view is
                                    // open, otherwise the ShareVM flag, and no pause or resume is
                                    // sent.
                                    if (!ViewModelLocator.GetInstance().WirelessShareViewModel.IsPause)
                                    {
                                        ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                                    }
                                    else
                                    {
                                        ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_SharePause");
                                    }
                                }
                                else
                                {
                                    if (!ViewModelLocator.GetInstance().ShareVM.IsPause)
                                    {
                                        ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                                    }
                                    else
                                    {
                                        ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_SharePause");
                                    }
                                }
                            });
                            // With no window to follow, the tick ends here.
                            Thread.Sleep(100);
                            continue;
                        }
                        //暂停投屏
                        if (ViewModelLocator.GetInstance().WirelessShareViewModel.IsPause)
                        {
                            // A pause flag on either view model wins over focus tracking.
                            // UpdateShareState sends the pause only when the recorded state was
                            // not already false.
                            ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_SharePause");
                            UpdateShareState(false);
                            continue;
                        }

                        if (ViewModelLocator.GetInstance().ShareVM.IsPause)
                        {
                            ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_SharePause");
                            UpdateShareState(false);
                            continue;
                        }
                        //检查共享窗口是否切换
                        if (WindowOprHelper.IsExist("WirelessShareView"))
                        {
                            ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                        }
                        else
                        {
                            ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                        }
                        // The foreground is sampled once per tick, and every branch below compares
                        // against this snapshot.
                        _fore = User32Helper.GetForegroundWindow();
                        //普通窗口投屏处理
                        if (ShareType == ShareTypeEnum.Normal)
                        {
                            // For a Normal share, sharing is resumed only while the target is in
                            // front. When it is not, no pause is sent and the window is only
                            // checked for having closed.
                            if (_fore == currentShareApp)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    UpdateShareState(true);
                                });
                            }
                            else
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    //通过对应的线程id获取进程id，从而判断是否有进程退出。
                                    WindowAPIHelper.GetWindowThreadProcessId(currentShareApp, out int current);
                                    // An out process id of 0 is taken to mean the window no longer
                                    // exists. The loop then cancels its own token, closes
                                    // whichever share view is open and shows ConferenceOverView
                                    // with the app-closed title and tip.
                                    if (current == 0)
                                    {
                                        LogHelper.LogInfo("普通窗口投屏-窗口退出后退出投屏");
                                        // Cancelling here stops the next tick. The windows below
                                        // are still closed and opened in this same invocation.
                                        _cts?.Cancel();

                                        if (WindowOprHelper.IsExist("ShareView"))
                                            WindowOprHelper.CloseWindow("ShareView");
                                        if (WindowOprHelper.IsExist("WirelessShareView"))
                                            WindowOprHelper.CloseWindow("WirelessShareView");

                                        ViewModelLocator.GetInstance().ConferenceOverVm.MainTitle = ResourceHelper.LoadLanFromKey("ShareView_ShareAppClosedTitle");
                                        ViewModelLocator.GetInstance().ConferenceOverVm.Tip = ResourceHelper.LoadLanFromKey("ShareView_ShareAppClosed");
                                        WindowOprHelper.CreateWindow("ConferenceOverView");
                                    }
                                });
                            }
                        }
                        else//ppt窗口投屏处理
                        {
                            //ppt窗口投屏 切换状态下投屏内容展示ppt窗口
                            if (isShareOtherWin)
                            {
                                // While a slideshow is being followed, that slideshow in front
                                // counts as sharing.
                                if (_fore == pptShareApp)
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        if (WindowOprHelper.IsExist("WirelessShareView"))
                                        {
                                            ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                                        }
                                        else
                                        {
                                            ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                                        }
                                        UpdateShareState(true);
                                    });

                                }
                                else
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        //通过对应的线程id获取进程id，从而判断是否有进程退出。
                                        WindowAPIHelper.GetWindowThreadProcessId(pptShareApp, out int pptshare);
                                        // The slideshow window is gone, so the next step depends
                                        // on whether the editor at currentShareApp still exists:
                                        // the share ends if it does not, and returns to the editor
                                        // if it does.
                                        if (pptshare == 0)
                                        {
                                            //进入此判断说明原ppt窗口退出
                                            LogHelper.LogInfo("PPT窗口投屏-ppt演示窗口已退出");
                                            WindowAPIHelper.GetWindowThreadProcessId(currentShareApp, out int current);
                                            if (current == 0)
                                            {
                                                LogHelper.LogInfo("PPT窗口投屏-原ppt窗口也退出 需退出投屏");
                                                _cts?.Cancel();

                                                if (WindowOprHelper.IsExist("ShareView"))
                                                    WindowOprHelper.CloseWindow("ShareView");
                                                if (WindowOprHelper.IsExist("WirelessShareView"))
                                                    WindowOprHelper.CloseWindow("WirelessShareView");

                                                ViewModelLocator.GetInstance().ConferenceOverVm.MainTitle = ResourceHelper.LoadLanFromKey("ShareView_ShareAppClosedTitle");
                                                ViewModelLocator.GetInstance().ConferenceOverVm.Tip = ResourceHelper.LoadLanFromKey("ShareView_ShareAppClosed");
                                                WindowOprHelper.CreateWindow("ConferenceOverView");
                                            }
                                            else
                                            {
                                                LogHelper.LogInfo("PPT窗口投屏-原ppt窗口未退出 需切换回ppt窗口");
                                                // Returning to the editor re-issues NewShare on
                                                // currentShareApp with the current sound and
                                                // video-first settings. The overlays are then
                                                // retargeted with needChangeScreenSource and
                                                // targetIsPPTScreen both false.
                                                CallService.ShareScreenService.NewShare(currentShareApp, svm.IsCollectPcSound, svm.IsVideoFrist, "");
                                                User32Helper.ActivateOtherWindow(hwnd);
                                                WhiteBoardChangeShareApp(currentShareApp, "", false, false);
                                                // Clearing the flag makes later ticks compare
                                                // against the editor again and look for a new
                                                // slideshow.
                                                isShareOtherWin = false;
                                            }
                                        }

                                    });
                                }
                            }
                            else
                            {

                                // No slideshow is followed yet, so the editor itself being in
                                // front counts as sharing.
                                if (_fore == currentShareApp)
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        if (WindowOprHelper.IsExist("WirelessShareView"))
                                        {
                                            ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                                        }
                                        else
                                        {
                                            ViewModelLocator.GetInstance().VideoVM.SharingText = ResourceHelper.LoadLanFromKey("ShareView_Sharing");
                                        }
                                        UpdateShareState(true);

                                    });
                                }
                                else
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        //通过对应的线程id获取进程id，从而判断是否有进程退出。
                                        WindowAPIHelper.GetWindowThreadProcessId(currentShareApp, out int current);
                                        // The editor closed without a slideshow ever being
                                        // followed, and the share ends the same way as in the
                                        // Normal branch.
                                        if (current == 0)
                                        {
                                            //进入此判断说明原ppt窗口退出
                                            LogHelper.LogInfo("PPT窗口投屏-ppt未进行演示并退出窗口 需退出投屏");
                                            _cts?.Cancel();

                                            if (WindowOprHelper.IsExist("ShareView"))
                                                WindowOprHelper.CloseWindow("ShareView");
                                            if (WindowOprHelper.IsExist("WirelessShareView"))
                                                WindowOprHelper.CloseWindow("WirelessShareView");

                                            ViewModelLocator.GetInstance().ConferenceOverVm.MainTitle = ResourceHelper.LoadLanFromKey("ShareView_ShareAppClosedTitle");
                                            ViewModelLocator.GetInstance().ConferenceOverVm.Tip = ResourceHelper.LoadLanFromKey("ShareView_ShareAppClosed");
                                            WindowOprHelper.CreateWindow("ConferenceOverView");
                                        }
                                        else
                                        {
                                            //自动追踪ppt开始播映的窗口
                                            User32Helper.GetWindowThreadProcessId(_fore, out int processId);
                                            // A foreground window whose process id reads as 0 is
                                            // skipped for this tick.
                                            if (processId != 0)
                                            {
                                                try
                                                {
                                                    Process process = Process.GetProcessById(processId);
                                                    StringBuilder sb = new StringBuilder(100);
                                                    User32Helper.GetClassName(_fore, sb, sb.Capacity);
                                                    string processName = process.ProcessName;
                                                    string className = sb.ToString();
                                                    // localPtr is a local captured by the loop's closure
                                                    // and holds the last foreground handle inspected.
                                                    // The log lines are therefore written only when the
                                                    // foreground changes.
                                                    if (_fore != localPtr)
                                                    {
                                                        LogHelper.LogInfo("前台窗口变化 IntPtr:" + _fore.ToString() + " ProcessId:" + processId.ToString() + " ClassName: " + className + " ProcessName: " + processName);
                                                    }
                                                    //WPS的放映工具的进程和其它窗口都是不同的，微软的放映工具大部分情况下是默认全屏使用的所以不用追踪
                                                    if (ShareType == ShareTypeEnum.WPS)
                                                    {
                                                        //wpp是WPS的PPT进程名称 wps是WPS的Excel和WPS进程名称
                                                        if (processName == "wpp")
                                                        {
                                                            StringBuilder pptsb = new StringBuilder(100);
                                                            WindowAPIHelper.GetWindowText(_fore, pptsb, pptsb.Capacity);
                                                            StringBuilder shareappsb = new StringBuilder(100);
                                                            WindowAPIHelper.GetWindowText(currentShareApp, shareappsb, shareappsb.Capacity);
                                                            //获取ppt的窗口名称，用于检查放映窗口
                                                            string pptName = string.Empty;
                                                            // The suffix is removed first so the end-marker
                                                            // check sees the bare title, and each marker is
                                                            // stripped at most once, in the order shown.
                                                            // Example: an editor title "Deck (Read-Only)" plus
                                                            // the suffix becomes "Deck (Read-Only)" and then
                                                            // "Deck". A wpp foreground window whose title
                                                            // contains "[Deck]" is then taken as the slideshow.
                                                            if (shareappsb.Length > 0)
                                                            {
                                                                string cstr = shareappsb.ToString();
                                                                pptName = cstr.Replace(" - WPS Office", "").Trim();
                                                                if (pptName.StartsWith("[只读]"))
                                                                    pptName = pptName.Remove(0, "[只读]".Length);
                                                                if (pptName.EndsWith(" (Read-Only)"))
                                                                    pptName = pptName.Substring(0, pptName.Length - " (Read-Only)".Length);
                                                                if (pptName.StartsWith("[受保护的视图]"))
                                                                    pptName = pptName.Remove(0, "[受保护的视图]".Length);
                                                                //过保护视图的文件在窗口前面可能带有这样的字符串 pptName有可能为空字符串
                                                                if (pptName.StartsWith("[Repaired]"))
                                                                    pptName = pptName.Remove(0, "[Repaired]".Length);
                                                            }
                                                            if (_fore != localPtr)
                                                            {
                                                                LogHelper.LogInfo("pptName:" + pptName + " 原窗口Name:" + pptsb.ToString());
                                                            }
                                                            // An empty name would make the bracket test match
                                                            // any title containing "[]", so matching is skipped.
                                                            if (!string.IsNullOrEmpty(pptName))
                                                            {
                                                                //WPS放映PPT时系统默认会把演示窗口放到最前面?（并不会一直置顶） 放映名称固定是“原名称[PPT名称]”
                                                                if (pptsb.ToString().Contains("[" + pptName + "]"))
                                                                {
                                                                    // To follow the slideshow, the remote share moves to
                                                                    // the foreground handle. The overlays are retargeted
                                                                    // with needChangeScreenSource false and
                                                                    // targetIsPPTScreen true, and isShareOtherWin sends
                                                                    // later ticks into the slideshow branch.
                                                                    pptShareApp = _fore;
                                                                    CallService.ShareScreenService.NewShare(pptShareApp, svm.IsCollectPcSound, svm.IsVideoFrist, "");
                                                                    WhiteBoardChangeShareApp(pptShareApp, "", false, true);
                                                                    isShareOtherWin = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //放映窗口固定是“screenClass”
                                                        if (className == "screenClass")
                                                        {
                                                            // For any type other than WPS, the slideshow is a
                                                            // foreground window of class screenClass from any
                                                            // process.
                                                            StringBuilder pptsb = new StringBuilder(100);
                                                            WindowAPIHelper.GetWindowText(_fore, pptsb, pptsb.Capacity);
                                                            StringBuilder shareappsb = new StringBuilder(100);
                                                            WindowAPIHelper.GetWindowText(currentShareApp, shareappsb, shareappsb.Capacity);
                                                            //获取ppt的窗口名称，用于检查放映窗口
                                                            string pptName = string.Empty;
                                                            if (shareappsb.Length > 0)
                                                            {
                                                                string cstr = shareappsb.ToString();
                                                                // Example: an editor title of "Deck" followed by
                                                                // either suffix reduces to "Deck". A screenClass
                                                                // window whose title contains "  -  Deck" (two
                                                                // spaces on each side) or "[Deck]" is then followed.
                                                                pptName = cstr.Replace(" - PowerPoint", "").Trim();//英文
                                                                pptName = pptName.Replace(" - Microsoft PowerPoint", "").Trim();//中文
                                                            }
                                                            if (_fore != localPtr)
                                                            {
                                                                LogHelper.LogInfo("pptName:" + pptName + " 原窗口Name:" + pptsb.ToString());
                                                            }
                                                            if (!string.IsNullOrEmpty(pptName))
                                                            {
                                                                if (pptsb.ToString().Contains("  -  " + pptName) || pptsb.ToString().Contains("[" + pptName + "]"))
                                                                {
                                                                    pptShareApp = _fore;
                                                                    CallService.ShareScreenService.NewShare(pptShareApp, svm.IsCollectPcSound, svm.IsVideoFrist, "");
                                                                    WhiteBoardChangeShareApp(pptShareApp, "", false, true);
                                                                    isShareOtherWin = true;
                                                                }
                                                            }
                                                        }



                                                    }
                                                    // Updated only after a successful inspection, so a
                                                    // foreground window that threw is inspected and
                                                    // logged again on the next tick.
                                                    localPtr = _fore;
                                                }
                                                catch (Win32Exception e)
                                                {
                                                    // A protected process cannot be inspected, so the
                                                    // share stays on the editor.
                                                    LogHelper.LogError("该进程被保护无法获取其详细信息，无需切换处理：" + e.Message);
                                                }
                                                catch (Exception e)
                                                {
                                                    LogHelper.LogError("获取投屏窗口类型异常，无需切换处理：" + e.Message);
                                                }
                                            }
                                        }

                                    });
                                }
                            }
                        }

                    }
                    // The sleep sits outside the lock, so ChangeShareApp can take it between
                    // ticks.
                    Thread.Sleep(100);
                }
            });
            GetWindowStatusTask.Start();
        }

        /// <summary>
        /// This only cancels the token. The loop exits after its current tick and no overlay window
        /// is closed here. Before any Start, _cts is null and the call does nothing.
        /// </summary>
        public static void Stop()
        {
            _cts?.Cancel();
        }


        //切换投屏窗口
        public static void ChangeShareApp(IntPtr hwnd, string targetDisplayName = "")
        {
            // Returns immediately. The body runs on a pool thread and waits for _lockObj, so the
            // target cannot change in the middle of a poll tick.
            Task.Factory.StartNew(() =>
            {

                lock (_lockObj)
                {
                    //切换前先将准备投屏的窗口设置成桌面层级最顶层，以便不会切换到桌面窗口
                    currentShareApp = hwnd;
                    // As in Start, the new target is shared as Normal with no slideshow followed
                    // until it is found to be a PowerPoint editor frame or a "wps" process.
                    pptShareApp = IntPtr.Zero;
                    isShareOtherWin = false;
                    ShareType = ShareTypeEnum.Normal;
                    // The display name is replaced even when hwnd is zero, which switches the
                    // share to the desktop.
                    displayName = targetDisplayName;
                    bool targetIsPPTScreen = false;
                    if (currentShareApp != IntPtr.Zero)
                    {
                        User32Helper.ShowWindow(currentShareApp, 8);
                        User32Helper.SwitchToThisWindow(currentShareApp, true);
                    }
                    //切换投屏窗口
                    if (currentShareApp != IntPtr.Zero)
                    {
                        //判断是否切换投屏类型
                        StringBuilder sb = new StringBuilder(100);
                        User32Helper.GetClassName(currentShareApp, sb, sb.Capacity);
                        User32Helper.GetWindowThreadProcessId(currentShareApp, out int processId);
                        Process process = Process.GetProcessById(processId);
                        Console.WriteLine("currentShareApp：" + currentShareApp.ToString() + " ProcessId:" + processId.ToString() + " ClassName:" + sb.ToString());
                        try
                        {
                            // The classification rules match Start's. An empty class name also
                            // sets Normal here explicitly.
                            if (sb.Length > 0)
                            {
                                //WPS屏幕放映类名是wpsHilightScreen，但是目前遇到wps工具-放映工具打开的屏幕放映类名是空的
                                //WPS切换到excel时类名为ET.Application.21.1 进程名为wps
                                //如果重开了一个wps excel类名也是ET.Application.21.1但进程名不同
                                var className = sb.ToString();
                                var processName = process.ProcessName;
                                if (processName == "POWERPNT")
                                {
                                    if (className == "PPTFrameClass")
                                    {
                                        ShareType = ShareTypeEnum.PowerPoint;
                                    }
                                    else if (className == "screenClass")
                                    {
                                        targetIsPPTScreen = true;
                                    }
                                }
                                else if (processName == "wps")
                                {
                                    ShareType = ShareTypeEnum.WPS;
                                }
                                else if(processName=="wpp")
                                {
                                    targetIsPPTScreen = true;
                                }
                            }
                            else
                            {
                                LogHelper.LogInfo("切换投屏时获取ClassName长度未0，算作普通投屏");
                                ShareType = ShareTypeEnum.Normal;
                            }
                        }
                        catch (Win32Exception e)
                        {
                            LogHelper.LogError("新投屏该进程被保护无法获取其详细信息，算作普通投屏：" + e.Message);
                            ShareType = ShareTypeEnum.Normal;
                        }
                        catch (Exception e)
                        {
                            LogHelper.LogError("新投屏获取投屏窗口类型异常，算作普通投屏：" + e.Message);
                            ShareType = ShareTypeEnum.Normal;
                        }
                    }
                    // The overlays are moved to the new target's virtual desktop before the
                    // whiteboard and tip are pointed at it. needChangeScreenSource is true here,
                    // unlike the loop's slideshow switches, which call NewShare themselves.
                    IxvovoChangeShareApp(hwnd);
                    WhiteBoardChangeShareApp(hwnd, targetDisplayName, true, targetIsPPTScreen);
                }

            });
        }


        //切换投屏窗口到另外一个虚拟桌面
        public static void IxvovoChangeShareApp(IntPtr hwnd)
        {
            // Runs on the UI thread because it looks up and wraps WPF windows. An empty desktop id
            // for hwnd ends it with nothing moved. Otherwise ShareView is moved if it exists, else
            // WirelessShareView, and WhiteBoardBarView is moved in either case.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Guid guid = VirtualDesktopHelper.GetWindowDesktopId(hwnd);
                if (guid == Guid.Empty)
                    return;
                //获取shareview的句柄，并且移动到被投屏窗口到的虚拟桌面中
                Window window = WindowOprHelper.GetWindow("ShareView");
                if (window != null)
                {
                    IntPtr window_hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;
                    VirtualDesktopHelper.MoveWindowToDesktop(window_hwnd, guid);
                }
                else
                {
                    window = WindowOprHelper.GetWindow("WirelessShareView");
                    if (window != null)
                    {
                        IntPtr window_hwnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;
                        VirtualDesktopHelper.MoveWindowToDesktop(window_hwnd, guid);
                    }
                }
                //获取白板工具栏句柄，并移动到被投屏窗口到的虚拟桌面中
                Window whiteboardBarWnd = WindowOprHelper.GetWindow("WhiteBoardBarView");
                if (whiteboardBarWnd != null)
                {
                    IntPtr whiteboardBar_hwnd = new System.Windows.Interop.WindowInteropHelper(whiteboardBarWnd).Handle;
                    VirtualDesktopHelper.MoveWindowToDesktop(whiteboardBar_hwnd, guid);
                }
            });
        }

        //切换白板投屏
        public static void WhiteBoardChangeShareApp(IntPtr hwnd, string targetDisplayName = "", bool needChangeScreenSource = true, bool targetIsPPTScreen = false)
        {
            // Either window may be absent, and the null-conditional calls then do nothing. The
            // flags are passed through unchanged: the whiteboard gets the display name and
            // needChangeScreenSource, and the tip gets targetIsPPTScreen.
            WhiteBoardView whiteBoardView = WindowOprHelper.GetWindow("WhiteBoardView") as WhiteBoardView;
            whiteBoardView?.SwitchTargetHwnd(hwnd, targetDisplayName, needChangeScreenSource);
            //切换白板窗口的投屏提示
            NTipView nTipView = WindowOprHelper.GetWindow("NTipView") as NTipView;
            nTipView?.SwitchTargetHwnd(hwnd, targetIsPPTScreen);
        }

        //获取系统缩放比例
        private static double GetSystemScale()
        {
            // Graphics.FromHwnd(IntPtr.Zero) measures the screen's horizontal DPI, and dividing by
            // 96 gives the scale: 144 DPI yields 1.5 and 96 DPI yields 1.0. It is read once, when
            // the static scale field is initialised.
            double newDouble;
            using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                newDouble = graphics.DpiX / 96d;
            }
            return newDouble;
        }

        /// <summary>
        /// The last state sent, stored as "True" or "False". Null means nothing has been recorded
        /// yet.
        /// </summary>
        private static string isrepeatSend = null;

        //投屏状态
        private static void UpdateShareState(bool isSharing)
        {
            //上一个状态为空
            //根据isrepeatSend是否为null来判断隐藏了屏幕后是否展示过屏幕
            if (isrepeatSend == null)
            {
                // The first call only records its state and then returns at the equality check, so
                // it sends nothing. Trace: true then true sends nothing, a following false calls
                // PauseScreen and records "False", and a later true calls RestoreScreen.
                isrepeatSend = isSharing.ToString();
            }
            if (isrepeatSend != null)
            {
                //上一个状态不为空，且上一个状态和这一个状态一致则不反复发送
                if (Convert.ToBoolean(isrepeatSend) == isSharing)
                {
                    return;
                }
            }
            //上一个状态不为空，且上一个状态和这一个状态不一致就反复发送投屏消息
            if (!isSharing)//暂停投屏
                CallService.ShareScreenService.PauseScreen();
            else//恢复投屏
                CallService.ShareScreenService.RestoreScreen();
            //记录上一个状态
            isrepeatSend = isSharing.ToString();
        }
    }
    /// <summary>
    /// Contact lists are stored as files in a folder built from the account number and the service
    /// name under the application data path. Save, delete and read of the enterprise file share one
    /// lock, while the personal file's methods take none.
    /// </summary>
    public class UserContactDPLService
    {

        private static object enterPriseContact = new object();

        #region 本地用户通讯录
        /// <summary>
        /// 保存通讯录到本地
        /// </summary>
        /// <param name="localUserContact"></param>
        public static void SaveContact(string Number, string Service, LocalUserContactModel localUserContact)
        {
            if (Service.Contains("http://"))
            {
                Service = Service.Substring(7);
            }
            string path = PathHelper.GetApplicationDataPath() + @"\ViiTALKData\" + Number + @"\" + Service;
            if (!Directory.Exists(path))
            {
                // CreateDirectory builds every missing level, so the first save for a new number
                // and service succeeds.
                Directory.CreateDirectory(path);
            }
            XmlHelper.Write<LocalUserContactModel>(localUserContact, path + @"\UserContact.data");
        }

        /// <summary>
        /// 从本地加载通讯录
        /// </summary>
        /// <returns></returns>
        public static LocalUserContactModel ReadContact(string Number, string Service)
        {
            try
            {
                if (Service.Contains("http://"))
                {
                    Service = Service.Substring(7);
                }
                string path = PathHelper.GetApplicationDataPath() + @"\ViiTALKData\" + Number + @"\" + Service;
                // Any exception from building the path or from XmlHelper.Read is logged and turned
                // into null, so callers must treat null as "no saved contacts".
                return XmlHelper.Read<LocalUserContactModel>(path + @"\UserContact.data");
            }
            catch (Exception ex)
            {
                LogHelper.LogError("LoadLocalContactErr" + ex.Message);
                return null;
            }
        }
        #endregion 

        #region 企业用户通讯录
        /// <summary>
        /// 保存企业通讯录到本地
        /// </summary>
        /// <param name="localUserContact"></param>
        public static void SaveEnterpriseContact(string Number, string Service, LocalEnterpriseContactModel localUserContact)
        {
            lock (enterPriseContact)
            {
                // Expects at least one contact. The first contact's name is cut at its first '('
                // when it ends with ')', so "Sales(12)" becomes "Sales". The passed model itself
                // is changed before it is written.
                if (localUserContact.LocalContacts[0].Name.EndsWith(")"))
                {
                    int temp = localUserContact.LocalContacts[0].Name.IndexOf('(');
                    localUserContact.LocalContacts[0].Name = localUserContact.LocalContacts[0].Name.Substring(0, temp);

                }

                if (Service.Contains("http://"))
                {
                    Service = Service.Substring(7);
                }
                string path = PathHelper.GetApplicationDataPath() + @"\ViiTALKData\" + Number + @"\" + Service;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                XmlHelper.Write<LocalEnterpriseContactModel>(localUserContact, path + @"\UserEnterpriseContact.data");
            }
        }

        public static void DeleteEnterpriseContact(string Number, string Service)
        {
            lock (enterPriseContact)
            {

                if (Service.Contains("http://"))
                {
                    Service = Service.Substring(7);
                }
                // Only the enterprise file is removed; the folder and the personal contact file
                // stay. A missing file is ignored.
                string path = PathHelper.GetApplicationDataPath() + @"\ViiTALKData\" + Number + @"\" + Service + @"\UserEnterpriseContact.data";
                if (File.Exists(path))
                {

                    File.Delete(path);
                }

            }
        }
        /// <summary>
        /// 获取企业通讯录
        /// </summary>
        /// <returns></returns>
        public static LocalEnterpriseContactModel ReadEnterpriseContact(string Number, string Service)
        {
            lock (enterPriseContact)
            {

                if (Service.Contains("http://"))
                {
                    Service = Service.Substring(7);
                }
                string path = PathHelper.GetApplicationDataPath() + @"\ViiTALKData\" + Number + @"\" + Service;
                // Unlike ReadContact, exceptions are not caught and reach the caller. The lock
                // keeps a concurrent save or delete from running during the read.
                return XmlHelper.Read<LocalEnterpriseContactModel>(path + @"\UserEnterpriseContact.data");
            }
        }


        #endregion

    }
}
