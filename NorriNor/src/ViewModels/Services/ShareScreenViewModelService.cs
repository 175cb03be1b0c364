/*
 * Handles the wireless screen-share window. Loaded fills the number box and a de-duplicated
 * drop-down history of "Wireless" call records; typing and the toggle button filter that history.
 * ShareScreen checks the name and number, starts the share through CallingInfoService, and hides
 * this window in favour of the share-selection window. On failure, WirelessShareError turns the
 * reason code into localized text. It shows the text on this window if the window still exists, or
 * as a fade tip on the main view. The error text here hides after two seconds through the timer
 * that Loaded creates, so Loaded must run before such an error appears.
 */
using CallService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using XmppService.EventAggregator;

namespace NorriNor.ViewModels.Services
{
    public class ShareScreenViewModelService
    {
        public static void MouseLeftButtonDown()
        {
            WindowOprHelper.MoveWindow("ShareScreenWindow");
        }

        public static void Loaded()
        {
            ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
            CallRecordItemModel record = CallRecordDPLService.GetLastRecord("Wireless");
            // The last wireless record's number pre-fills the box; without one, the box starts
            // empty.
            if (record != null && record?.Number != null)
                vm.MeetingNum = record.Number;
            else vm.MeetingNum = "";
            vm.CallRecordList.Clear();
            vm.ErrtipVisibility = Visibility.Collapsed;
            List<CallRecordItemModel> allRecordList = CallRecordDPLService.GetRecordsByType("Wireless");
            // A fixed suffix in record names is swapped for the localized default room name. The
            // list is then cut to the first record for each number, compared with spaces removed,
            // so "123 456" and "123456" appear once.
            allRecordList.ForEach(x => x.Name = x.Name.Replace("的云会议", ResourceHelper.LoadLanFromKey("Conference_DefaultRoomName")));
            //去重
            vm.CallRecordList = allRecordList.Where((x, i) => allRecordList.FindIndex(z => x.Number.Replace(" ", "") == z.Number.Replace(" ", "")) == i).ToObservableCollection();
            // The camera and microphone join options are reset to off on each load.
            vm.OpenCamJoin = false;
            vm.OpenMicJoin = false;
            // The drop-down first shows only entries whose number equals the pre-filled one
            // exactly, spaces included. With no last record, it shows the whole history.
            if (record != null && record?.Number != null)
                vm.DisplayCallRec = vm.CallRecordList.Where(r => { return r.Number == record.Number; }).ToObservableCollection();
            else vm.DisplayCallRec = vm.CallRecordList;
            vm.TogIsChecked = false;

            // A new two-second timer is made on each load. WirelessShareError starts it, and its
            // tick hides the error text.
            vm.timer = new DispatcherTimer();
            vm.timer.Tick += new EventHandler(ShareErrorTip_Tick);
            vm.timer.Interval = new TimeSpan(0, 0, 2);
        }

        public static void Close()
        {
            WindowOprHelper.CloseWindow("ShareScreenWindow");
        }

        public static void ShareScreen()
        {
            ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
            vm.TogIsChecked = false;
            // The nickname is checked first, so an empty name is reported even when the number is
            // empty too.
            if (string.IsNullOrEmpty(vm.MeetingNickName.Trim()))
            {
                vm.TogIsChecked = false;
                vm.ErrTip = ResourceHelper.LoadLanFromKey("JoinRoomView_YourNameNullTip");
                vm.ErrtipVisibility = Visibility.Visible;
                return;
            }

            // A typed number takes precedence; the selected record is used only when the box is
            // empty.
            if (string.IsNullOrEmpty(vm.MeetingNum))
            {
                if (vm.SelecteRec == null)
                {
                    vm.ErrTip = ResourceHelper.LoadLanFromKey("JoinRoomView_ConfNumNullTip");
                    vm.ErrtipVisibility = Visibility.Visible;
                    return;
                }
                // Spaces are stripped from the number, and the mic and camera flags are passed as
                // the negation of the join options.
                CallingInfoService.Share(vm.SelecteRec.Number.Replace(" ", ""), "", !vm.OpenMicJoin, !vm.OpenCamJoin);
            }
            else
            {
                CallingInfoService.Share(vm.MeetingNum.Replace(" ", ""), "", !vm.OpenMicJoin, !vm.OpenCamJoin);
            }

            // The window is hidden, not closed, so WirelessShareError can still find it with
            // IsExist and show the error on it.
            vm.SelecteRec = null;
            WindowOprHelper.HideWindow("ShareScreenWindow");
            WindowOprHelper.CreateWindow("SelectShareView");

        }

        public static void SelectionChanged(CallRecordItemModel model)
        {
            ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
            // A picked record replaces the box text with its number minus spaces. The drop-down
            // closes and the error tip hides either way.
            if (model != null)
                vm.MeetingNum = model.Number.Replace(" ", "");
            vm.TogIsChecked = false;
            vm.ErrtipVisibility = Visibility.Collapsed;
        }

        public static void TbxTextChanged()
        {
            ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
            // An empty box shows the full history.
            if (string.IsNullOrEmpty(vm.MeetingNum))
            {
                vm.DisplayCallRec = vm.CallRecordList;
            }
            else
            {
                // Keeps records whose space-free number or whose name contains the typed text. For
                // example, typing 12 against numbers 123 and 124 keeps both and opens the
                // drop-down.
                vm.DisplayCallRec = vm.CallRecordList.Where
                               (x => x.Number.Replace(" ", "").Contains(vm.MeetingNum) || x.Name.Contains(vm.MeetingNum))
                                .ToObservableCollection();
                if (vm.DisplayCallRec.Count <= 0)
                {
                    vm.TogIsChecked = false;
                    return;
                }
                // A single exact match leaves the drop-down as it is, since the box already holds
                // that number. Any other non-empty result opens it.
                if ((vm.DisplayCallRec[0].Number == vm.MeetingNum) && (vm.DisplayCallRec.Count == 1))
                {
                    return;
                }
                {
                    vm.TogIsChecked = true;
                }
            }
        }

