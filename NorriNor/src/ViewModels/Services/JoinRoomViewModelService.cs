/*
 * Backs the join-meeting window: it fills the meeting-number box and the history drop-down from
 * stored conference call records, filters that list as the number is typed, and starts a join.
 * CallRecordList holds every loaded record, and DisplayCallRec holds what the drop-down shows;
 * each handler either points DisplayCallRec at the full list or builds a filtered copy.
 * TogIsChecked opens and closes the drop-down, and most handlers close it. A successful JoinRoom
 * opens the joining window as an owned window of this one.
 */
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.Views;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CallService;

namespace NorriNor.ViewModels.Services
{
    public class JoinRoomViewModelService
    {
        public static void Loaded()
        {
            var vm = ViewModelLocator.GetInstance().JoinRoomVM;
            // Every load starts with camera and microphone switched off.
            vm.OpenCamJoin = false;
            vm.OpenMicJoin = false;
            var rec = CallRecordDPLService.GetLastRecord("Conference");
            if (rec != null && rec?.Number != null) vm.MeetingNum = rec.Number;
            else vm.MeetingNum = "";

            vm.ErrtipVisibility = Visibility.Collapsed;
            var source = CallRecordDPLService.GetRecordsByType("Conference");
            // Spaces are removed from each stored number so it matches the space-free numbers used
            // for joining and filtering; a fixed suffix in each name is replaced with the
            // localized default room name.
            source.ForEach(x =>
            {
                x.Number = x.Number.Replace(" ", "");
                x.Name = x.Name.Replace("的云会议", ResourceHelper.LoadLanFromKey("Conference_DefaultRoomName"));
            });
            vm.CallRecordList = CollectionUtils.ToObservableCollection(source);
            // When there is a last record, the list starts narrowed to the records with that same
            // number; otherwise it shows all records.
            if (rec != null && rec?.Number != null) vm.DisplayCallRec = CollectionUtils.ToObservableCollection(vm.CallRecordList.Where(r => r.Number == rec.Number));
            else vm.DisplayCallRec = vm.CallRecordList;
            vm.TogIsChecked = false;
        }
        public static void Close()
        {
            WindowOprHelper.CloseWindow("JoinRoomView");
        }
      

        public static void JoinRoom()
        {
            var vm = ViewModelLocator.GetInstance().JoinRoomVM;
            vm.TogIsChecked = false;
            // The nickname is checked before the meeting number, so only the first missing field
            // is reported.
            if (string.IsNullOrEmpty(vm.MeetingNickName.Trim()))
            {
                vm.TogIsChecked = false;
                vm.ErrTip = ResourceHelper.LoadLanFromKey("JoinRoomView_YourNameNullTip"); ;
                vm.ErrtipVisibility = Visibility.Visible;
            }
            else if (string.IsNullOrEmpty(vm.MeetingNum.Trim()))
            {
                vm.TogIsChecked = false;
                vm.ErrTip = ResourceHelper.LoadLanFromKey("JoinRoomView_ConfNumNullTip");
                vm.ErrtipVisibility = Visibility.Visible;
            }
            else
            {
                UserInfoDPLService.GetCurrentInfoModel().ConfNickName = vm.MeetingNickName;
                // Spaces are stripped from the number before joining; CallingInfoService gets the
                // mic and camera choices as they are, while ConferenceService gets their
                // negations.
                CallingInfoService.JoinRoom(vm.MeetingNum.Replace(" ", ""), string.Empty, vm.OpenMicJoin, vm.OpenCamJoin, false);
                vm.SelecteRec = null;
                ConferenceService.JoinRoom(vm.MeetingNum.Replace(" ", ""), "", UserInfoDPLService.GetCurrentInfoModel().ConfNickName,
                                            UserInfoDPLService.GetCurrentInfoModel().IconPath, !vm.OpenMicJoin, !vm.OpenCamJoin, false, false, false, false);
                ViewModelLocator.GetInstance().JoiningRoomVm.JoinTip= ResourceHelper.LoadLanFromKey("JoiningRoomView_Joining");
                 WindowOprHelper.CreateDialogWindowWithOwner("JoiningRoomView", "JoinRoomView");
            }
        }
        public static void SelectionChanged(CallRecordItemModel model)
        {
            var vm = ViewModelLocator.GetInstance().JoinRoomVM;
            if (model != null) vm.MeetingNum = model.Number.Replace(" ","");
            vm.TogIsChecked = false;
            vm.ErrtipVisibility = Visibility.Collapsed;
        }
        /// <summary>
        /// 会议号输入框文本改变
        /// </summary>
        public static void TbxTextChanged()
        {
            var vm = ViewModelLocator.GetInstance().JoinRoomVM;
            if (string.IsNullOrEmpty(vm.MeetingNum))
            {
                vm.DisplayCallRec = vm.CallRecordList;
            }
            else
            {
                // A record matches when its space-free number or its name contains the typed text;
                // for example, typing 123 matches a record numbered "123 456".
                vm.DisplayCallRec = CollectionUtils.ToObservableCollection(vm.CallRecordList.Where(x => x.Number.Replace(" ", "").Contains(vm.MeetingNum) || x.Name.Contains(vm.MeetingNum)));
                // No match closes the drop-down, a single record equal to the typed number leaves
                // it as it is, and any other result opens it.
                if (vm.DisplayCallRec.Count <= 0)
                {
                    vm.TogIsChecked = false;
                }
                else if (vm.DisplayCallRec[0].Number == vm.MeetingNum && vm.DisplayCallRec.Count == 1)
                {
                    
                }
                else
                {
                    vm.TogIsChecked = true;
                }
            }
        }
        /// <summary>
        /// 鼠标左键弹起
        /// </summary>
        public static void MouseDown()
        {
            var vm = ViewModelLocator.GetInstance().JoinRoomVM;
            vm.TogIsChecked = false;
        }
        public static void ClearMeetingNumText()
        {
            var vm = ViewModelLocator.GetInstance().JoinRoomVM;
            vm.MeetingNum = "";
        }
        /// <summary>
        /// 删除会议记录
        /// </summary>
        public static void DeleteRecord()
        {
            var jvm = ViewModelLocator.GetInstance().JoinRoomVM;
            jvm.TogIsChecked = false;
            // Both in-memory lists are cleared, then the stored conference records for the current
            // user number and the configured server are deleted.
            jvm.DisplayCallRec.Clear();
            jvm.CallRecordList.Clear();
            CallRecordDPLService.DeleteCallRecord(UserInfoDPLService.GetCurrentInfoModel().Number, SoftwareInfoModel.Instance.GetSysConfigUrl, "Conference");
        }
        /// <summary>
        /// 切换按钮被按下时改变记录框的显示
        /// </summary>
        /// <param name="obj"></param>
        public static void ToggleBtnClick(object obj)
        {
            var b = obj as System.Windows.Controls.Primitives.ToggleButton;
            // A sender that is not a ToggleButton is ignored.
            if (b == null)
            {
                return;
            }
            var vm = ViewModelLocator.GetInstance().JoinRoomVM;
            // Only checking the button resets the drop-down to the full list; unchecking leaves
            // the displayed records as they are.
            if (b.IsChecked.Value)
            {
                vm.DisplayCallRec = vm.CallRecordList;
            }
        }
    }
}
