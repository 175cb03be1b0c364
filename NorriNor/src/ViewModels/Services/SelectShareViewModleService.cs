using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;

namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// The share picker (SelectShareView): it lists the screens and the windows that can be
    /// shared and starts the share of the one picked, in the call under way (the camera gives way
    /// to the screen) or, from the main window, to the number CallingInfoService holds.
    /// </summary>
    public static class SelectShareViewModleService
    {
        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// A share was started from this opening of the picker.
        /// </summary>
        private static bool shareStarted;

        /// <summary>
        /// Lists every screen (by its device name, with no window) and then every visible titled
        /// window of the other programs.
        /// </summary>
        public static void WinLoaded(EventCommandParameter param)
        {
            var vm = ViewModelLocator.GetInstance().SelectShareVm;
            shareStarted = false;
            vm.Win = param?.Sender as Window;
            vm.SelectWindow = null;
            vm.AllWindows.Clear();
            foreach (var screen in System.Windows.Forms.Screen.AllScreens)
            {
                vm.AllWindows.Add(new WindowModel { Handle = IntPtr.Zero, TitleText = screen.DeviceName });
            }
            int ownProcess = Process.GetCurrentProcess().Id;
            WindowAPIHelper.EnumWindows((hWnd, lParam) =>
            {
                if (!IsWindowVisible(hWnd)) return true;
                WindowAPIHelper.GetWindowThreadProcessId(hWnd, out int processId);
                if (processId == ownProcess) return true;
                var title = new StringBuilder(256);
                WindowAPIHelper.GetWindowText(hWnd, title, title.Capacity);
                if (title.Length > 0)
                    vm.AllWindows.Add(new WindowModel { Handle = hWnd, TitleText = title.ToString() });
                return true;
            }, 0);
        }

        /// <summary>
        /// Keeps how far the list is scrolled.
        /// </summary>
        public static void ScrollChanged(EventCommandParameter param)
        {
            if (param?.EventArgs is ScrollChangedEventArgs e)
                ViewModelLocator.GetInstance().SelectShareVm.ScrollHeight = e.VerticalOffset;
        }

        /// <summary>
        /// Shares the window (or screen) picked, given as the parameter or as SelectWindow.
        /// </summary>
        public static void StartShare(EventCommandParameter param)
        {
            var vm = ViewModelLocator.GetInstance().SelectShareVm;
            if (param?.Parameter is WindowModel picked)
                vm.SelectWindow = picked;
            if (vm.SelectWindow == null) return;
            shareStarted = true;
            WinClose();
            string screenName = vm.SelectWindow.Handle == IntPtr.Zero ? vm.SelectWindow.TitleText : "";
            CallingInfoService.SetIsDesktop(vm.SelectWindow.Handle == IntPtr.Zero);
            if (WindowOprHelper.IsExist("ShareView") || WindowOprHelper.IsExist("WirelessShareView"))
            {
                // A share under way moves to the window picked, with its bar, frame and whiteboard.
                CallService.ShareScreenService.ChangeShare(vm.SelectWindow.Handle, screenName);
                ShareScreenService.ChangeShareApp(vm.SelectWindow.Handle, screenName);
            }
            else if (WindowOprHelper.IsExist("VideoView"))
            {
                // In a call the result comes back as SelfShareStart, which opens the share bar.
                CallService.ShareScreenService.NewShare(vm.SelectWindow.Handle, vm.CollectPcSound, vm.VideoSmoothnessFrist, screenName);
            }
            else
            {
                // The answer (WirelessShareEventArg) opens the share bar, or tells why not.
                CallService.ShareScreenService.WirelessShare(CallingInfoService.GetNumber(), vm.SelectWindow.Handle,
                    UserInfoDPLService.GetCurrentInfoModel().ConfNickName, vm.CollectPcSound, vm.VideoSmoothnessFrist,
                    screenName, false, "", false, false);
            }
        }

        public static void WinClose()
        {
            WindowOprHelper.CloseWindow("SelectShareView");
        }

        /// <summary>
        /// Closed without a share: the share screen the picker came from shows again.
        /// </summary>
        public static void Closing()
        {
            WindowOprHelper.RemoveWindowInstance("SelectShareView");
            if (!shareStarted)
                WindowOprHelper.ShowWindow("ShareScreenWindow");
        }
    }
}
