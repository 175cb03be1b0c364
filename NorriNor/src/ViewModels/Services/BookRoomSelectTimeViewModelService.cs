/*
 * Drives the room-booking time picker. It loads every room's half-hour slot grid for the selected
 * date from the booking service and marks slots that are already booked, converting other time
 * zones into the view's own. Mouse handlers then pick a start slot and an end slot and write the
 * result into SelectTimeText. Confirm parses that text into start and end times and into the lists
 * of added and addable rooms, and Complete uploads the booking. In edit mode, WinLoadAysnc fills
 * the same fields from EditBookInfo instead. All methods share the locator's view model, the
 * static BookDetailInfosTemp and lastParentIndex.
 */
using CallService;
using MControls;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.Views;
using IxbeTor.Models;
using WPFMediaKit.DirectShow.Controls;

namespace NorriNor.ViewModels.Services
{
    public class BookRoomSelectTimeViewModelService
    {
        /// <summary>
        /// Row index in BookDetailInfos of the room last clicked in TimeSelectorClick. Cancel
        /// clears the selection in this row, so it must still name the previous row when Cancel
        /// runs. It starts at 0 and is not reset when the grid is reloaded.
        /// </summary>
        private static int lastParentIndex = 0;
        /// <summary>
        /// 获取窗口初始化时的当前设备的预约日程
        /// </summary>
        public static async Task WinLoadAysnc()
        {
            // Both branches call RefreshBookInfo before clearing ignoreSelectedDateChanged. The
            // edit branch also needs the refreshed rows, because it looks devices up in
            // BookDetailInfosTemp.
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            vm.UseMettingNumSelectIndex = 0;
            vm.ErrVisibility = Visibility.Collapsed;

            // Reloaded on every window load. The zone lookups below find an entry by its zone_Id
            // and use its time, zone and regionName fields.
            vm.TimeZoneJsonList = Helpers.JsonHelper.GetTimeZoneJson();
            //如果是普通预约
            if (!vm.IsEditBookInfo)
            {
                vm.FinishiInfoVisibility = Visibility.Collapsed;
                vm.GoBackVisibility = Visibility.Visible;
                // A new booking starts on today, so RefreshBookInfo also disables the slots that
                // are already past.
                vm.SelectDate = DateTime.Now;
                vm.IsNeedPwd = false;//通用预约不需要密码
                vm.IsModifyVisibility = Visibility.Visible;

                //auto check Time Zone
                string olsonTimeZoneId = DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
                // Set before RefreshBookInfo, because bookings stored in any other zone are
                // converted into this one before their slots are marked.
                vm.TimeZoneId = olsonTimeZoneId;
                int index = vm.TimeZoneJsonList.FindIndex(t => t.zone_Id == olsonTimeZoneId);
                // If the system zone has no entry in the list, the Asia/Shanghai entry is used
                // instead.
                if (index < 0)
                    index = vm.TimeZoneJsonList.FindIndex(t => t.zone_Id == "Asia/Shanghai");
                // TimeZone is the short form that Complete uploads along with TimeZoneId.
                // DisplayTimeZone adds the region name, giving the form "time regionName-zone".
                vm.TimeZone = vm.TimeZoneJsonList[index].time + " " + vm.TimeZoneJsonList[index].zone;
                vm.DisplayTimeZone = vm.TimeZoneJsonList[index].time + " " + vm.TimeZoneJsonList[index].regionName + "-" + vm.TimeZoneJsonList[index].zone;

                await RefreshBookInfo(vm);

                // Cleared once the grid has loaded. Confirm sets it back to true.
                vm.ignoreSelectedDateChanged = false;
            }
            //修改的时编辑预约会议信息
            else
            {
                vm.FinishiInfoVisibility = Visibility.Visible;
                vm.GoBackVisibility = Visibility.Collapsed;

                vm.IsModifyVisibility = Visibility.Collapsed;//修改时不能修改时区
                // Stored times are 12-digit yyyyMMddHHmm strings. The grid is loaded for the day
                // the edited booking starts on.
                vm.SelectDate = DateTime.ParseExact(vm.EditBookInfo.StartTime, "yyyyMMddHHmm", System.Globalization.CultureInfo.CurrentCulture);
                await RefreshBookInfo(vm);

                vm.ignoreSelectedDateChanged = false;

                vm.MeetingThemeText = vm.EditBookInfo.MeetingName;
                // The text has two spaces between the date and the time. Splitting it on ' '
                // therefore yields the date, an empty string and the time, which is why the code
                // below reads index 2.
                vm.StartTimeText = DateTime.ParseExact(vm.EditBookInfo.StartTime, "yyyyMMddHHmm", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy-MM-dd  HH:mm");
                vm.EndTimeText = DateTime.ParseExact(vm.EditBookInfo.EndTime, "yyyyMMddHHmm", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy-MM-dd  HH:mm");
                // Spaces are removed so that the comparison with the first device number further
                // down matches.
                if (vm.EditBookInfo.MeetingNumber != null)
                    vm.EditBookInfo.MeetingNumber = vm.EditBookInfo.MeetingNumber.Replace(" ", "");
                // A stored password equal to the localized no-password text means the booking has
                // no password.
                if (vm.EditBookInfo.MeetingPWD == ResourceHelper.LoadLanFromKey("Common_NoPassword"))
                {
                    vm.IsNeedPwd = false;
                }
                else
                {
                    vm.IsNeedPwd = true;
                    vm.PasswordText = vm.EditBookInfo.MeetingPWD;
                }
                //move to Timezone index
                int index = vm.TimeZoneJsonList.FindIndex(t => t.zone_Id == vm.EditBookInfo.TimeZoneId);

                // If the booking's zone is not in the list, the system zone is tried, then
                // Asia/Shanghai, as for a new booking.
                if (index < 0)
                {
                    string olsonTimeZoneId = DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
                    vm.TimeZoneId = olsonTimeZoneId;
                    index = vm.TimeZoneJsonList.FindIndex(t => t.zone_Id == olsonTimeZoneId);
                    if (index < 0)
                        index = vm.TimeZoneJsonList.FindIndex(t => t.zone_Id == "Asia/Shanghai");
                }
                vm.TimeZone = vm.TimeZoneJsonList[index].time + " " + vm.TimeZoneJsonList[index].zone;
                vm.DisplayTimeZone = vm.TimeZoneJsonList[index].time + " " + vm.TimeZoneJsonList[index].regionName + "-" + vm.TimeZoneJsonList[index].zone;
                // Both room lists are rebuilt from the devices of the booking being edited.
                vm.AllSelectedRoomInfo.Clear();
                vm.AllBeAddRoomInfo.Clear();

                // A comma-separated device list. Its first entry is the main room, which also
                // becomes SelectedRoomInfo below.
                string[] addNumbers = vm.EditBookInfo.DeviceNumbers.Split(',');

                //选择时可以添加其他设备，不过其他时间不准设定会议
                for (int i = 0; i < addNumbers.Length; i++)
                {
                    // Looked up in the rows that RefreshBookInfo has just built, so this has to
                    // come after the refresh.
                    BookRoomDetailInfoModel model = BookDetailInfosTemp.FirstOrDefault(x =>x.DeviceNumber == addNumbers[i]);
                    // The chosen list gets a new entry holding only the name and number. The first
                    // device gets CanDelete false, so the main room cannot be removed.
                    vm.AllSelectedRoomInfo.Add(new BookRoomDetailInfoModel() 
                    { 
                        DeviceNumber = model.DeviceNumber,
                        DeviceName = model.DeviceName,
                        CanDelete = (i == 0 ? false : true),
                    });

                    // Every device already in the booking appears in the add list as not usable,
                    // with the already-added reason.
                    vm.AllBeAddRoomInfo.Add(new BookRoomDetailInfoModel()
                    {
                        DeviceNumber = model.DeviceNumber,
                        DeviceName = model.DeviceName,
                        CanUse = false,
                        CannotUseReason = ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_AlreadyAdd"),
                    });
                }
              
                // For example, a text of the form "yyyy-MM-dd  09:00" splits into three parts, and
                // index 2 is "09:00".
                string[] startTime = vm.StartTimeText.Split(' ');
                string[] endTime = vm.EndTimeText.Split(' ');
                // Index 1 means the meeting number is not the main room's own number. Complete
                // then sends "0" as the room id, along with the typed password.
                if (vm.EditBookInfo.MeetingNumber != addNumbers[0])
                    vm.UseMettingNumSelectIndex = 1;

                // SelectedRoomInfo is set to the grid row object itself, not to a copy.
                vm.SelectedRoomInfo = BookDetailInfosTemp.First(r =>r.DeviceNumber == addNumbers[0]);

                // These are slot positions in the 32-slot grid. For example, "09:00" is index 4,
                // counting from 07:00 at index 0.
                int indexStart =   vm.SelectedRoomInfo.Times.Select(x => x.Time).ToList().IndexOf(
                   startTime[2]);
                int indexEnd = vm.SelectedRoomInfo.Times.Select(x => x.Time).ToList().IndexOf(
                   endTime[2]);
                // An end of "23:00" has no slot, so the range runs through the last slot.
                if (indexEnd < 0)
                    indexEnd = vm.SelectedRoomInfo.Times.Count;

                // Any room with a booked slot in [indexStart, indexEnd) is added as already
                // appointed, unless it is listed already. The booked devices were added first, so
                // they keep their already-added reason even though their own slots show as booked.
                foreach (var item in BookDetailInfosTemp)
                {
                    for (int i = indexStart; i < indexEnd; i++)
                    {
                        if (item.Times[i].IsAppointed)
                        {
                            if (vm.AllBeAddRoomInfo.FirstOrDefault(x => x.DeviceNumber == item.DeviceNumber) == null)
                            {
                                vm.AllBeAddRoomInfo.Add(new BookRoomDetailInfoModel()
                                {
                                    DeviceName = item.DeviceName,
                                    DeviceNumber = item.DeviceNumber,
                                    Times = item.Times,
                                    CanUse = false,
                                    CannotUseReason = ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_AlreadyAppoint"),
                                });
                            }
                        }
                    }
                }
                // Every room not yet in the add list is added as usable.
                foreach (var item in BookDetailInfosTemp)
                {
                     BookRoomDetailInfoModel model = vm.AllBeAddRoomInfo.FirstOrDefault(x =>
                        x.DeviceNumber == item.DeviceNumber);

                    if (model == null)
                    {
                        vm.AllBeAddRoomInfo.Add(new BookRoomDetailInfoModel()
                        {
                            DeviceName = item.DeviceName,
                            DeviceNumber = item.DeviceNumber,
                            Times = item.Times,
                            CanUse = true
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Holds the same row objects as vm.BookDetailInfos, in the same order. RefreshBookInfo
        /// clears and refills it, edit mode reads from it, and ScrollUpdateData removes entries
        /// from its front.
        /// </summary>
        private static List<BookRoomDetailInfoModel> BookDetailInfosTemp = new List<BookRoomDetailInfoModel>();


        /// <summary>
        /// 刷新预约
        /// </summary>
        static async Task RefreshBookInfo(BookRoomSelectTimeViewModel vm)
        {
            // Old rows are cleared before the fetch. If the service returns no rooms,
            // BookDetailInfosView stays null.
            vm.NotfoundVisibility = Visibility.Collapsed;
            vm.BookDetailInfos.Clear();
            BookDetailInfosTemp.Clear();
            vm.BookDetailInfosView = null;

            vm.LoadingVisibility = Visibility.Visible;

            List<RecvBookRoomInfo.Child> allMeetingRomInfo;

            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss:fff") + " GetRoom start");

            // Asks for the room booking data of the current user's number and Jid. The result has
            // one entry per group, and each entry holds its deviceSchedules.
            allMeetingRomInfo = await NorriNor.Services.RendaLia.GetRoomBookInfo(CommonKey.RoomBookInfo, UserInfoDPLService.UserAccount.Number, UserInfoDPLService.Jid);

            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss:fff") + " GetRoom pass");
            vm.LoadingVisibility = Visibility.Collapsed;

            int indexFirstRoom = 0;
            int indexAllRoom = 0;
            // A null or empty result shows the not-found state and builds no rows.
            if (allMeetingRomInfo == null || allMeetingRomInfo.Count == 0)
            {
                vm.NotfoundVisibility = Visibility.Visible;
                return;
            }
            // The group list holds each distinct group name once, with the localized all-groups
            // text inserted at index 0 and set as the current GroupName.
            List<string> allMeetingRomInfoName = allMeetingRomInfo.Select(i => i.groupName).Distinct().ToList();
            string AllGroupsStr = ResourceHelper.LoadLanFromKey("SelectAppointTypeView_AllGroups");
            allMeetingRomInfoName.Insert(0, AllGroupsStr);
            vm.MeetingRoomGroups.Clear();
            CollectionUtils.AddRange(vm.MeetingRoomGroups, allMeetingRomInfoName);
            vm.GroupName = AllGroupsStr;
            // indexFirstRoom counts rooms across all groups. Each row's ParentIndex therefore
            // equals its position in BookDetailInfos, and TimeSelectorClick indexes
            // BookDetailInfos by it.
            foreach (var MeetingInfo in allMeetingRomInfo)
            {
                foreach (var deviceSchedule in MeetingInfo.deviceSchedules)
                {
                    BookRoomDetailInfoModel model = new BookRoomDetailInfoModel()
                    {
                        DeviceName = deviceSchedule.deviceName,
                        DeviceNumber = deviceSchedule.deviceId,
                        Times = GetTimeCollection(indexFirstRoom),
                        GroupName = MeetingInfo.groupName,
                        JoinPsw = deviceSchedule.joinPsw,
                    };
                    // Only when the selected date is today are the slots up to the current half
                    // hour given Unable false, which the handlers treat as not selectable.
                    if (vm.SelectDate.ToString("yyyyMMdd") == DateTime.Now.ToString("yyyyMMdd"))
                    {
                        // Builds the label of the current half-hour slot. At 09:45 it gives
                        // "09:30". At exactly 09:30 the minute is not above 30, so it gives
                        // "09:00".
                        string now = DateTime.Now.Hour.ToString();
                        if (now.Length == 1)
                        {
                            now = "0" + now + ":00";
                        }
                        else
                        {
                            now = now + ":00";
                        }
                        int nowMinute = DateTime.Now.Minute;
                        if (nowMinute > 30)
                            now = now.Replace(":00", ":30");
                        // With the label "09:30", the search finds index 5. Adding one gives 6, so
                        // slots 0 to 5 (07:00 to 09:30) are disabled.
                        int index = model.Times.IndexOf(model.Times.FirstOrDefault(x => x.Time.StartsWith(now)));
                        // Nothing is disabled when the index is 0 (the time is before 07:30) or -1
                        // (before 07:00, or 23:00 and later).
                        if (index > 0)
                        {
                            index += 1;
                            for (int i = 0; i < index; i++)
                            {
                                model.Times[i].Unable = false;
                            }
                        }
                    }
                    // The grid always has 32 slots, so index 31 (22:30) is the last one.
                    model.Times[31].IsLast = true;
                    if (deviceSchedule.timeZones.Count() > 0)
                    {
                        foreach (var time in deviceSchedule.timeZones)
                        {
                            string tStart = time.startTime;
                            string tEnd = time.endTime;
                            // Only bookings stored in another zone are converted. Any exception
                            // inside the try is caught and ignored, and the booking is then marked
                            // using its stored strings.
                            try
                            {
                                //时区是否与自己设置的时区相同
                                if (time.timeZoneId != vm.TimeZoneId)
                                {
                                    DateTime dateStart;
                                    DateTime dateEnd;
                                    DateTime.TryParseExact(tStart, "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateStart);
                                    DateTime.TryParseExact(tEnd, "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateEnd);

                                    var newTimeStart = TimeZoneHelper.ConvertTimezone(time.timeZoneId, vm.TimeZoneId, dateStart);
                                    var newTimeEnd = TimeZoneHelper.ConvertTimezone(time.timeZoneId, vm.TimeZoneId, dateEnd);

                                    tStart = newTimeStart.ToString("yyyyMMddHHmm");
                                    tEnd = newTimeEnd.ToString("yyyyMMddHHmm");
                                }
                            }
                            catch { }

                            // A booking is marked only when its start falls on the selected date.
                            // A booking that starts on an earlier day marks nothing here.
                            if (tStart.Substring(0, 8) == vm.SelectDate.ToString("yyyyMMdd"))
                            {
                                string hourStart = tStart.Substring(8, 2);
                                string minuteStart = tStart.Substring(10, 2);
                                // The slot is found by hour prefix only, so "0930" maps to the
                                // "09:00" slot and then moves one slot on for ":30". An hour
                                // before 07 starts at the first slot; one after 22 marks nothing.
                                int indexStart = model.Times.IndexOf(model.Times.FirstOrDefault(x => x.Time.StartsWith(hourStart)));
                                if (indexStart == -1)
                                    indexStart = string.CompareOrdinal(hourStart, "07") < 0 ? 0 : model.Times.Count;
                                else if (minuteStart == "30")
                                {
                                    indexStart++;
                                }
                                // An 11-character end has a single-digit hour, so a 0 is inserted
                                // at position 8. For example, a date followed by 930 becomes that
                                // date followed by 0930.
                                if (tEnd.Length == 11)
                                {
                                    tEnd = tEnd.Insert(8, "0");
                                }
                                string hourEnd = tEnd.Substring(8, 2);
                                string minuteEnd = tEnd.Substring(10, 2);
                                // The end slot is exclusive. For a booking from 09:30 to 11:00,
                                // indexStart is 5 and indexEnd is 8 (11:00), so slots 5, 6 and 7
                                // (09:30, 10:00 and 10:30) are marked.
                                int indexEnd = model.Times.IndexOf(model.Times.FirstOrDefault(x => x.Time.StartsWith(hourEnd)));
                                if (minuteEnd == "30" && indexEnd != -1)
                                {
                                    indexEnd++;
                                }
                                // An end hour after the grid, or an end on a later day, is treated as
                                // running to the end of the day: 32 makes the loop below mark every
                                // slot up to index 31. An end hour before 07 marks nothing.
                                if (indexEnd == -1)
                                    indexEnd = string.CompareOrdinal(hourEnd, "07") < 0 ? 0 : 32;
                                if (tEnd.Substring(0, 8) != tStart.Substring(0, 8))
                                    indexEnd = 32;
                                // Marks each slot in [indexStart, indexEnd) as booked. When
                                // indexStart is at least indexEnd, nothing is marked.
                                for (int i = indexStart; i < indexEnd; i++)
                                {
                                    model.Times[i].IsAppointed = true;
                                }
                            }

                        }
                    }
                    // The same row object goes into both lists.
                    vm.BookDetailInfos.Add(model);
                    BookDetailInfosTemp.Add(model);

                    indexAllRoom++;
                    indexFirstRoom++;
                }
            }

            // The view is created only after every row has been added.
            vm.BookDetailInfosView = System.Windows.Data.CollectionViewSource.GetDefaultView(vm.BookDetailInfos);
        }

        /// <summary>
        /// Moves pending rows from the front of BookDetailInfosTemp into BookDetailInfos through
        /// the UI dispatcher, at most four per call.
        /// </summary>
        private static void ScrollUpdateData()
        {
            if (BookDetailInfosTemp.Count == 0)
                return;
            // droppedCount ends at the smaller of 4 and the pending count. With 10 pending rows, 4
            // are added and removed and 6 remain. RemoveRange drops exactly the rows that were
            // added.
            int droppedCount = 0;
            foreach (var item in BookDetailInfosTemp)
            {
                if (droppedCount < 4)
                {
                    Application.Current.Dispatcher.Invoke(() => {

                        ViewModelLocator.GetInstance().BookRoomSelectTimeVM.BookDetailInfos.Add(item);
                    });
                }
                else
                { break; }
                droppedCount++;
            }
            BookDetailInfosTemp.RemoveRange(0, droppedCount);
        }
        /// <summary>
        /// 会议室列表滑动事件
        /// </summary>
        /// <param name="sv"></param>
        public static void ScrollViewerScrollChanged(System.Windows.Controls.ScrollViewer sv)
        {
        }

        /// <summary>
        /// True when the offset is not zero and offset plus viewport equals the extent exactly. It
        /// is also true whenever the vertical bar is disabled or hidden. An offset of zero
        /// otherwise gives false, even when all the content fits.
        /// </summary>
        static bool IsScrollBarAtButtom(System.Windows.Controls.ScrollViewer sv)
        {
            bool isScrollBarAtButtom = false;
            double verticalOffset = sv.VerticalOffset;
            double viewPortHeight = sv.ViewportHeight;
            double extendHeight = sv.ExtentHeight;

            if (verticalOffset != 0)
            {
                if (verticalOffset + viewPortHeight == extendHeight)
                {
                    isScrollBarAtButtom = true;
                }
                else
                {
                    isScrollBarAtButtom = false;
                }
            }
            else
            {
                isScrollBarAtButtom = false;
            }

            if (sv.VerticalScrollBarVisibility == System.Windows.Controls.ScrollBarVisibility.Disabled
                || sv.VerticalScrollBarVisibility == System.Windows.Controls.ScrollBarVisibility.Hidden)
            {
                isScrollBarAtButtom = true;
            }

            return isScrollBarAtButtom;
        }

        /// <summary>
        /// 鼠标进入时间选择框事件
        /// </summary>
        public static void TimeSelectorMouseEnter(TimeDetail detail)
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            if (vm.SelectedRoomInfo == null)
                return;

            // Unable false marks a slot as not selectable, and the pop shows why. A booked slot
            // shows its own pop. Both are shown only once a room row is selected.
            if (!detail.Unable)
            {
                detail.ShowUnablePop = true;
            }
            if (detail.IsAppointed)
            {
                detail.ShowAppointedPop = true;
            }
        }
        /// <summary>
        /// 鼠标离开时间选择框事件
        /// </summary>
        public static void TimeSelectorMouseLeave(TimeDetail detail)
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            if (vm.SelectedRoomInfo == null)
                return;
            // Hides the same pops that TimeSelectorMouseEnter shows, under the same conditions.
            if (!detail.Unable)
            {
                detail.ShowUnablePop = false;
            }

            if (detail.IsAppointed)
            {
                detail.ShowAppointedPop = false;
            }
        }
        /// <summary>
        /// 鼠标在可选择的区域中移动
        /// </summary>
        public static void TimeSelectorMouseMove(TimeDetail detail)
        {
            // The drag preview only follows slots that are selectable and not booked.
            if (!detail.Unable)
                return;
            if (detail.IsAppointed)
                return;

            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            if (vm.SelectedRoomInfo == null)
                return;

            // Ignores hovering in any row other than the selected room's row. Times[0].ParentIndex
            // gives that row's index.
            if (detail.ParentIndex != vm.SelectedRoomInfo.Times[0].ParentIndex)
                return;

            // A preview needs an anchor slot, one whose Selected is true, set by the first click.
            if (vm.SelectedRoomInfo.Times.Any(x => x.Selected == true))
            {

                // A shown last-check pop means a second click has already closed the range, so
                // hovering no longer reshapes it.
                if (vm.SelectedRoomInfo.Times.Any(x => x.ShowLastCheckPop))
                    return;

                //查找开始时间页位置
                int startIndex = vm.SelectedRoomInfo.Times.IndexOf(
                    vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.Selected == true));

                //查找结束时间页位置
                int endIndex = vm.SelectedRoomInfo.Times.IndexOf(detail);

                //计算选择时间内是否已有预约
                if (startIndex < endIndex)
                {
                    // The check covers the anchor up to the slot before the hovered one. The
                    // hovered slot itself already passed the IsAppointed guard at the top.
                    for (int i = startIndex; i < endIndex; i++)
                    {
                        if (vm.SelectedRoomInfo.Times[i].IsAppointed)
                            return;
                    }
                }
                else
                {
                    for (int i = endIndex; i < startIndex; i++)
                    {
                        if (vm.SelectedRoomInfo.Times[i].IsAppointed)
                            return;
                    }
                }


                //得出将要选中的时间

                //当前Ctrl点击时间之后的时间取消选择以及自动显示下面两个框
                foreach (var item in vm.SelectedRoomInfo.Times.Where(x => x.Selected == null))
                {
                    // Selected has three states: true for the anchor or confirmed slots, null for
                    // preview slots, false for neither. The previous preview is cleared before a
                    // new one is drawn.
                    item.Selected = false;
                }
                string TimeStart = "";
                string TimeEnd = "";
                if (startIndex < endIndex)
                {
                    for (int i = startIndex; i < endIndex; i++)
                    {
                        // Dragging forward previews slots startIndex+1 to endIndex, and the anchor
                        // stays true.
                        vm.SelectedRoomInfo.Times[i + 1].Selected = null;
                    }
                    TimeStart = vm.SelectedRoomInfo.Times[startIndex].Time;
                    TimeEnd = vm.SelectedRoomInfo.Times[endIndex].Time;
                }
                else
                {
                    for (int i = endIndex; i < startIndex; i++)
                    {
                        // Dragging backward previews slots endIndex to startIndex-1, so the
                        // hovered slot becomes the range start.
                        vm.SelectedRoomInfo.Times[i].Selected = null;
                    }
                    TimeStart = vm.SelectedRoomInfo.Times[endIndex].Time;
                    TimeEnd = vm.SelectedRoomInfo.Times[startIndex].Time;
                }

                // The end shown is the later slot plus 30 minutes. With the anchor at 09:00 (index
                // 4) and the mouse at 10:30 (index 7), the range reads 09:00~11:00.
                string[] eTime = TimeEnd.Split(':');
                string hour = eTime[0];
                string minute = eTime[1];
                if (minute == "30")
                {
                    hour = (Convert.ToInt32(hour) + 1).ToString();
                    minute = "00";
                }
                else
                {
                    minute = "30";
                }
                if (hour.Length == 1)
                {
                    hour = "0" + hour;
                }
                // The duration is the slot count times 30. In the same example, (|4-7|+1)*30 gives
                // 120 minutes.
                vm.SelectTimeText = TimeStart + "~" + hour + ":" + minute + "  " + ((Math.Abs(startIndex - endIndex) + 1) * 30).ToString() + ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_Minute");

                vm.SelectTimeTipText = ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_ConfirmSelectTime");
            }
        }
        /// <summary>
        /// 鼠标左键单机时间选择框
        /// </summary>
        public static void TimeSelectorClick(TimeDetail detail)
        {
            // Clicking a disabled or booked slot only clears its selection.
            if (!detail.Unable || detail.IsAppointed)
            {
                detail.Selected = false;
                return;
            }

            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;

            // On moving to another row, any open selection in the old row is cancelled. Cancel
            // reads lastParentIndex, so this has to run before lastParentIndex is overwritten
            // below.
            if (detail.ParentIndex != lastParentIndex)
            {
                //判断上个选中的设备还有没有选中的时间
                //如果有进行"取消"操作
                if (vm.BookDetailInfos.Count > lastParentIndex)
                {
                    TimeDetail lastStartFristCheckPop = vm.BookDetailInfos[lastParentIndex].Times.FirstOrDefault(x => x.ShowLastCheckPop);
                    TimeDetail lastStartLastCheckPop = vm.BookDetailInfos[lastParentIndex].Times.FirstOrDefault(x => x.ShowFristCheckPop);
                    if (lastStartFristCheckPop != null || lastStartLastCheckPop != null)
                    {
                        Cancel();
                    }
                }

            }

            lastParentIndex = detail.ParentIndex;

            // ParentIndex equals the row's position, as set in RefreshBookInfo.
            vm.SelectedRoomInfo = vm.BookDetailInfos[detail.ParentIndex];

            // A snapshot of the confirmed slots taken before this click changes anything. It is
            // used below to spot a repeat click on a lone anchor.
            var times = vm.SelectedRoomInfo.Times.Where(x => x.Selected == true).ToList();
            TimeDetail lastStartLP = vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.ShowLastCheckPop);
            //第一次选择时间
            if (detail.Selected == true || lastStartLP != null)
            {
                if (lastStartLP != null)
                {
                    vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.ShowLastCheckPop).ShowLastCheckPop = false;
                }

                foreach (var item in vm.SelectedRoomInfo.Times.Where(x => x.Selected == true))
                {
                    item.Selected = false;
                }
            }

            detail.Selected = true;
            //用于首先计时
            if (vm.SelectedRoomInfo.Times.Count(x => x.Selected == true) == 1)
            {
                string[] eTime = detail.Time.Split(':');
                string hour = eTime[0];
                string minute = eTime[1];
                if (minute == "30")
                {
                    hour = (Convert.ToInt32(hour) + 1).ToString();
                    minute = "00";
                }
                else
                {
                    minute = "30";
                }
                if (hour.Length == 1) hour = "0" + hour;
                // A repeat click closes a 30-minute range. The first click shows the first-check
                // pop, and the second click on the same slot, reset and set again, finds the
                // snapshot equal to this slot, so it switches to the last-check pop.
                if (times.Count == 1 && times[0] == detail)
                {
                    vm.SelectTimeText = detail.Time + "~" + hour + ":" + minute + "  " + "30" + ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_Minute");
                    detail.ShowFristCheckPop = false;
                    detail.ShowLastCheckPop = true;
                }
                else
                {
                    // A first click sets the anchor, shows the first-check pop and prompts the
                    // user to slide to choose the end.
                    vm.SelectTimeTipText = ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_SlideSelectTime");
                    vm.SelectTimeText = detail.Time + "~" + hour + ":" + minute + "  " + "30" + ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_Minute");
                    detail.ShowFristCheckPop = true;
                }
            }
            else
            {
                //中间判断
                int indexStart = vm.SelectedRoomInfo.Times.IndexOf(vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.Selected == true));
                // With two true slots, the first and the last give the range whichever one was
                // clicked first.
                int indexEnd = vm.SelectedRoomInfo.Times.IndexOf(vm.SelectedRoomInfo.Times.LastOrDefault(x => x.Selected == true));
                // A booked slot inside the range undoes the second click and keeps the anchor.
                for (int i = indexStart; i < indexEnd; i++)
                {
                    if (vm.SelectedRoomInfo.Times[i].IsAppointed)
                    {
                        detail.Selected = false;
                        return;
                    }
                }

                //为中间两个时间段赋值
                for (int i = indexStart; i < indexEnd; i++)
                {
                    // Every slot from the first to the last becomes true. The pop then moves from
                    // the anchor to the clicked slot, which closes the range.
                    vm.SelectedRoomInfo.Times[i + 1].Selected = true;
                }

                vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.ShowFristCheckPop).ShowFristCheckPop = false;
                detail.ShowLastCheckPop = true;
            }
        }

        /// <summary>
        /// 取消选择时间
        /// </summary>
        public static void Cancel()
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            if (vm.SelectedRoomInfo == null)
                return;
            if (vm.BookDetailInfos.Count <= lastParentIndex)
                return;

            // Clears the row named by lastParentIndex, not SelectedRoomInfo. That lets
            // TimeSelectorClick cancel the old row before switching rows.
            TimeDetail lastStartFristCheckPop1 = vm.BookDetailInfos[lastParentIndex].Times.FirstOrDefault(x => x.ShowFristCheckPop);
            TimeDetail lastStartLastCheckPop1 = vm.BookDetailInfos[lastParentIndex].Times.FirstOrDefault(x => x.ShowLastCheckPop);
            if (lastStartFristCheckPop1 != null)
                lastStartFristCheckPop1.ShowFristCheckPop = false;
            if (lastStartLastCheckPop1 != null)
                lastStartLastCheckPop1.ShowLastCheckPop = false;

            // Both confirmed (true) and preview (null) slots go back to false.
            foreach (var item in vm.BookDetailInfos[lastParentIndex].Times.Where(x => x.Selected == true || x.Selected == null))
            {
                item.Selected = false;
            }
        }
        /// <summary>
        /// 单击 确认预约
        /// </summary>
        public static void Confirm()
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            if (vm.SelectedRoomInfo == null)
                return;
            // Removes the window chrome and hides the maximize and restore buttons while the
            // details are shown.
            vm.ChromeThickness = new Thickness(0);
            vm.MaxSizeVisibility = Visibility.Collapsed;
            vm.ToNormalSizeVisibility = Visibility.Collapsed;

            TimeDetail lastStartLP33 = vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.ShowLastCheckPop);
            TimeDetail lastStartFP = vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.ShowFristCheckPop);
            if (lastStartFP != null)
                lastStartFP.ShowFristCheckPop = false;
            if (lastStartLP33 != null)
                lastStartLP33.ShowLastCheckPop = false;
            // Relies on the text written by the click and move handlers. For example, "09:00~11:00
            // 120" plus the minute word splits into "09:00" and "11:00".
            string[] time = vm.SelectTimeText.Split(' ')[0].Split('~');
            // Three spaces separate the date and the time here. Complete removes every space
            // anyway.
            vm.StartTimeText = vm.SelectDate.ToString("yyyy-MM-dd") + "   " + time[0];
            vm.EndTimeText = vm.SelectDate.ToString("yyyy-MM-dd") + "   " + time[1];
            vm.MeetingThemeText = UserInfoDPLService.GetCurrentInfoModel().NickName + ResourceHelper.LoadLanFromKey("Conference_DefaultTheme");

