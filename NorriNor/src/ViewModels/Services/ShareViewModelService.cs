/*
 * Static handlers for the screen-share window. They disable the video list in a point-to-point
 * call, launch a separate drawing program, pass the current share options to a new
 * source-selection window, and pause or resume the share through CallService.ShareScreenService.
 * ContinueShare works on the window stored in SelectShareVm.SelectWindow by an earlier selection.
 */
using CallService;
using System;
using System.Diagnostics;
using System.Linq;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Services;

namespace NorriNor.ViewModels.Services {
    internal class ShareViewModelService {

        public static void Loaded() {
            if (CallingInfoService.IsNeedRoomInfo) {
            }

            if (CallingInfoService.IsP2P()) {
                var vm = ViewModelLocator.GetInstance().VideoVM;
                vm.VideoListBoxIsEnabled = false;
            }
        }

        public static void Panit() {
            var p = new Process();
            try {
                var process = Process.GetProcessesByName("InkCanvasPaint");
                //有运行过的进程则结束返回
                if (process.Count() > 0) return;
                // Runs InkCanvasPaint.exe from the application's base directory, maximized. Close
                // releases only this Process object's resources and leaves the program running,
                // and any failure to launch is swallowed by the catch.
                p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "InkCanvasPaint.exe";
                p.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.Start();
                p.Close();
            } catch (Exception) {
                p.Close();
            }
        }

        public static void NewShare() {
            var vm = ViewModelLocator.GetInstance().ShareVM;
            // The sound and smoothness choices are copied into the selection view model before
            // that window is created.
            ViewModelLocator.GetInstance().SelectShareVm.CollectPcSound = vm.IsCollectPcSound;
            ViewModelLocator.GetInstance().SelectShareVm.VideoSmoothnessFrist = vm.IsVideoFrist;
            WindowOprHelper.CreateWindow("SelectShareView");
        }

        public static void PauseShare() {
            //对端机暂停分享
            CallService.ShareScreenService.PauseScreen();
        }

        public static void SendScreen() {
        }

        public static void ContinueShare() {
            // Brings the previously selected source window back into view, waits 200 ms, switches
            // to it, and only then restores the share.
            var handle = ViewModelLocator.GetInstance().SelectShareVm.SelectWindow.Handle;
            User32Helper.ShowWindow(handle, 8);
            System.Threading.Thread.Sleep(200);
            User32Helper.SwitchToThisWindow(handle, true);

            CallService.ShareScreenService.RestoreScreen();
        }

        public static void StartDropCloseCheck() {
            var vm = ViewModelLocator.GetInstance().ShareVM;
            vm.StartDropCloseCheck();
        }
    }
}
