/*
 * Keeps a transparent whiteboard window laid exactly over either a chosen target window or a whole
 * display, and reports the covered size in physical pixels to the hosted drawing control. Loaded
 * sets the owner, adds the tool-window style, hooks WndProc for DPI messages and sets global
 * WinEvent hooks, then sizes the window and initializes the view model with pixel dimensions.
 * WinEvents for the target flow through WinEventProc and HightLightShow into
 * UpdateHighlightWindowPosition, which resizes the window and pushes a size only when it changed
 * or a push is forced. Whiteboard messages from EventAggregator switch hit-testing, and
 * setTopMostLevel reorders related windows. OnClosed frees the delegate handle, removes the hooks
 * and unsubscribes.
 */
using FlutterSharp.Framework.Controls;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using NorriNor.Controls;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Helpers.Win32;
using NorriNor.ViewModels;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using System.Windows.Media;
using static NorriNor.Helpers.User32Helper;

namespace NorriNor.Views
{
    /// <summary>
    /// 透明窗体
    /// </summary>
    public partial class WhiteBoardView : PerformanceDesktopTransparentWindow
    {
        //HWND_TOP:0   窗口置顶 
        private static readonly IntPtr HWND_TOP = new IntPtr(0);
        //HWND_TOPMOST:-1 窗口置顶，且永远显示在顶层
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        //HWND_NOTOPMOST:-2 窗口默认状态
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        /// <summary>
        /// Static, so shared by every instance; it keeps _winEventDelegate reachable so the
        /// callback handed to unmanaged code is not collected while the hooks exist.
        /// </summary>
        private static GCHandle _gch;

        const int EVENT_SYSTEM_CAPTURESTART = 0x0008;    // 捕获开始 
        const int EVENT_SYSTEM_CAPTUREEND = 0x0009;      // 捕获结束   
        const int EVENT_OBJECT_LOCATIONCHANGE = 0x800B;
        const int EVENT_SYSTEM_FOREGROUND = 3;
        const int EVENT_SYSTEM_MOVESIZESTART = 10;       // 窗口开始移动或缩放操作  
        const int EVENT_SYSTEM_MOVESIZEEND = 11;  //窗口移动或缩放操作已完成
        const int EVENT_OBJECT_DESTROY = 0x8001; //关闭窗口
        const int EVENT_OBJECT_SHOW = 0x8002;  //显示窗口
        const int EVENT_OBJECT_HIDE = 0x8003;  //隐藏窗口
        const int EVENT_SYSTEM_MINIMIZESTART = 22;  //窗口最小化
        const int EVENT_SYSTEM_MINIMIZEEND = 23;  //窗口恢复到原始窗口

        const int EVENT_MIN = 0x00000001;
        const int EVENT_MAX = 0x7FFFFFFF;
        /// <summary>
        /// 函数传入的参数定义要监视的事件对象和线程
        /// </summary>
        const int WINEVENT_OUTOFCONTEXT = 0;

        const uint SWP_NOSIZE = 0x0001;
        const uint SWP_NOMOVE = 0x0002;
        const uint SWP_NOACTIVATE = 0x0010;
        const uint SWP_SHOWWINDOW = 0x0040;

        /// <summary>
        /// Also static; the same delegate is passed to each SetWinEventHook call and must stay
        /// alive as long as any of those hooks does.
        /// </summary>
        private static WinEventDelegate _winEventDelegate;

        /// <summary>
        /// Hook handles returned by SetWinEventHook in Loaded; each one is passed to UnhookWinEvent
        /// in OnClosed.
        /// </summary>
        private IntPtr _locationchangeHook;
        private IntPtr _foregroundHook;
        private IntPtr _movesizestartHook;
        private IntPtr _movesizeendHook;
        private IntPtr _destoyHandle;
        private IntPtr _showHandle;
        private IntPtr _hideHandle;
        private IntPtr _miniHandle;
        private IntPtr _miniendHandle;
        private IntPtr _captureStartHook;
        private IntPtr _captureEndHook;


