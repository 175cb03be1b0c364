/*
 * Drives the conference-invite window by working on the view model that ViewModelLocator returns
 * for ConfInviteVM. Loaded resets that view model and then fills it: current participants (or both
 * parties of a point-to-point call), call records, local contacts, meeting details and a share
 * link. The add methods move an entry from call records, contacts or typed input into
 * RoomInviteNumbers after a duplicate check and a size check. DeleteInvite returns an entry to its
 * source list according to its AddInviteEnum origin. OK and Closed both close the window, and only
 * OK sets IsOK. CopyLink and Timer_Tick share one timer that hides the copy notice after two
 * seconds.
 */
using MToolkit.Log;
using NorriNor.Consts;
using NorriNor.Controls.Base;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Properties;
using NorriNor.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;

namespace NorriNor.ViewModels.Services
{
    public class ConferenceInviteViewModelService
    {
        /// <summary>
        /// Shared by CopyLink and Timer_Tick, and null whenever no copy notice is pending.
        /// </summary>
        private static DispatcherTimer timer;
        public static void Loaded()
        {
            try
            {

                VideoViewModel vm = ViewModelLocator.GetInstance().VideoVM;
                ConferenceInviteViewModel confInviteVM = ViewModelLocator.GetInstance().ConfInviteVM;
                // Clears anything an earlier opening left in the view model before the lists are
                // refilled below.
                confInviteVM.CallingOutBtnEnabled = false;
                confInviteVM.IsOK = false;
                confInviteVM.InputNumber = "";
                confInviteVM.ContactCollection.Clear();
                confInviteVM.CallRecordList.Clear();
                // Creates the collection when it is missing so that the Clear and Add calls that
                // follow have something to act on.
                if (confInviteVM.RoomInviteNumbers == null)
                {
                    confInviteVM.RoomInviteNumbers = new System.Collections.ObjectModel.ObservableCollection<RoomInviteModel>();
                }
                confInviteVM.RoomInviteNumbers.Clear();

                // A point-to-point call gets exactly two IsOrignal entries, the user's own account
                // and the other party, named through GetNameByNumber.
                if (CallingInfoService.IsP2P())
                {
                    confInviteVM.RoomInviteNumbers.Add(new RoomInviteModel() { Name = GetNameByNumber(UserInfoDPLService.UserAccount.Number), Number = UserInfoDPLService.UserAccount.Number, IsOrignal = true });
                    confInviteVM.RoomInviteNumbers.Add(new RoomInviteModel() { Name = GetNameByNumber(CallingInfoService.GetNumber()), Number = CallingInfoService.GetNumber(), IsOrignal = true });
                }
                else //会议邀请是否显示数据
                {
                    foreach (var item in vm.MemberShowInfo)
                    {
                        string number = item.Number;
                        string nickname = item.NickName;
                        var contact = ContactPoolModel.GetInstance().GetContactByNumber(number, true);
                        // Only participants that resolve to a contact are listed, and the entry
                        // stores contact.MzNumber rather than item.Number.
                        if (contact != null)
                        {
                            // The limit check shows its notice on every hit, so each participant
                            // left after the list passes 100 entries brings up the dialog again.
                            if (LimitRoomInviteCount(confInviteVM.RoomInviteNumbers, confInviteVM))
                                continue;
                            //屏幕共享人员不加入会议
                            if (item.Number.StartsWith("109")) continue;
                            // Removes the localized screen-share marker from the nickname, with
                            // zh-cn using one resource key and every other language another.
                            if (item.IsScreen)
                            {
                                if (SoftwareInfoModel.Instance.Language == "zh-cn")
                                {
                                    nickname = item.NickName.Replace(ResourceHelper.LoadLanFromKey("VideoView_ScreenShare"), "");
                                }
                                else
                                {
                                    nickname = item.NickName.Replace(ResourceHelper.LoadLanFromKey("VideoView_ScreenShare1"), "");
                                }
                            }
                            confInviteVM.RoomInviteNumbers.Add(new RoomInviteModel() { Name = nickname, Number = contact.MzNumber, IsOrignal = true });
                        }
                    }
                    // Call records are filled only outside point-to-point calls, so a
                    // point-to-point call keeps the empty list cleared above.
                    List<CallRecordItemModel> callRecords = CallRecordDPLService.GetRecordsByType("VideoCall");
                    confInviteVM.CallRecordList = callRecords.ToObservableCollection().Clone();
                }

                //通讯录
                var b = ViewModelLocator.GetInstance().MainVM.BindingContact;
                foreach (var contacts in b)
                {
                    // Copies only the groups whose name contains either label, taking just
                    // MzNumber and Name into new items.
                    if (contacts.Name.Contains("本地通讯录") || contacts.Name.Contains("Local Contacts"))
                    {
                        foreach (var item in contacts.Contactcollection)
                        {
                            confInviteVM.ContactCollection.Add(new ContactItemModel()
                            {
                                MzNumber = item.MzNumber,
                                Name = item.Name
                            });
                        }
                    }
                }
                // The count is kept as a string for display.
                confInviteVM.HasSelectedCount = confInviteVM.RoomInviteNumbers.Count.ToString();
                confInviteVM.UserName = UserInfoDPLService.GetCurrentInfoModel().NickName;

                string roomNumber = vm.RoomInfo.RoomId;
                // Falls back to RoomName when RoomTheme is null or empty.
                confInviteVM.MeetingTheme = string.IsNullOrEmpty(vm.RoomTheme) ? vm.RoomInfo.RoomName : vm.RoomTheme;
                confInviteVM.MeetingNumber = roomNumber;
                string pwd = vm.RoomInfo.PWD;
                // The display field gets a localized no-password text, while the link below
                // receives the raw pwd, which may be empty.
                confInviteVM.MeetingPwd = string.IsNullOrEmpty(pwd) ? ResourceHelper.LoadLanFromKey("Common_NoPassword") : pwd;
                var timeZone = NodaTime.DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
                // The system default time zone id from NodaTime's Tzdb provider is passed along
                // with the theme, number and invite text.
                var linkStr = NorriNor.Services.RendaLia.GetShareLink(CommonKey.ShareCodeApply, confInviteVM.MeetingTheme,
                         confInviteVM.MeetingNumber, pwd, "", "", confInviteVM.UserName + ResourceHelper.LoadLanFromKey("Conference_InviteText"), timeZone);
                // When no link comes back, LinkAddress is not reassigned and keeps whatever value
                // it already had.
                if (!string.IsNullOrEmpty(linkStr))
                {
                    confInviteVM.LinkAddress = CommonKey.ShareAddress + linkStr;
                }
            }
            catch (Exception err)
            {
                // Any failure is only logged, and every field after the failing step stays unset.
                LogHelper.LogError("Load InviteView Err" + err.Message);
            }
        }
        private static void UnitEvent()
        {

        }
        /// <summary>
        /// 通过号码获取名称
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private static string GetNameByNumber(string number)
        {
            var contact = ContactPoolModel.GetInstance().GetContactByNumber(number, true);
            // Falls back to a localized unknown label when no contact matches.
            if (contact != null) return contact.Name;
            else return ResourceHelper.LoadLanFromKey("Common_Unknown");
        }
        /// <summary>
        /// 关闭页面
        /// </summary>
        public static void Closed()
        {
            UnitEvent();
            // Leaves IsOK false as set by Loaded, which is how this differs from OK.
            WindowOprHelper.CloseWindow("ConferenceInviteView");
        }

