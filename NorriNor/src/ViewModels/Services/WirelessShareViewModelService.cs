/*
 * Handles the wireless-share toolbar. Loaded marks sharing active, clears the sharing text and
 * hides the taskbar join-room entry. Panit starts the bundled InkCanvasPaint program unless one is
 * already running. NewShare passes the sound and smoothness choices to the share-selection view
 * and opens it. PauseShare and ContinueShare toggle IsPause and call the screen-share service;
 * ContinueShare first brings the selected window back. CloseOtherWin kills the paint process and
 * closes the call, share, tip and dialog windows.
 */
using CallService;
using MToolkit.Log;
using System;
using System.Linq;
using System.Windows;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels;

namespace NorriNor.ViewModels.Services
{
    public static class WirelessShareViewModelService
    {
        /// <summary>
        /// Named after the Win32 show command that displays a window without activating it;
        /// ContinueShare passes it to ShowWindow.
        /// </summary>
        const int SW_SHOWNA = 8;

        static bool isSharing;
        public static void Loaded(WirelessShareViewModel viewModel)
        {
            isSharing = true;
            ViewModelLocator.GetInstance().VideoVM.SharingText = "";
            ViewModelLocator.GetInstance().TaskbarIconVM.TaskBarJoinRoomVisibility = Visibility.Collapsed;

        }
        public static void Panit(object obj)
        {
            System.Diagnostics.Process paintProcess = new System.Diagnostics.Process();
            try
            {
                // A running process named InkCanvasPaint stops a second launch; the executable is
                // taken from the application base directory and started maximized.
                System.Diagnostics.Process[] p = System.Diagnostics.Process.GetProcessesByName("InkCanvasPaint");
                if (p.Count() > 0) return;

                paintProcess.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "InkCanvasPaint.exe";
                paintProcess.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                paintProcess.StartInfo.UseShellExecute = true;
                paintProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                paintProcess.Start();
                // Close releases this Process object's resources; the started program keeps
                // running.
                paintProcess.Close();
            }
            catch (Exception)
            {
                // A start failure is swallowed after the Process object is released, so the caller
                // sees nothing.
                paintProcess.Close();
            }

        }

        public static void NewShare(WirelessShareViewModel viewModel)
        {

            ViewModelLocator.GetInstance().SelectShareVm.CollectPcSound = viewModel.IsCollectPcSound;
            ViewModelLocator.GetInstance().SelectShareVm.VideoSmoothnessFrist = viewModel.IsVideoFrist;
            WindowOprHelper.CreateWindow("SelectShareView");
        }

        public static void PauseShare(WirelessShareViewModel viewModel)
        {
            viewModel.IsPause = true;
            CallService.ShareScreenService.PauseScreen();
        }

        public static void ContinueShare(WirelessShareViewModel viewModel)
        {
            viewModel.IsPause = false;

            // The selected window is shown without activation and given 200 ms, then switched to,
            // so it is in front before screen capture resumes; the sleep blocks the calling
            // thread.
            IntPtr owin = ViewModelLocator.GetInstance().SelectShareVm.SelectWindow.Handle;
            User32Helper.ShowWindow(owin, SW_SHOWNA);
            System.Threading.Thread.Sleep(200);
            User32Helper.SwitchToThisWindow(owin, true);
            CallService.ShareScreenService.RestoreScreen();
        }

        public static void CloseOtherWin()
        {
            #region 关闭画笔
            User32Helper.KillProcessByName("InkCanvasPaint");
            #endregion

            #region 关闭通话
            WindowOprHelper.CloseWindow("CallStatusView");

            // The share window is closed only when the locator holds a ShareVM.
            if (ViewModelLocator.GetInstance().ShareVM != null)
                WindowOprHelper.CloseWindow("WirelessShareView");
            #endregion

            // The window list is walked on the UI thread. A window is closed if its Tag text is
            // "OkCancelView" or its Title matches one of the tip or share-selection names below.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                WindowCollection wc = Application.Current.Windows;
                foreach (var item in wc)
                {
                    Window win = item as Window;
                    if (win.Tag != null)
                    {
                        if (win.Tag.ToString() == "OkCancelView")
                        {
                            win.Close();

                        }
                    }

                    if (win.Title == "TipView")
                    {
                        win.Close();

                    }
                    if (win.Title == "NTipView")
                    {
                        win.Close();

                    }
                    if (win.Title == "SelectShareView")
                    {
                        win.Close();
                    }

                    if (win.Title == "RightBottomTipBox")
                    {
                        win.Close();
                    }
                }
            }));
        }

    }
}