            vm.AllSelectedRoomInfo.Clear();
            // The grid row itself becomes the first chosen room, so setting CanDelete to false
            // changes that row.
            vm.AllSelectedRoomInfo.Add(vm.SelectedRoomInfo);
            vm.AllSelectedRoomInfo[0].CanDelete = false;
            vm.AllBeAddRoomInfo.Clear();
            // This list holds only the selected room at this point, so only that room is marked as
            // already added.
            foreach (var item in vm.AllSelectedRoomInfo)
            {
                vm.AllBeAddRoomInfo.Add(new BookRoomDetailInfoModel()
                {
                    DeviceName = item.DeviceName,
                    DeviceNumber = item.DeviceNumber,
                    Times = item.Times,
                    CanUse = false,
                    CannotUseReason = ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_AlreadyAdd"),
                });
            }
            int indexStart = vm.SelectedRoomInfo.Times.IndexOf(vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.Time == time[0]));
            // An end of "23:00" has no slot, so indexEnd runs to the end of the slot list.
            int indexEnd = vm.SelectedRoomInfo.Times.IndexOf(vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.Time == time[1]));
            if (indexEnd < 0)
                indexEnd = vm.SelectedRoomInfo.Times.Count;
            // Every other room with a booked slot in the chosen range is listed as already
            // appointed. The selected room is skipped.
            foreach (var item in vm.BookDetailInfos)
            {
                if (item.DeviceNumber != vm.SelectedRoomInfo.DeviceNumber)
                {
                    for (int i = indexStart; i < indexEnd; i++)
                    {
                        if (item.Times[i].IsAppointed)
                        {
                            if (vm.AllBeAddRoomInfo.FirstOrDefault(x => x.DeviceNumber == item.DeviceNumber) == null)
                            {
                                vm.AllBeAddRoomInfo.Add(new BookRoomDetailInfoModel()
                                {
                                    DeviceName = item.DeviceName,
                                    DeviceNumber = item.DeviceNumber,
                                    Times = item.Times,
                                    CanUse = false,
                                    CannotUseReason = ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_AlreadyAppoint"),
                                });
                            }
                        }
                    }
                }
            }
            // Every room not yet listed is added as usable.
            foreach (var item in vm.BookDetailInfos)
            {
                BookRoomDetailInfoModel model = vm.AllBeAddRoomInfo.FirstOrDefault(x =>
                    x.DeviceNumber == item.DeviceNumber);

                if (model == null)
                {
                    vm.AllBeAddRoomInfo.Add(new BookRoomDetailInfoModel()
                    {
                        DeviceName = item.DeviceName,
                        DeviceNumber = item.DeviceNumber,
                        Times = item.Times,
                        CanUse = true
                    });
                }
            }
            vm.FinishiInfoVisibility = Visibility.Visible;
            vm.ignoreSelectedDateChanged = true;
        }
        /// <summary>
        /// 完成预约
        /// </summary>
        public static async Task Complete()
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            // An empty theme stops the booking with an error.
            if (string.IsNullOrEmpty(vm.MeetingThemeText))
            {
                vm.ErrTip = ResourceHelper.LoadLanFromKey("AppointmentView_ThemeNull");
                vm.ErrVisibility = Visibility.Visible;
                return;
            }
            string pass = "";
            string roomid = "0";
            // Index 0 books under the main room's own number and join password. Otherwise the room
            // id stays "0", and a password, when one is required, must be exactly 4 characters.
            // With no password required, pass stays empty.
            if (vm.UseMettingNumSelectIndex == 0)
            {
                roomid = vm.SelectedRoomInfo.DeviceNumber;
                pass = vm.SelectedRoomInfo.JoinPsw;
            }
            else
            {
                if (vm.IsNeedPwd)
                {
                    if (vm.PasswordText.Length == 4)
                    {
                        pass = vm.PasswordText;
                    }
                    else
                    {
                        vm.ErrTip = ResourceHelper.LoadLanFromKey("AppointmentView_PwdLengthErrTip");
                        vm.ErrVisibility = Visibility.Visible;
                        return;
                    }
                }
            }
            // Removes the separators to give yyyyMMddHHmm. For example, "yyyy-MM-dd   09:00"
            // becomes "yyyyMMdd0900".
            string start = vm.StartTimeText.Replace(" ", "").Replace("~", "").Replace("-", "").Replace(":", "");
            string end = vm.EndTimeText.Replace(" ", "").Replace("~", "").Replace("-", "").Replace(":", "");
            string devices = "";
            // Device numbers are joined with commas and no trailing comma, for example "A,B". An
            // empty list stops the booking with an error.
            if (vm.AllSelectedRoomInfo.Count != 0)
            {
                for (int i = 0; i < vm.AllSelectedRoomInfo.Count; i++)
                {
                    if (i == vm.AllSelectedRoomInfo.Count - 1)
                    {
                        devices += vm.AllSelectedRoomInfo[i].DeviceNumber;
                    }
                    else
                    {
                        devices = devices + vm.AllSelectedRoomInfo[i].DeviceNumber + ",";
                    }
                }
            }
            else
            {
                vm.ErrTip = ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_AtLeastOneRoom");
                vm.ErrVisibility = Visibility.Visible;
                return;
            }
            string bookid = "";
            //修改预约 提交BookID
            if (vm.IsEditBookInfo)
                bookid = string.IsNullOrEmpty(vm.EditBookInfo.BookId) ? "" : vm.EditBookInfo.BookId;

            // A single-digit hour leaves 11 characters, so a 0 is inserted at position 8, as in
            // RefreshBookInfo.
            if (end.Length == 11)
            {
                end = end.Insert(8, "0");
            }
            if (start.Length == 11)
            {
                start = start.Insert(8, "0");
            }
            MToolkit.Log.LogHelper.LogInfo("BookMeeting:" + vm.MeetingThemeText + " start:" + start + " end:" + end + " roomid:" + roomid);

            vm.LoadingVisibility = Visibility.Visible;

            // Sends the theme, the times, the room id, the password, the user's Jid, both time
            // zone forms and the device list.
            await NorriNor.Services.RendaLia.UploadBookMeetingAsync(Convert.ToString(1), null, vm.MeetingThemeText, start, end, roomid, pass, "", bookid, UserInfoDPLService.Jid, CommonKey.RoombookSet, vm.TimeZone, vm.TimeZoneId, devices);

            vm.LoadingVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 预约时间改变时触发
        /// </summary>
        public static void ConfirmMouseEnter()
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            if (vm.SelectedRoomInfo == null)
                return;
            // Acts only while a range is still open, meaning the anchor's first-check pop is
            // showing. It drops the preview and resets the text to the anchor's own 30 minutes.
            // For example, an anchor at 09:30 gives 09:30~10:00.
            TimeDetail speHourStart = vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.ShowFristCheckPop);
            if (speHourStart != null)
            {
                foreach (var item in vm.SelectedRoomInfo.Times.Where(x => x.Selected == null))
                {
                    item.Selected = false;
                }
                TimeDetail timeDetail = vm.SelectedRoomInfo.Times.FirstOrDefault(x => x.Selected == true);
                string[] eTime = timeDetail.Time.Split(':');
                string hour = eTime[0];
                string minute = eTime[1];
                if (minute == "30")
                {
                    hour = (Convert.ToInt32(hour) + 1).ToString();
                    minute = "00";
                }
                else
                {
                    minute = "30";
                }
                if (hour.Length == 1)
                {
                    hour = "0" + hour;
                }
                vm.SelectTimeText = timeDetail.Time + "~" + hour + ":" + minute + "  " + "30" + ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_Minute");
            }
        }
        /// <summary>
        /// Adds a removable copy of the room to the chosen list. It also marks the add-list entry
        /// that was passed in as not usable, with the already-added reason.
        /// </summary>
        public static void AddDeviceToMeeting(BookRoomDetailInfoModel bookRoomDetailInfo)
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            vm.AllSelectedRoomInfo.Add(new BookRoomDetailInfoModel()
            {
                DeviceName = bookRoomDetailInfo.DeviceName,
                DeviceNumber = bookRoomDetailInfo.DeviceNumber,
                CanDelete = true,
            });
            bookRoomDetailInfo.CanUse = false;
            bookRoomDetailInfo.CannotUseReason = ResourceHelper.LoadLanFromKey("BookRoomSelectTimeView_AlreadyAdd");
        }
        public static void RemoveDeviceFromMeeting(BookRoomDetailInfoModel bookRoomDetailInfo)
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            // The argument is the entry from the chosen list. The matching add-list entry is found
            // by device number and made usable again.
            vm.AllSelectedRoomInfo.Remove(bookRoomDetailInfo);
            vm.AllBeAddRoomInfo.FirstOrDefault(x => x.DeviceNumber == bookRoomDetailInfo.DeviceNumber).CanUse = true;
        }
        /// <summary>
        /// Reloads the grid for a new date. RefreshBookInfo also hides the loading state itself
        /// once the fetch returns.
        /// </summary>
        public async static void SeletedDateChanged()
        {
            BookRoomSelectTimeViewModel vm = ViewModelLocator.GetInstance().BookRoomSelectTimeVM;
            vm.LoadingVisibility = Visibility.Visible;
            await RefreshBookInfo(vm);
            vm.LoadingVisibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Builds the 32 half-hour slots from 07:00 to 22:30 for one room row, each tagged with the
        /// row index passed in.
        /// </summary>
        private static ObservableCollection<TimeDetail> GetTimeCollection(int parentIndex)
        {
            ObservableCollection<TimeDetail> timeDetails = new ObservableCollection<TimeDetail>();

            int hour = 7;
            int minute = 0;
            for (int i = 0; i < 32; i++)
            {
                // Slot 0 is 07:00, and each later slot alternates between :30 and the next hour's
                // :00. So i=31 gives 7+15 = 22 with 30 minutes, that is 22:30.
                if (i == 0)
                {
                    hour = 7;
                    minute = 0;
                }
                else
                {
                    if (minute == 0)
                    {
                        minute = 30;
                    }
                    else
                    {
                        minute = 0;
                        hour++;
                    }
                }
                // Pads single digits, so 7 and 0 become "07" and "00", giving labels such as
                // "07:00".
                string hourString = hour.ToString().Length == 1 ? "0" + hour.ToString() : hour.ToString();
                string minuteString = minute.ToString().Length == 1 ? "0" + minute.ToString() : minute.ToString();
                TimeDetail detail = new TimeDetail() { Time = hourString + ":" + minuteString, ParentIndex = parentIndex };
                timeDetails.Add(detail);

            }
            return timeDetails;
        }


    }
}