        public static void AddInptuToInviteList()
        {
            ConferenceInviteViewModel vm = ViewModelLocator.GetInstance().ConfInviteVM;
            // Input shorter than 10 characters returns at once without clearing it, so a 9-digit
            // entry stays in the box.
            if (string.IsNullOrEmpty(vm.InputNumber) || vm.InputNumber.Length < 10) return;
            // The duplicate test compares Number strings exactly.
            if (!vm.RoomInviteNumbers.Any(o => o.Number == vm.InputNumber))
            {
                if (LimitRoomInviteCount(vm.RoomInviteNumbers, vm))
                    return;
                // NewAdd entries are not original, so the CurrentInviteModel path of DeleteInvite
                // may remove them.
                vm.RoomInviteNumbers.Add(new RoomInviteModel()
                {
                    Name = ResourceHelper.LoadLanFromKey("ConfInviteView_UnKnown"),
                    Number = vm.InputNumber,
                    IsOrignal = false,
                    AddInviteEnum = AddInviteEnum.NewAdd
                });
                vm.CallingOutBtnEnabled = true;
                vm.HasSelectedCount = vm.RoomInviteNumbers.Count.ToString();
            }
            else
            {
                NoticeView nv = new NoticeView(ResourceHelper.LoadLanFromKey("ConfInviteView_ItemHadADD"));
                nv.ShowDialog();
            }
            // Reached after an add or a duplicate notice, but not when the limit check returned
            // early, so in that case the input stays.
            vm.InputNumber = "";
        }

