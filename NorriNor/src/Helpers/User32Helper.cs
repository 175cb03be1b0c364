using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Interop;
using MToolkit.Log;

namespace NorriNor.Helpers
{
    /// <summary>
    /// user32 calls on other programs' windows (the shared application, the whiteboard target)
    /// and process helpers.
    /// </summary>
    public class User32Helper
    {
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_NOACTIVATE = 0x0010;
        public const uint SWP_SHOWWINDOW = 0x0040;

        public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// 0x11 (WDA_EXCLUDEFROMCAPTURE) keeps a window out of screen capture.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetWindowDisplayAffinity(IntPtr hWnd, uint dwAffinity);

        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr dest, IntPtr src, int count);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        [DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumWorkingSetSize, IntPtr maximumWorkingSetSize);

        /// <summary>
        /// 激活其它进程的窗口：借用前台窗口线程的输入状态，使SetForegroundWindow生效
        /// </summary>
        public static void ActivateOtherWindow(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
                return;
            uint foreThread = GetWindowThreadProcessId(GetForegroundWindow(), out _);
            uint currentThread = GetCurrentThreadId();
            bool attached = foreThread != currentThread && AttachThreadInput(currentThread, foreThread, true);
            SetForegroundWindow(hWnd);
            if (attached)
                AttachThreadInput(currentThread, foreThread, false);
        }

        /// <summary>
        /// 打开新窗口前检查：一个模态对话框还开着时，不能再打开别的窗口，返回false
        /// </summary>
        public static bool CloseOtherWindow()
        {
            return !ComponentDispatcher.IsThreadModal;
        }

        /// <summary>
        /// 结束指定名称的全部进程
        /// </summary>
        public static void KillProcessByName(string processName)
        {
            foreach (var process in Process.GetProcessesByName(processName))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception e)
                {
                    LogHelper.LogError(e);
                }
            }
        }

        /// <summary>
        /// 释放内存：回收托管内存并缩减进程工作集
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, (IntPtr)(-1), (IntPtr)(-1));
            }
        }
    }
}