        /// <summary>
        /// IntPtr.Zero selects display mode, where the overlay covers the screen named by
        /// _targetDisplayName instead of following a window.
        /// </summary>
        IntPtr _targetHwnd;

        /// <summary>
        /// Compared with Screen.DeviceName ignoring case; a name that matches no screen makes the
        /// overlay fall back to the primary screen.
        /// </summary>
        string _targetDisplayName;
        /// <summary>
        /// Kept so OnClosed can remove the same WndProc hook from the same source.
        /// </summary>
        System.Windows.Interop.HwndSource _source;

        #region WIN API
        [DllImport("user32.dll")]
        static extern IntPtr SetWinEventHook(int eventMin, int eventMax, IntPtr hmodWinEventProc,
            WinEventDelegate lpfn, uint idProcess, uint idThread, int dwFlags);

        [DllImport("user32.dll")]
        static extern bool UnhookWinEvent(IntPtr hWinEventHook);

        [DllImport("user32.dll")]
        static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("user32.dll")]
        static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern bool IsZoomed(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern IntPtr SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll")]
        static extern bool EnumWindows(User32Helper.EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        static extern uint GetDpiForWindow(IntPtr hwnd);

        #endregion
        /// <summary>
        /// A non-zero targetHwnd is set as this window's owner through GWL_HWNDPARENT, which in
        /// Win32 keeps an owned window above its owner; Loaded repeats the same assignment.
        /// </summary>
        public WhiteBoardView(IntPtr targetHwnd, string targetDisplayName = "")
        {
            InitializeComponent();

            _targetHwnd = targetHwnd;
            _targetDisplayName = targetDisplayName;

            // Subscribes to a shared static event; OnClosed removes the handler, otherwise the
            // closed window would keep receiving whiteboard messages.
            EventAggregator<WhiteBoardArg>.Instance.Event += WhiteBoardHandle;
            // 初始设置：如果是指定窗口模式，设置跟随目标
            if (_targetHwnd != IntPtr.Zero)
                User32.SetWindowLongPtr(new WindowInteropHelper(this).Handle, (int)WindowLongField.GWL_HWNDPARENT, _targetHwnd);

            //解决层级问题
            this.Activated += (_, __) =>
            {
                // Every activation reapplies the z-order that setTopMostLevel defines.
                setTopMostLevel();
            };
        }


        /// <summary>
        /// arg1 is matched as an object against string constants, so any other value or type
        /// matches no case and is ignored. On Push, CloseCommentsBar and tool_mouse make the window
        /// hit-through and activate the target; undo, redo, clear and SnapShot leave hit-testing as
        /// it is; every other type makes it hit-testable. On Receive, only TextInput moves focus
        /// into the hosted control.
        /// </summary>
        private void WhiteBoardHandle(object arg1, WhiteBoardArg arg)
        {
            switch (arg1)
            {
                case "Push":
                    if (arg.Type == "CloseCommentsBar" || arg.Type == "tool_mouse")
                    {
                        SetTransparentHitThrough();
                        //再激活OrginWindow
                        User32Helper.ActivateOtherWindow(_targetHwnd);
                    }
                    else if (!(arg.Type == "tool_undo" || arg.Type == "tool_redo" || arg.Type == "tool_clear" || arg.Type == "SnapShot"))
                    {
                        SetTransparentNotHitThrough();
                    }
                    break;
                case "Receive":
                    if (arg.Type == "TextInput")
                    {
                        SetFocusToHwndHostControl();
                    }
                    break;
            }
        }

        /// <summary>
        /// Focuses the hosted control only when a WindowsFormsHost is found under MyGrid and its
        /// child is an HwndHostControl; otherwise nothing happens.
        /// </summary>
        public void SetFocusToHwndHostControl()
        {
            var windowHost = Utils.FindVisualChild<WindowsFormsHost>(this.MyGrid);
            if (windowHost != null && windowHost.Child is HwndHostControl hwndHostCtroler)
            {
               Utils.SetFocusToWindowsFormsControl(hwndHostCtroler);
            }
        }

        /// <summary>
        /// Becoming hit-testable is followed by a z-order refresh so the window sits in its
        /// intended place among the other views again.
        /// </summary>
        public override void SetTransparentNotHitThrough()
        {
            base.SetTransparentNotHitThrough();

            setTopMostLevel();
        }

        /// <summary>
        /// SetWindowPos with a window handle as hWndInsertAfter puts the first window directly
        /// below the second, and NOMOVE, NOSIZE and NOACTIVATE limit the call to z-order. In
        /// display mode with a toolbar the order from the top becomes toolbar, share view,
        /// whiteboard, preferring ShareView when both share views exist. In target mode only
        /// NTipView is moved, directly below this window.
        /// </summary>
        private void setTopMostLevel()
        {
            Console.WriteLine("setTopMostLevel");
            if (_targetHwnd == IntPtr.Zero)
            {
                var brushView = WindowOprHelper.GetWindow(nameof(ShareView));
                var brushWirelessView = WindowOprHelper.GetWindow(nameof(WirelessShareView));
                var toolBar = WindowOprHelper.GetWindow(nameof(WhiteBoardBarView));
                if (brushView != null && toolBar != null)
                {
                    var brushViewhwnd = new WindowInteropHelper(brushView).Handle;
                    var toolBarviewhwnd = new WindowInteropHelper(toolBar).Handle;
                    SetWindowPos(brushViewhwnd, toolBarviewhwnd, 0, 0, 0, 0, (User32Helper.SWP_NOMOVE | User32Helper.SWP_NOSIZE | User32Helper.SWP_NOACTIVATE));
                    var thyhwnd = new WindowInteropHelper(this).Handle;
                    var brushViewHwnd = new WindowInteropHelper(brushView).Handle;
                    SetWindowPos(thyhwnd, brushViewHwnd, 0, 0, 0, 0, (User32Helper.SWP_NOMOVE | User32Helper.SWP_NOSIZE | User32Helper.SWP_NOACTIVATE));
                    Console.WriteLine("窗口激活后重新设置层级");
                }
                else if (brushWirelessView != null && toolBar != null)
                {
                    var brushWirelessViewhwnd = new WindowInteropHelper(brushWirelessView).Handle;
                    var toolBarviewhwnd = new WindowInteropHelper(toolBar).Handle;
                    SetWindowPos(brushWirelessViewhwnd, toolBarviewhwnd, 0, 0, 0, 0, (User32Helper.SWP_NOMOVE | User32Helper.SWP_NOSIZE | User32Helper.SWP_NOACTIVATE));
                    var thyhwnd = new WindowInteropHelper(this).Handle;
                    var brushViewhwnd = new WindowInteropHelper(brushWirelessView).Handle;
                    SetWindowPos(thyhwnd, brushViewhwnd, 0, 0, 0, 0, (User32Helper.SWP_NOMOVE | User32Helper.SWP_NOSIZE | User32Helper.SWP_NOACTIVATE));
                    Console.WriteLine("窗口激活后重新设置层级");
                }
                else if(brushWirelessView != null || brushView != null)
                {
                    if (brushView != null)
                    {
                        var thyhwnd = new WindowInteropHelper(this).Handle;
                        var brushViewhwnd = new WindowInteropHelper(brushView).Handle;
                        SetWindowPos(thyhwnd, brushViewhwnd, 0, 0, 0, 0, (User32Helper.SWP_NOMOVE | User32Helper.SWP_NOSIZE | User32Helper.SWP_NOACTIVATE));
                        Console.WriteLine("窗口激活后重新设置层级");
                    }
                    else if (brushWirelessView != null) {
                        var thyhwnd = new WindowInteropHelper(this).Handle;
                        var brushViewhwnd = new WindowInteropHelper(brushWirelessView).Handle;
                        SetWindowPos(thyhwnd, brushViewhwnd, 0, 0, 0, 0, (User32Helper.SWP_NOMOVE | User32Helper.SWP_NOSIZE | User32Helper.SWP_NOACTIVATE));
                        
                        Console.WriteLine("窗口激活后重新设置层级");
                    }
                }
            }
            else
            {
                var ntipWindow = WindowOprHelper.GetWindow(nameof(NTipView));
                if (ntipWindow != null)
                {
                    var ntipWindowhwnd = new WindowInteropHelper(ntipWindow).Handle;
                    var thyhwnd = new WindowInteropHelper(this).Handle;
                    SetWindowPos(ntipWindowhwnd, thyhwnd, 0, 0, 0, 0, (User32Helper.SWP_NOMOVE | User32Helper.SWP_NOSIZE | User32Helper.SWP_NOACTIVATE));
                    Console.WriteLine("窗口激活后重新设置层级");
                }
            }
        }


        #region 支持当前窗口动态切换
        /// <summary>
        /// 切换目标窗口
        /// </summary>
        /// <param name="newTargetHwnd">新目标窗口句柄（IntPtr.Zero表示主屏幕）</param>
        /// <param name="targetDisplayName">新目标的显示名称</param>
        /// <param name="needChangeScreenSource">是否需要切换屏幕源</param>
        public void SwitchTargetHwnd(IntPtr newTargetHwnd, string targetDisplayName = "", bool needChangeScreenSource = true)
        {
            // 避免重复切换
            if (newTargetHwnd == _targetHwnd && string.IsNullOrEmpty(targetDisplayName))
                return;

            // This only logs and the switch still proceeds, falling back to the primary screen
            // when no screen matches. The earlier return skips only when the handle is unchanged
            // and no name is given, so passing a name forces a switch even to the same handle.
            if (newTargetHwnd == IntPtr.Zero && string.IsNullOrEmpty(targetDisplayName))
            {
                LogHelper.LogInfo("When switching to IntPtr.Zero, a valid display name must be provided.");
            }

            // Fields are set before the dispatcher call so the code inside it, and any later
            // WinEvent callback, see the new target.
            _targetHwnd = newTargetHwnd;
            _targetDisplayName = targetDisplayName;

            // Invoke runs synchronously, so when SwitchTargetHwnd returns, owner, size, pushed
            // size and z-order are already updated.
            this.Dispatcher.Invoke(() =>
            {
                var hwnd = new WindowInteropHelper(this).Handle;

                if (_targetHwnd != IntPtr.Zero)
                {
                    // Re-owns the overlay to the new target, then raises it to the top of its
                    // z-order band while showing it without moving, resizing or activating it.
                    User32.SetWindowLongPtr(hwnd, (int)WindowLongField.GWL_HWNDPARENT, _targetHwnd);
                    SetWindowPos(hwnd, HWND_TOP, 0, 0, 0, 0, (SWP_SHOWWINDOW | SWP_NOACTIVATE | SWP_NOMOVE | SWP_NOSIZE));
                }
                else
                    User32.SetWindowLongPtr(hwnd, (int)WindowLongField.GWL_HWNDPARENT, IntPtr.Zero);

                // 如果需要，通知外部切换屏幕源（保留原逻辑）
                if (needChangeScreenSource)
                {
                    var vm = this.DataContext as WhiteBoardViewModel;
                    if (vm != null)
                    {
                        vm.ChangeScreenSource();
                    }
                }

                // 立即更新高亮和位置
                UpdateHighlightWindowPosition(true, true);
                setTopMostLevel();
            });
        }
        #endregion
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SetTransparentHitThrough();
        }

        /// <summary>
        /// Runs once the window has a native handle, so owner, extended style, display affinity,
        /// hooks and the first size are all applied here.
        /// </summary>
        private void PerformanceDesktopTransparentWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SetTransparentHitThrough();

            var hwnd = new WindowInteropHelper(this).Handle;
            if (_targetHwnd != IntPtr.Zero)
                User32.SetWindowLongPtr(hwnd, (int)WindowLongField.GWL_HWNDPARENT, _targetHwnd);
            //只关注DPI变化
            _source = PresentationSource.FromVisual(this) as HwndSource;
            // With no HwndSource, DPI messages are not observed; OnClosed checks for null before
            // removing the hook.
            if (_source != null)
                _source.AddHook(new HwndSourceHook(WndProc));

            //设置为工具窗口
            var exStyle = User32.GetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE);
            // ORs WS_EX_TOOLWINDOW into the existing extended style through ulong so the other
            // flags are kept; in Win32 a tool window is left out of the taskbar and Alt+Tab.
            var newExStyle = new IntPtr((long)((ulong)exStyle | (ulong)(WindowStylesEx.WS_EX_TOOLWINDOW)));
            User32.SetWindowLongPtr(hwnd, GetWindowLongFields.GWL_EXSTYLE, newExStyle);