        /// <summary>
        /// 限制群聊人数
        /// </summary>
        /// <param name="RoomInviteNumbers"></param>
        /// <returns></returns>
        internal static bool LimitRoomInviteCount(System.Collections.ObjectModel.ObservableCollection<RoomInviteModel> RoomInviteNumbers, ConferenceInviteViewModel vm)
        {

            // True only once the list already holds more than 100 entries: with exactly 100 it
            // returns false and the caller's add makes 101.
            if (RoomInviteNumbers.Count > 100)
            {
                NoticeView nv = new NoticeView(ResourceHelper.LoadLanFromKey("ConfInviteView_MerberLimit"));
                nv.ShowDialog();
                return true;
            }

            return false;

        }

        /// <summary>
        /// 发起邀请
        /// </summary>
        public static void OK()
        {
            ConferenceInviteViewModel vm = ViewModelLocator.GetInstance().ConfInviteVM;
            // Set before closing so that IsOK marks a confirmed invite, unlike Closed.
            vm.IsOK = true;
            UnitEvent();
            WindowOprHelper.CloseWindow("ConferenceInviteView");

        }
        /// <summary>
        /// 邀请框内容修改
        /// </summary>
        public static void InvitTextChanged()
        {
            ConferenceInviteViewModel vm = ViewModelLocator.GetInstance().ConfInviteVM;
            // Digits only: "123" enables the add button, while an empty string or "12a" disables
            // it.
            bool b = Regex.IsMatch(vm.InputNumber, @"^\d+$");
            if (b)
            {
                vm.AddInviteBtnEnabled = true;
            }
            else
            {
                vm.AddInviteBtnEnabled = false;
            }
            // Filters ContactCollection against the current input on every change.
            ContactPoolModel.GetInstance().Search(vm.InputNumber.ToString(), vm.ContactCollection);
        }
        public static void DeleteInvite(object j)
        {
            RoomInviteModel selectMemberModel = j as RoomInviteModel;
            // Always passes a number, so the CurrentInviteModel branch below runs only when that
            // number is null or empty.
            DeleteInvite(selectMemberModel.Number);
        }
        private static void DeleteInvite(string number = "")
        {
            ConferenceInviteViewModel vm = ViewModelLocator.GetInstance().ConfInviteVM;
            if (vm == null) return;
            RoomInviteModel member;
            // With no number, the selected entry is used and original members are refused; the
            // by-number path does not check IsOrignal.
            if (string.IsNullOrEmpty(number) && vm.CurrentInviteModel != null)
            {
                member = vm.CurrentInviteModel;
                if (member.IsOrignal) return;
            }
            else
            {
                member = vm.RoomInviteNumbers.FirstOrDefault(o => o.Number == number);
            }
            // Puts the entry back into its source list: call records are fetched again from the
            // service by number, contacts are taken from the pool, and NewAdd entries go back
            // nowhere.
            if (member.AddInviteEnum == AddInviteEnum.FromCallRecord)
            {
                vm.CallRecordList.Add(CallRecordDPLService.GetRecordsByType("VideoCall").FirstOrDefault(x => x.Number == number));

            }
            else if (member.AddInviteEnum == AddInviteEnum.FromContact)
            {
                vm.ContactCollection.Add(ContactPoolModel.GetInstance().GetContactByNumber(member.Number, true));
            }
            vm.RoomInviteNumbers.Remove(member);

            // Calling out is disabled once only original entries remain.
            if (!vm.RoomInviteNumbers.Any(o => o.AddInviteEnum == AddInviteEnum.FromCallRecord
                                        || o.AddInviteEnum == AddInviteEnum.FromContact
                                         || o.AddInviteEnum == AddInviteEnum.NewAdd))
                vm.CallingOutBtnEnabled = false;
            vm.HasSelectedCount = vm.RoomInviteNumbers.Count.ToString();
        }
        public static void AddCallRecordToInvite(object j)
        {
            ConferenceInviteViewModel vm = ViewModelLocator.GetInstance().ConfInviteVM;
            CallRecordItemModel member = j as CallRecordItemModel;
            // Duplicate numbers bring up a notice and leave both lists unchanged.
            if (vm.RoomInviteNumbers.Any(o => o.Number == member.Number))
            {
                NoticeView nv = new NoticeView(ResourceHelper.LoadLanFromKey("ConfInviteView_ItemHadADD"));
                nv.ShowDialog();
                return;
            }
            // Like the contact path, this add checks the group-size limit before the record is
            // removed, and updates HasSelectedCount.
            if (LimitRoomInviteCount(vm.RoomInviteNumbers, vm))
                return;
            vm.CallRecordList.Remove(member);
            vm.RoomInviteNumbers.Add(new RoomInviteModel()
            {
                Name = member.Name,
                Number = member.Number,
                AddInviteEnum = AddInviteEnum.FromCallRecord,
            });
            // Any added entry enables calling out.
            vm.CallingOutBtnEnabled = true;
            vm.HasSelectedCount = vm.RoomInviteNumbers.Count.ToString();
        }
        public static void AddContactToInvite(object j)
        {
            ContactItemModel contactItem = j as ContactItemModel;
            ContactToInvite(contactItem.MzNumber);
        }
        private static void ContactToInvite(string number = "")
        {
            ContactItemModel contact;
            ConferenceInviteViewModel vm = ViewModelLocator.GetInstance().ConfInviteVM;
            if (vm == null) return;
            // Falls back to the selected contact when no number is given.
            if (string.IsNullOrEmpty(number) && vm.CurrentConatct != null)
            {
                contact = vm.CurrentConatct;
            }
            else
            {
                contact = vm.ContactCollection.FirstOrDefault(o => o.MzNumber == number);
            }
            if (vm.RoomInviteNumbers.Any(o => o.Number == contact.MzNumber))
            {
                NoticeView nv = new NoticeView(ResourceHelper.LoadLanFromKey("ConfInviteView_ItemHadADD"));
                nv.ShowDialog();
                return;
            }
            if (!LimitRoomInviteCount(vm.RoomInviteNumbers, vm))
            {
                // The removal looks up the number argument, while the added entry uses
                // contact.MzNumber.
                vm.ContactCollection.Remove(vm.ContactCollection.FirstOrDefault(p => p.MzNumber == number));
                vm.RoomInviteNumbers.Add(new RoomInviteModel()
                {
                    Name = contact.Name,
                    Number = contact.MzNumber,
                    IsOrignal = false,
                    AddInviteEnum = AddInviteEnum.FromContact
                });
                vm.CallingOutBtnEnabled = true;
                vm.HasSelectedCount = vm.RoomInviteNumbers.Count.ToString();
            }


        }