        public static void MouseDown()
        {
            ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
            vm.TogIsChecked = false;
        }

        public static void ClearMeetingNumText()
        {
            ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
            vm.MeetingNum = "";
        }
        public static void DeleteRecord()
        {
            // The in-memory lists are cleared before the stored records are deleted, so the
            // drop-down empties at once.
            ViewModelLocator.GetInstance().ShareScreenVM.TogIsChecked = false;
            ViewModelLocator.GetInstance().ShareScreenVM.DisplayCallRec.Clear();
            ViewModelLocator.GetInstance().ShareScreenVM.CallRecordList.Clear();
            // Deletes this user's "Wireless" records for the current server.
            CallRecordDPLService.DeleteCallRecord(UserInfoDPLService.GetCurrentInfoModel().Number, SoftwareInfoModel.Instance.GetSysConfigUrl, "Wireless");
        }

        public static void ToggleBtnClick(object obj)
        {
            ToggleButton tbtn = obj as ToggleButton;
            if (tbtn == null) return;
            ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
            // Checking the toggle always shows the full history, dropping any typed filter;
            // unchecking changes nothing.
            if (tbtn.IsChecked.Value)
            {
                vm.DisplayCallRec = vm.CallRecordList;
            }
        }

        public static void WirelessShareError(string reason, string tag, bool IsP2P)
        {
            // The share-selection window is closed first, whatever the reason.
            SelectShareViewModleService.WinClose();
            string strErr = string.Empty;
            switch (reason)
            {
                case "notAllowPS":
                    strErr = ResourceHelper.LoadLanFromKey("SelectShareView_NotAllowShare");
                    break;
                case "joinLock":
                    strErr = ResourceHelper.LoadLanFromKey("SelectShareView_ShareScreenJoinLock");
                    break;
                case "roomNotExists":
                    // For a missing room, the point-to-point text differs from the room text.
                    strErr = IsP2P ? ResourceHelper.LoadLanFromKey("SelectShareView_NotShareScreen") : ResourceHelper.LoadLanFromKey("JoinErr_RoomNoExist");
                    break;
                case "serverError":
                    strErr = ResourceHelper.LoadLanFromKey("SelectShareView_ShareRoomServerError");
                    break;
                case "acceptByOther":
                    strErr = ResourceHelper.LoadLanFromKey("JoinErr_OtherDeviceListen");
                    break;
                case "roomExpired":
                    strErr = ResourceHelper.LoadLanFromKey("JoinErr_RoomExpired");
                    break;
                case "roomUserFull":
                    strErr = ResourceHelper.LoadLanFromKey("JoinErr_RoomFullTip");
                    break;
                case "call":
                    strErr = ResourceHelper.LoadLanFromKey("CallingView_UserCalling");
                    break;
                case "device_busy":
                    strErr = ResourceHelper.LoadLanFromKey("CallingView_DeviceBusy");
                    break;
                case "offline":
                    strErr = ResourceHelper.LoadLanFromKey("CallingView_UserOutLine");
                    break;
                case "upgrade":
                    strErr = ResourceHelper.LoadLanFromKey("CallingView_UserUpdateing");
                    break;
                case "version_mismatch":
                    // The tag picks between the Up and Down texts, each with a point-to-point and
                    // a room variant. Any other tag falls back to the not-allowed text, as the
                    // default case does.
                    if (tag == "Up")
                        strErr = IsP2P ? ResourceHelper.LoadLanFromKey("P2P_DiffVersionUp") : ResourceHelper.LoadLanFromKey("JoinErr_JoinErr_RoomExpiredUp");
                    else if (tag == "Down")
                        strErr = IsP2P ? ResourceHelper.LoadLanFromKey("P2P_DiffVersionDown") : ResourceHelper.LoadLanFromKey("JoinErr_JoinErr_RoomExpiredDown");
                    else strErr = ResourceHelper.LoadLanFromKey("SelectShareView_NotAllowShare");
                    break;
                default:
                    strErr = ResourceHelper.LoadLanFromKey("SelectShareView_NotAllowShare");
                    break;
            }
            // If ShareScreen only hid the share window, it is shown again with the error.
            // Otherwise the main view gets a fade tip and is activated.
            if (WindowOprHelper.IsExist("ShareScreenWindow"))
            {
                WindowOprHelper.ShowWindow("ShareScreenWindow");
                ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
                vm.ShareScreenErrTextVisibility = true;
                vm.ShareScreenErrText = strErr;

                // Stopping before starting resets the count, so each new error stays visible for a
                // full two seconds.
                vm.timer.Stop();
                vm.timer.Start();
            }
            else
            {
                MainViewModel mvm = ViewModelLocator.GetInstance().MainVM;
                mvm.FadeTipText = strErr;
                mvm.FadeTipVisibility = Visibility.Visible;
                WindowOprHelper.ActivateWindow("MainView");
            }
        }

        private static void ShareErrorTip_Tick(object sender, EventArgs args)
        {
            ShareScreenViewModel vm = ViewModelLocator.GetInstance().ShareScreenVM;
            // Stopping inside the tick makes the timer fire once per start.
            vm.timer.Stop();
            vm.ShareScreenErrTextVisibility = false;
        }
    }
}