            //截图处理
            User32Helper.SetWindowDisplayAffinity(hwnd, 0x11);

            // The delegate is stored and held by _gch before any hook is set, because the
            // unmanaged side keeps only a function pointer to it.
            _winEventDelegate = WinEventProc;
            _gch = GCHandle.Alloc(_winEventDelegate);
            // Each hook covers a single event id; process and thread ids of 0 request events from
            // all processes and threads, and every hook routes to WinEventProc, which filters by
            // window.
            _locationchangeHook = SetWinEventHook(EVENT_OBJECT_LOCATIONCHANGE, EVENT_OBJECT_LOCATIONCHANGE,
                    IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _foregroundHook = SetWinEventHook(EVENT_SYSTEM_FOREGROUND, EVENT_SYSTEM_FOREGROUND,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _movesizestartHook = SetWinEventHook(EVENT_SYSTEM_MOVESIZESTART, EVENT_SYSTEM_MOVESIZESTART,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _movesizeendHook = SetWinEventHook(EVENT_SYSTEM_MOVESIZEEND, EVENT_SYSTEM_MOVESIZEEND,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _showHandle = SetWinEventHook(EVENT_OBJECT_SHOW, EVENT_OBJECT_SHOW,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _hideHandle = SetWinEventHook(EVENT_OBJECT_HIDE, EVENT_OBJECT_HIDE,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _miniHandle = SetWinEventHook(EVENT_SYSTEM_MINIMIZESTART, EVENT_SYSTEM_MINIMIZESTART,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _miniendHandle = SetWinEventHook(EVENT_SYSTEM_MINIMIZEEND, EVENT_SYSTEM_MINIMIZEEND,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _destoyHandle = SetWinEventHook(EVENT_OBJECT_DESTROY, EVENT_OBJECT_DESTROY,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);

            _captureStartHook = SetWinEventHook(EVENT_SYSTEM_CAPTURESTART, EVENT_SYSTEM_CAPTURESTART,
        IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);
            _captureEndHook = SetWinEventHook(EVENT_SYSTEM_CAPTUREEND, EVENT_SYSTEM_CAPTUREEND,
                IntPtr.Zero, _winEventDelegate, 0, 0, WINEVENT_OUTOFCONTEXT);

            // Places and sizes the window without sending a size, but still records it in the size
            // cache, so a later call with the same size sends nothing unless forced.
            UpdateHighlightWindowPosition(false, false);

            var datacontext = this.DataContext as WhiteBoardViewModel;
            if (datacontext != null)
            {
                // Only the Speaker role reapplies the z-order at load.
                if (datacontext.RoleType == UserRoleType.Speaker)
                {
                    setTopMostLevel();

                }

                // Width and Height are device-independent units; multiplying by the DPI scale
                // gives physical pixels, e.g. 1280 x 720 at scale 1.5 becomes 1920 x 1080,
                // truncated to int.
                var dpiX = VisualTreeHelper.GetDpi(this);
                double scaleX = dpiX.DpiScaleX;
                double scaleY = dpiX.DpiScaleY;

                // Execute is reached only when CanExecute(null) returns true; the argument is an
                // int array holding width then height.
                if (datacontext.InitializeCommand?.CanExecute(null) == true)
                    datacontext.InitializeCommand?.Execute(new int[] { (int)(this.Width * scaleX), (int)(this.Height * scaleY) });
            }
        }

        /// <summary>
        /// Receives every hooked event from the whole system. It drops events for child objects,
        /// drops everything in display mode, and forwards only events for the target window, except
        /// its destroy event, to HightLightShow.
        /// </summary>
        private void WinEventProc(IntPtr hWinEventHook, int eventType, IntPtr hwnd, int idObject, int idChild, uint dwEventThread,
           uint dwmsEventTime)
        {
            if (idObject != 0 || idChild != 0)//只响应窗口自己发的事件，忽略其子控件的事件
                return;

            if (_targetHwnd == IntPtr.Zero)
                return;

            if (hwnd == _targetHwnd)
            {
                Console.WriteLine("投屏窗口|" + eventType.ToString());
                if (eventType == EVENT_OBJECT_DESTROY)
                {
                }
                else
                    HightLightShow(_targetHwnd, eventType);
            }
            else if (hwnd == new WindowInteropHelper(this).Handle)
            {
                //处理自己的相关事件
                Console.WriteLine("白板窗口|" + eventType.ToString());
            }
            else
            {
                //处理非关联窗口事件
            }
        }

        /// <summary>
        /// Set at a move or size start and cleared at its end; while it is set, location changes
        /// are skipped and the overlay is updated once when the operation ends.
        /// </summary>
        bool isWaitEndMoveSize = false;
        /// <summary>
        /// Dispatcher.Invoke keeps the flag and the resizing on the UI thread. Location changes of
        /// a minimized target (IsIconic) are skipped, and other event types such as foreground,
        /// show or hide cause no update.
        /// </summary>
        private void HightLightShow(IntPtr intPtr, int eventType = EVENT_SYSTEM_MOVESIZEEND)
        {
            this.Dispatcher.Invoke(() =>
            {
                if (eventType == EVENT_SYSTEM_MOVESIZESTART)
                    isWaitEndMoveSize = true;

                if (eventType == EVENT_OBJECT_LOCATIONCHANGE && !isWaitEndMoveSize)
                {
                    if (!IsIconic(intPtr))
                        UpdateHighlightWindowPosition(true);
                }

                if (eventType == EVENT_SYSTEM_MOVESIZEEND)
                {
                    isWaitEndMoveSize = false;
                    UpdateHighlightWindowPosition(true);
                }

            });

        }

        /// <summary>
        /// Size most recently recorded; another size is sent only when the new size differs from it
        /// or a push is forced.
        /// </summary>
        double cacheWidth = 0.0;
        double cacheheight = 0.0;
        private readonly object _positionLock = new();
        /// <summary>
        /// True between a DPI message and its queued handler; while true no size is cached or sent,
        /// and the queued handler then forces one push.
        /// </summary>
        private bool dpichange = false;
        /// <summary>
        /// isPushData decides whether a changed size is sent to the hosted control, and ismustPush
        /// sends it even when unchanged. Returns early while the window has no presentation source.
        /// </summary>
        private void UpdateHighlightWindowPosition(bool isPushData = true, bool ismustPush = false)
        {
            Console.WriteLine("UpdateHighlightWindowPosition");
            var source = (HwndSource)PresentationSource.FromVisual(this);
            if (source == null) return;

            var hwnd = source.Handle;
            if (_targetHwnd == IntPtr.Zero)
            {
                // Display mode: picks the screen whose DeviceName matches _targetDisplayName,
                // otherwise the primary screen, and covers its full Bounds.
                System.Windows.Forms.Screen targetScreen = null;

                // 尝试通过设备名称精准匹配
                foreach (var screen in System.Windows.Forms.Screen.AllScreens)
                {
                    if (screen.DeviceName.Equals(_targetDisplayName, StringComparison.OrdinalIgnoreCase))
                    {
                        targetScreen = screen;
                        break;
                    }
                }
                int screenX = 0;
                int screenY = 0;
                int screenWidth = 0;
                int screenHeight = 0;
                if (targetScreen is not null)
                {
                    screenX = targetScreen.Bounds.Left;
                    screenY = targetScreen.Bounds.Top;
                    screenWidth = targetScreen.Bounds.Width;
                    screenHeight = targetScreen.Bounds.Height;
                }
                else
                {
                    var defalutscreen = System.Windows.Forms.Screen.PrimaryScreen;
                    screenX = defalutscreen.Bounds.Left;
                    screenY = defalutscreen.Bounds.Top;
                    screenWidth = defalutscreen.Bounds.Width;
                    screenHeight = defalutscreen.Bounds.Height;
                }

                // IntPtr.Zero as insert-after, without SWP_NOZORDER, also raises the window in
                // z-order; setTopMostLevel below reapplies the order relative to the other views.
                User32Helper.SetWindowPos(hwnd, IntPtr.Zero,
                    screenX, screenY, screenWidth, screenHeight, (SWP_SHOWWINDOW | SWP_NOACTIVATE));
                // E.g. cache 1920 x 1080 and screen 2560 x 1440: the sizes differ, so the cache
                // becomes 2560 x 1440 and, when isPushData is true, that size is sent; a repeat
                // call with the same screen sends only if ismustPush.
                if ((ismustPush || cacheWidth != screenWidth || cacheheight != screenHeight) && !dpichange)
                {
                    cacheWidth = screenWidth;
                    cacheheight = screenHeight;
                    if (isPushData)
                    {
                        Console.WriteLine("此处应该发送窗体消息给到Flutter端");
                        if (this.DataContext is WhiteBoardViewModel model && model.HostElement is not null && model.HostElement is WindowsFormsHost windowsFormsHost && windowsFormsHost.Child is HwndHostControl hwndHostCtroller)
                            hwndHostCtroller.SendSizeMessageByPhysical(screenWidth, screenHeight);
                    }
                }
                //解决遮挡问题
                setTopMostLevel();
            }
            else
            {
                // Window mode: DWMWA_EXTENDED_FRAME_BOUNDS returns the visible frame rectangle in
                // physical pixels, without the invisible resize border that GetWindowRect would
                // include.
                var hr = WindowAPIHelper.DwmGetWindowAttribute(_targetHwnd, (int)DwmWindowAttribute.DWMWA_EXTENDED_FRAME_BOUNDS,
                                    out WindowAPIHelper.Rect rc, Marshal.SizeOf(typeof(WindowAPIHelper.Rect)));

                int x = rc.Left;
                int y = rc.Top;
                // Math.Abs keeps both sizes non-negative; e.g. Left 100 and Right 900 give width
                // 800.
                int width = Math.Abs(rc.Right - rc.Left);
                int height = Math.Abs(rc.Bottom - rc.Top);

                // Covers the target's frame exactly and shows the overlay without activating it,
                // with _targetHwnd passed as the insert-after window.
                User32Helper.SetWindowPos(hwnd, _targetHwnd,
                    x, y, width, height, (SWP_SHOWWINDOW | SWP_NOACTIVATE));

                if ((ismustPush || cacheWidth != width || cacheheight != height) && !dpichange)
                {
                    Console.WriteLine("cacheWith:" + cacheWidth.ToString() + "|width:" + width.ToString());
                    Console.WriteLine("cacheheight:" + cacheheight.ToString() + "|height:" + height.ToString());
                    cacheWidth = width;
                    cacheheight = height;
                    if (isPushData)
                    {
                        Console.WriteLine("此处应该发送窗体消息给到Flutter端");
                        if (this.DataContext is WhiteBoardViewModel model && model.HostElement is not null && model.HostElement is WindowsFormsHost windowsFormsHost && windowsFormsHost.Child is HwndHostControl hwndHostCtroller)
                            hwndHostCtroller.SendSizeMessageByPhysical(width, height);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the delegate handle, removes all eleven WinEvent hooks set in Loaded,
        /// unsubscribes from the whiteboard event, unregisters the window and detaches WndProc
        /// before the base close runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (_gch.IsAllocated)
            {
                _gch.Free();
            }
            UnhookWinEvent(_locationchangeHook);
            UnhookWinEvent(_foregroundHook);
            UnhookWinEvent(_movesizestartHook);
            UnhookWinEvent(_movesizeendHook);
            UnhookWinEvent(_showHandle);
            UnhookWinEvent(_hideHandle);
            UnhookWinEvent(_miniHandle);
            UnhookWinEvent(_miniendHandle);
            UnhookWinEvent(_captureStartHook);
            UnhookWinEvent(_captureEndHook);
            UnhookWinEvent(_destoyHandle);

            EventAggregator<WhiteBoardArg>.Instance.Event -= WhiteBoardHandle;
            // The view model leaves the whiteboard and shuts its engine down.
            (DataContext as WhiteBoardViewModel)?.ClosedCommand?.Execute(null);
            WindowOprHelper.RemoveWindowInstance(nameof(WhiteBoardView));

            if( _source != null)
            {
                _source.RemoveHook(WndProc);
                _source = null;
            }

            base.OnClosed(e);
        }

        private IntPtr WndProc(System.IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // For this message the low 16 bits of wParam are read as a DPI value, e.g. 144 gives a
            // scale of 144 / 96 = 1.5.
            if (msg == 0x02E0)
            {
                uint dpi = (uint)(wParam.ToInt32() & 0xffff);
                double scaleWithDpi = (double)dpi / 96.0;
                Console.WriteLine($"当前scale：{scaleWithDpi}");
                // The flag blocks size caching and sending until the queued BeginInvoke runs after
                // the current message; that handler clears it and forces a push of the new size.
                dpichange = true;
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    dpichange = false;
                    UpdateHighlightWindowPosition(true, true);
                }));
                // handled stays false so WPF still does its own processing of the message.
                handled = false;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Must match the native WinEvent callback signature; it is the type held by
        /// _winEventDelegate and passed to SetWinEventHook.
        /// </summary>
        delegate void WinEventDelegate(IntPtr hWinEventHook, int eventType, IntPtr hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime);

        [Flags]
        public enum SetWindowPosFlags : uint
        {
            SWP_NOSIZE = 0x0001,// 保持窗口大小
            SWP_NOMOVE = 0x0002,// 保持窗口位置
            SWP_NOZORDER = 0x0004,// 保持窗口 Z顺序
            SWP_NOREDRAW = 0x0008,// 不重绘窗口
            SWP_NOACTIVATE = 0x0010,// 不激活窗口
            SWP_FRAMECHANGED = 0x0020, // 触发 WM_NCCALCSIZE 消息，使窗口边框样式生效
            SWP_SHOWWINDOW = 0x0040,// 显示窗口
            SWP_HIDEWINDOW = 0x0080,// 隐藏窗口
            SWP_NOCOPYBITS = 0x0100,// 不复制位图
            SWP_NOOWNERZORDER = 0x0200,// 不改变所有者窗口的层级
            SWP_NOSENDCHANGING = 0x0400, // 不发送 WM_WINDOWPOSCHANGING 消息
            SWP_DRAWFRAME = SWP_FRAMECHANGED,
            SWP_NOREPOSITION = SWP_NOOWNERZORDER,
            SWP_DEFERERASE = 0x2000,// 延迟擦除
            SWP_ASYNCWINDOWPOS = 0x4000// 异步更新窗口
        }

        private const uint GW_OWNER = 4;
        private const uint GW_HWNDNEXT = 2;

        /// <summary>
        /// Field order Left, Top, Right, Bottom follows the native RECT layout that GetWindowRect
        /// fills.
        /// </summary>
        struct RECT
        {
            public int Left;      // 左边界坐标
            public int Top;        // 上边界坐标
            public int Right;     // 右边界坐标
            public int Bottom;    // 下边界坐标
        }
    }
}