        /// <summary>
        /// 鼠标拖动
        /// </summary>
        public static void MouseLeftButtonDown()
        {
            WindowOprHelper.MoveWindow("ConferenceInviteView");
        }
        public static void CopyLink()
        {
            // Stopping the old timer before making a new one makes repeated copies restart the
            // two-second window rather than stacking ticks.
            timer?.Stop();
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 2);
            timer.Tick += Timer_Tick;
            ConferenceInviteViewModel vm = ViewModelLocator.GetInstance().ConfInviteVM;
            try
            {


                // Builds the invitation as lines separated by CRLF: invite text, theme, link,
                // spaced meeting number, password, then the download address.
                Clipboard.SetText(vm.UserName + ResourceHelper.LoadLanFromKey("Conference_InviteText")
                                + "\r\n"
                                + ResourceHelper.LoadLanFromKey("Conference_ThemeTip") + vm.MeetingTheme
                                + "\r\n\r\n"
                                + ResourceHelper.LoadLanFromKey("Conference_LinkJoinRoom")
                                + "\r\n" + vm.LinkAddress
                                + "\r\n\r\n"
                                + ResourceHelper.LoadLanFromKey("Conference_Number") + MainViewModelService.SetNumberSpacing(vm.MeetingNumber)
                                + "\r\n"
                                + ResourceHelper.LoadLanFromKey("Conference_Password") + vm.MeetingPwd
                                + "\r\n\r\n" + ResourceHelper.LoadLanFromKey("Common_DownLoadAddress")
                                + "\r\n" + ResourceHelper.LoadLanFromKey("Common_DownLoadWebAddress"));

                vm.CopysucVisibility = Visibility.Visible;
            }
            catch (Exception err)
            {
                // Only a COMException with this exact error code still shows the success notice;
                // any other failure is swallowed with no notice.
                if (err is System.Runtime.InteropServices.COMException el)
                {
                    if (el.ErrorCode == -2147221040)
                    {
                        vm.CopysucVisibility = Visibility.Visible;
                    }
                }
            }
            // Started even after a failed copy, so the tick hides the notice either way.
            timer.Start();
        }
        private static void Timer_Tick(object sender, EventArgs e)
        {
            var mw = ViewModelLocator.GetInstance().ConfInviteVM;
            if (mw == null) return;
            // Hides the notice, then stops and drops the timer so the next CopyLink starts from a
            // fresh one.
            mw.CopysucVisibility = Visibility.Collapsed;
            timer.Stop();
            timer = null;
        }
    }
}
