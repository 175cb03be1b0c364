/*
 * Owns the call history shown in the main view through a lazily created shared instance.
 * SetCallRecordItemModels adopts a view collection and rebuilds the records from
 * UserCallRecordModel; from then on the CollectionChanged handler mirrors each Add and Remove on
 * CallRecordItemModels into that collection at the same index. Live calls come in through
 * CreateCallRecord, which on the UI dispatcher either refreshes a matching record and moves it or
 * creates one, placing it just below the last joinable room entry so those entries stay on top. A
 * separate list, cs, holds single-contact records sorted by name for contact search.
 * SetCallRecordItemModels has to run before the master list changes, because the handler writes to
 * the view collection, which is null until then.
 */
using Microsoft.Win32;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using NorriNor.Converters;
using NorriNor.Enums.MainView;
using NorriNor.Services;
using RendaLia.EventHandlers;

namespace NorriNor.Models
{
    public class CallRecordPoolModel
    {
        private static CallRecordPoolModel callRecordPool;

        /// <summary>
        /// Creates the shared instance on first call and returns the same one afterwards; the
        /// constructor stays public, so other instances can still be made.
        /// </summary>
        public static CallRecordPoolModel GetInstance()
        {
            if (callRecordPool == null)
            {
                callRecordPool = new CallRecordPoolModel();
            }
            return callRecordPool;
        }

        /// <summary>
        /// Master list; live updates keep joinable room entries first and put new or refreshed
        /// ordinary records directly below them.
        /// </summary>
        public ObservableCollection<CallRecordItemModel> CallRecordItemModels { get; set; } = new ObservableCollection<CallRecordItemModel>();

        /// <summary>
        /// The view's collection, adopted by SetCallRecordItemModels and kept in step by the
        /// CollectionChanged handler; null until that call.
        /// </summary>
        private ObservableCollection<CallRecordItemModel> _displayRecordItemModels = null;

        /// <summary>
        /// 主界面该搜索的通话记录
        /// </summary>
        private ObservableCollection<CallRecordItemModel> cs = new ObservableCollection<CallRecordItemModel>();

        #region 构造方法
        /// <summary>
        /// Subscribing here lets every later change to the master list flow into the view
        /// collection.
        /// </summary>
        public CallRecordPoolModel()
        {
            CallRecordItemModels.CollectionChanged += CallRecordItemModels_CollectionChanged;
        }
        #endregion

        #region 响应事件
        private void CallRecordItemModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are mirrored; Reset, Move and Replace are ignored, which is why
            // Clear also clears the view collection itself.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        // Same index as in the master list, so both keep the same order for
                        // single-item adds, e.g. an insert at 2 lands at 2 in the view.
                        _displayRecordItemModels.Insert(e.NewStartingIndex, item as CallRecordItemModel);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems)
                    {
                        _displayRecordItemModels.Remove(item as CallRecordItemModel);
                    }
                    break;
            }
        }
        #endregion

        #region 公开方法
        public void SetCallRecordItemModels(ObservableCollection<CallRecordItemModel> callRecordItemModels)
        {
            // The passed collection is emptied first so only the rebuilt history ends up in it;
            // each UpdateCallRecordItem then adds to the master list, and that Add is mirrored
            // into this collection.
            callRecordItemModels.Clear();
            _displayRecordItemModels = callRecordItemModels;
            foreach (var item in UserCallRecordModel.GetInstance().CallRecordList)
            {
                UpdateCallRecordItem(item);
            }
        }

        /// <summary>
        /// 取得搜索联系人
        /// 创建人需求，搜索顺序为P2P联系人排在前面，会议联系人排在后面(已排除会议联系人)
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<CallRecordItemModel> GetCallRecordListWithOutMeetingCall()
        {
            // The same cs instance is refilled rather than replaced, so a view bound to the
            // returned collection sees the refresh.
            cs.Clear();

            // Only records with a Contact qualify, which leaves out multi-party records and
            // joinable room entries; the current user's own number is dropped below.
            var con = CallRecordItemModels.Where(x => x.Contact != null);

            var conList = con.OrderBy(x => x.Contact.Name);

            foreach (var crm in conList)
            {
                if (crm.Contact.MzNumber != UserInfoDPLService.UserAccount.Number)
                {
                    cs.Add(crm);
                }
            }
            return cs;
        }

        /// <summary>
        /// 如果通话记录中存联系人，从通话记录中移除
        /// </summary>
        /// <param name="number"></param>
        public void RemoveFromCs(string number)
        {
            // Entries in cs always have a Contact, because both methods that fill it filter on
            // that.
            var cri = cs.FirstOrDefault(x => x.Contact.MzNumber == number);
            if (cri != null)
            {
                cs.Remove(cri);
            }
        }

        /// <summary>
        /// 将通话记录中联系人添加到搜索集合中
        /// </summary>
        /// <param name="number"></param>
        public void AddToCs(string number)
        {
            // Rebuilds the list sorted by name. If no record matches the number, nothing is added.
            var list = cs.ToList();
            // The copy is taken before Clear so the current entries survive the rebuild, and the
            // new entry is merged in before sorting by Contact.Name.
            cs.Clear();

            var cri = CallRecordItemModels.FirstOrDefault(x => x.Contact != null && x.Contact.MzNumber == number);
            if (cri != null)
                list.Add(cri);

            var orderList = list.OrderBy(x => x.Contact.Name);
            foreach (var item in orderList)
            {
                cs.Add(item);
            }
        }

        /// <summary>
        /// 更新异地化参数
        /// </summary>
        public void UpdateLanguage()
        {
            if (CallRecordItemModels == null)
                return;

            foreach (CallRecordItemModel item in CallRecordItemModels)
            {
                // Every record's party text is rebuilt in the new language, single-contact ones
                // included.
                item.CallPerson = "[" + item.ContactList.Count + LanguageHelper.CurrentPackage["Key_MainView_Parties"] + "]";
                UpdateItemLanguage(item);
            }
            // This rebuilds DisplayName from NameConferer for every record, so single-contact
            // records also show their one participant's NameConferer instead of Name after a
            // language change.
            UpdateAllMeetingDisplayName();
        }

        public void UpdateAllMeetingDisplayName()
        {
            foreach (var callRecordItemModel in CallRecordItemModels)
            {
                UpdateSingleMeetingDisplayName(callRecordItemModel);
            }
        }

        public void CloseRoom(string roomNumber)
        {
            // Only the first joinable entry for that room is removed; the removal is mirrored into
            // the view.
            var callRecord = CallRecordItemModels.FirstOrDefault(x => x.IsMeeting && x.RoomNumber == roomNumber);
            if (callRecord != null)
            {
                CallRecordItemModels.Remove(callRecord);
            }
        }

        public void RemoveCanJoinRoom()
        {
            // The Where query is lazy and re-reads the master list, so indices are collected first
            // and records are removed afterwards instead of during enumeration.
            var callRecord = CallRecordItemModels.Where(x => x.IsMeeting);
            if (callRecord != null && callRecord.Count() > 0)
            {
                List<int> callRecordIdList = new List<int>();
                foreach (var record in callRecord)
                {
                    callRecordIdList.Add(CallRecordItemModels.IndexOf(record));
                }
                // Descending order keeps the remaining indices valid, e.g. entries at 0 and 1 are
                // removed as 1, then 0.
                foreach (var item in callRecordIdList.OrderByDescending(x => x))
                {
                    CallRecordItemModels.RemoveAt(item);
                }
            }
        }
        #endregion

        #region 私有方法
        private void UpdateCallRecordItem(CallRecordItemModel callRecordItemModel)
        {
            // Exactly one contact means a P2P record; any other count, zero included, is treated
            // as a meeting.
            if (callRecordItemModel.ContactList.Count == 1)
            {
                ReadCallRecordContact(callRecordItemModel);
            }
            else
            {
                ReadCallRecordContactList(callRecordItemModel);
            }
            ReadCallRecordItemDateTime(callRecordItemModel);

            UpdateItemLanguage(callRecordItemModel);

            //更新通话次数
            if (callRecordItemModel.CallTimeList.Count() > 1)
                callRecordItemModel.CallCount = "(" + callRecordItemModel.CallTimeList.Count() + ")";
            // Loaded records are appended in source order; with three call times CallCount shows
            // "(3)", with one it stays empty.
            CallRecordItemModels.Add(callRecordItemModel);
        }

        /// <summary>
        /// 从历史记录中解析点对点联系人
        /// </summary>
        /// <param name="callRecordItemModel"></param>
        private static void ReadCallRecordContact(CallRecordItemModel callRecordItemModel)
        {
            callRecordItemModel.DisplayName = callRecordItemModel.ContactList[0].Name;
            callRecordItemModel.Contact = callRecordItemModel.ContactList[0];
            callRecordItemModel.DisplayNumber = callRecordItemModel.ContactList[0].MzNumber;
            callRecordItemModel.CallType = CallRecordType.P2P;
        }

        /// <summary>
        /// 从历史记录中解析会议联系人
        /// </summary>
        /// <param name="callRecordItemModel"></param>
        private void ReadCallRecordContactList(CallRecordItemModel callRecordItemModel)
        {
            // DisplayName comes from the participants' NameConferer values, not their Name.
            UpdateSingleMeetingDisplayName(callRecordItemModel);
            callRecordItemModel.CallPerson = "[" + callRecordItemModel.ContactList.Count + LanguageHelper.CurrentPackage["Key_MainView_Parties"] + "]";
            callRecordItemModel.CallType = CallRecordType.Meeting;
        }

        /// <summary>
        /// 会议名称更换
        /// </summary>
        public void UpdateMeetingDisplayName()
        {
            // Walks the view collection rather than the master list, so it throws if
            // SetCallRecordItemModels has not run; single-contact records are skipped.
            foreach (var item in _displayRecordItemModels)
            {
                if (item.ContactList.Count() > 1)
                {
                    UpdateSingleMeetingDisplayName(item);
                }
            }
        }
        private void UpdateSingleMeetingDisplayName(CallRecordItemModel record)
        {
            // Each += below raises its own DisplayName change notification.
            record.DisplayName = string.Empty;
            foreach (var item in record.ContactList)
            {
                record.DisplayName += item.NameConferer + "、";
            }
            if (!string.IsNullOrEmpty(record.DisplayName))
            {
                // Drops the trailing separator, e.g. participants A and B build "A、B、" and end as
                // "A、B"; an empty list keeps the empty string and skips this step.
                record.DisplayName = record.DisplayName.Remove(record.DisplayName.Length - 1, 1);
            }
        }

        /// <summary>
        /// 解析时间信息
        /// </summary>
        /// <param name="callRecordItemModel"></param>
        private void ReadCallRecordItemDateTime(CallRecordItemModel callRecordItemModel)
        {
            // Uses entry 0, the most recently added one when entries come from AddCallTime;
            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // text it cannot read.
            if (callRecordItemModel.CallTimeList.Count < 1)
                return;
            DateTime startTime = Convert.ToDateTime(callRecordItemModel.CallTimeList[0].StartTime);
            DateTime endTime = Convert.ToDateTime(callRecordItemModel.CallTimeList[0].EndTime);
            callRecordItemModel.CallDate = startTime.ToString("yyyy-MM-dd");
            callRecordItemModel.CallTimer = ConvertTimeToString(endTime - startTime);
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="searchText"></param>
        /// <param name="needSearch"></param>
        public void Search(string searchText, ObservableCollection<CallRecordItemModel> needSearch, bool isSearchMeeting = true)
        {
            // The target is emptied and refilled in master-list order.
            needSearch.Clear();
            foreach (var crim in CallRecordItemModels)
            {
                // Single-contact records for someone other than the current user match on name or
                // number; other records, a single-contact one for the user's own number included,
                // are searched by participant only when isSearchMeeting is true, and joinable
                // entries with no contacts never match.
                if (crim.ContactList.Count == 1 && crim.ContactList[0].MzNumber != UserInfoDPLService.UserAccount.Number)
                {
                    // Names are upper-cased but searchText is not, and Contains is case-sensitive,
                    // so callers must pass upper-case text: "AL" matches Alice, "al" does not;
                    // numbers are matched as given.
                    if (crim.Contact.Name.ToUpper().Contains(searchText) || crim.Contact.MzNumber.Contains(searchText))
                    {
                        needSearch.Add(crim);
                    }
                }
                else if (isSearchMeeting)
                {
                    foreach (var cm in crim.ContactList)
                    {
                        if (cm.Name.ToUpper().Contains(searchText) || cm.MzNumber.Contains(searchText))
                        {
                            needSearch.Add(crim);
                            // Break so a record with several matching participants is added once.
                            break;
                        }
                    }
                }
            }
        }

        public void CreateCallRecord(Base_CallRecordCreateEventArg args)
        {
            // The current call's type decides the branch, not anything in args.
            if (CallingInfoService.IsP2P())
            {
                NewCallRecordForP2P(args);
            }
            else
            {
                NewCallRecordForMeeting(args);
            }
        }

        public bool DeleteCallRecord(CallRecordItemModel record)
        {
            if (record == null)
                return false;
            // Returns true whenever a record is given, even if it was not in the list.
            CallRecordItemModels.Remove(record);
            return true;
        }

        public void CallRecordIsCanJoin(string creator, string room, List<string> contactNumbers)
        {
            // At most one joinable entry per room: an existing one leaves this call without
            // effect.
            var callRecordModel = CallRecordItemModels.FirstOrDefault(x => x.RoomNumber == room && x.IsMeeting == true);
            if (callRecordModel != null)
                return;
            // The entry has an empty ContactList; only CallPerson carries the party count from
            // contactNumbers.
            CallRecordItemModel record = new CallRecordItemModel();
            if (creator == UserInfoDPLService.UserAccount.Number)
            {
                record.IsGallery = true;
            }
            record.CallPerson = "[" + contactNumbers.Count + LanguageHelper.CurrentPackage["Key_MainView_Parties"] + "]";
            record.IsMeeting = true;
            record.RoomNumber = room;
            UpdateItemLanguage(record);
            // Index 0 puts the newest joinable entry above all others.
            CallRecordItemModels.Insert(0, record);
        }

        public void Clear()
        {
            // Clear raises Reset, which the CollectionChanged handler ignores, so the view
            // collection and cs are cleared here as well.
            CallRecordItemModels.Clear();

            if (_displayRecordItemModels != null)
                _displayRecordItemModels.Clear();

            cs?.Clear();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 通话时长转换
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        private string ConvertTimeToString(TimeSpan timeSpan)
        {
            // The format grows with the duration: 45 seconds gives "00'45''", 1 h 2 min 3 s gives
            // "01'02'03''", and any whole day adds a leading day field.
            string keepTime = string.Empty;
            if (timeSpan.Days > 0)
            {
                keepTime = timeSpan.ToString(@"dd\'hh\'mm\'ss\'\'");
            }
            else if (timeSpan.Hours > 0)
            {
                keepTime = timeSpan.ToString(@"hh\'mm\'ss\'\'");
            }
            else
            {
                keepTime = timeSpan.ToString(@"mm\'ss\'\'");
            }

            return keepTime;
        }

        private void NewCallRecordForMeeting(Base_CallRecordCreateEventArg args)
        {
            // Without a running WPF application no record is created.
            if (Application.Current == null)
                return;
            // Invoke runs the update synchronously on the UI thread, as the master list is
            // mirrored into a collection the view binds to.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (!args.Numbers.Any())
                    return;

                // A finished meeting with exactly the same participants is reused instead of
                // adding a new record.
                var callRecord = FindMeetingCallRecord(args.Numbers);

                if (callRecord == null)//创建
                {
                    NewMeetingCallRecord(args);
                    return;
                }
                UpdateCallRecord(args, callRecord);
            });
        }

        private CallRecordItemModel FindMeetingCallRecord(List<string> numbers)
        {
            //创建人需求，会议历史记录增加选择根据参加会议的人，如果以前参加的会议人和现在参加的会议人员一样，那么就不创建新的历史记录了。
            foreach (var record in CallRecordItemModels)
            {
                // Counts how many of the given numbers occur in the record; a match needs the same
                // contact count, a record that is not a joinable entry, and every number found in
                // any order, e.g. {A, B} matches a record with contacts B and A.
                int finedCount = 0;//相等的数量

                //判断两个会议历史记录人数是否一致
                if (record.ContactList.Count == numbers.Count && !record.IsMeeting)
                {
                    //判断两个历史记录人员是否完全相同
                    foreach (var contactNumber in numbers)
                    {
                        var contact = record.ContactList.FirstOrDefault(x => x.MzNumber == contactNumber);
                        if (contact == null)//没有相等直接继续循环下一个记录
                        {
                            break;
                        }
                        else
                        {
                            ++finedCount;
                        }
                    }
                    if (finedCount == numbers.Count)//相等
                    {
                        return record;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 创建会议类型通话历史记录，更加发送人电话号码查询会议通话历史记录
        /// </summary>
        /// <param name="args">通话历史记录事件参数</param>
        private void NewMeetingCallRecord(Base_CallRecordCreateEventArg args)
        {
            CallRecordItemModel callRecordModel = new CallRecordItemModel();
            // Localized texts first, then CallMethod, which must be set before AddCallTime copies
            // it into the new time entry.
            UpdateItemLanguage(callRecordModel);
            callRecordModel.CallType = CallRecordType.Meeting;
            callRecordModel.CallMethod = ConvertToCallMethod(args.IsSuccess, !args.IsIncoming);
            //更新通话起始时间
            callRecordModel.CallDate = DateTime.Now.Date.ToString("yyyy-MM-dd");

            AddCallTime(args, callRecordModel);

            //更新通话联系人
            foreach (var number in args.Numbers)
            {
                // Each number becomes a contact from ContactPoolModel, in the order the numbers
                // arrive.
                ContactItemModel contact = ContactPoolModel.GetInstance().GetContactByNumber(number, true);
                callRecordModel.ContactList.Add(contact);
            }
            UpdateSingleMeetingDisplayName(callRecordModel);
            callRecordModel.CallPerson = "[" + callRecordModel.ContactList.Count + LanguageHelper.CurrentPackage["Key_MainView_Parties"] + "]";

            InsertCallRecordItem(callRecordModel);
        }

        private CallRecordMethod ConvertToCallMethod(bool isSuccess, bool isCalling)
        {
            // An unanswered call is recorded as Call_Unanswered whatever its direction; callers
            // pass !IsIncoming as isCalling.
            if (!isSuccess)
            {
                return CallRecordMethod.Call_Unanswered;
            }
            else
            {
                if (isCalling)
                {
                    return CallRecordMethod.Call_Out;
                }
                else
                {
                    return CallRecordMethod.Call_In;
                }
            }
        }

        /// <summary>
        /// 生成P2P的通话历史记录
        /// </summary>
        /// <param name="args">通话历史记录事件参数</param>
        private void NewCallRecordForP2P(Base_CallRecordCreateEventArg args)
        {
            if (Application.Current == null)
                return;
            //创建人需求，通话记录不区分来电、去电，就算呼入关机，当点开进入的时候也要将通话记录显示出来，并且电话要拨出去。
            Application.Current.Dispatcher.Invoke(() =>
            {
                // An answered call without numbers is dropped, while an unanswered one falls back
                // to the number currently being called.
                if (args.IsSuccess)//接听了
                {
                    if (!args.Numbers.Any())
                        return;
                }
                else//未接听
                {
                    if (!args.Numbers.Any())
                    {
                        args.Numbers.Add(CallingInfoService.GetCallingNumberForP2P());
                    }
                }

                //创建人需求，通话记录不区分来电、去电，但是不想将错误的通话记录加入通话历史记录，在此处先解析电话号码
                string callNumber = args.Numbers[0];
                // An empty first number is replaced by the current calling number and written back
                // into args so later steps see it.
                if (string.IsNullOrEmpty(callNumber) && !string.IsNullOrEmpty(CallingInfoService.GetCallingNumberForP2P()))
                {
                    callNumber = CallingInfoService.GetCallingNumberForP2P();
                    args.Numbers[0] = callNumber;
                }
                //增加偶现bug，bug原因不是极其明了，预防措施为在电话号码为空的时候不将此次通话记录加入历史记录
                if (string.IsNullOrEmpty(callNumber))
                    return;
                // Existing P2P records are found by DisplayNumber; a hit is refreshed and moved,
                // otherwise a new record is created.
                var callRecord = CallRecordItemModels.FirstOrDefault(x => x.DisplayNumber == callNumber);
                if (callRecord != null)
                {
                    UpdateCallRecord(args, callRecord);
                }
                else
                {
                    CreateNewCallRecord(args);
                }
            });
        }

        private void CreateNewCallRecord(Base_CallRecordCreateEventArg args)
        {
            CallRecordItemModel callRecordModel = new CallRecordItemModel();
            UpdateItemLanguage(callRecordModel);
            callRecordModel.CallType = CallRecordType.P2P;
            callRecordModel.CallMethod = ConvertToCallMethod(args.IsSuccess, !args.IsIncoming);
            //更新通话起始时间
            callRecordModel.CallDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
            AddCallTime(args, callRecordModel);

            //更新通话联系人
            var contact = ContactPoolModel.GetInstance().GetContactByNumber(args.Numbers[0], true);
            // The contact becomes both Contact and the sole ContactList entry, which makes the
            // record count as P2P and searchable; DisplayNumber lets the next call with this
            // number find it.
            callRecordModel.Contact = contact;
            callRecordModel.ContactList.Add(contact);
            callRecordModel.DisplayName = contact.Name;
            callRecordModel.DisplayNumber = contact.MzNumber;

            InsertCallRecordItem(callRecordModel);
        }

        /// <summary>
        /// 创建如历史记录列表中，普通记录在会议记录下面
        /// </summary>
        /// <param name="callRecord">通话历史记录实体</param>
        private void InsertCallRecordItem(CallRecordItemModel callRecord)
        {
            // The last joinable entry marks the end of the top block; e.g. with entries [room,
            // room, call] the new record goes to index 2, or to index 0 when no joinable entry
            // exists.
            var lastMeeting = CallRecordItemModels.LastOrDefault(x => x.IsMeeting);
            if (lastMeeting == null)
            {
                CallRecordItemModels.Insert(0, callRecord);
            }
            else
            {
                int index = CallRecordItemModels.IndexOf(lastMeeting);
                CallRecordItemModels.Insert(index + 1, callRecord);
            }
        }

        /// <summary>
        /// 更新已有历史记录
        /// </summary>
        /// <param name="args">通话历史记录事件参数</param>
        /// <param name="record">活跃历史记录实体</param>
        private void UpdateCallRecord(Base_CallRecordCreateEventArg args, CallRecordItemModel record)
        {
            // The outcome of this latest call replaces the record's previous CallMethod before
            // AddCallTime copies it.
            record.CallMethod = ConvertToCallMethod(args.IsSuccess, !args.IsIncoming);

            AddCallTime(args, record);

            //更新通话次数
            int count = record.CallTimeList.Count();
            // The count includes the entry just added, e.g. a record with one earlier call shows
            // "(2)".
            record.CallCount = "(" + count + ")";
            //更新通话日期
            record.CallDate = DateTime.Now.Date.ToString("yyyy-MM-dd");

            // Removing and re-inserting moves the record just below the joinable entries; both
            // steps are mirrored into the view.
            CallRecordItemModels.Remove(record);
            InsertCallRecordItem(record);
        }

        private void AddCallTime(Base_CallRecordCreateEventArg args, CallRecordItemModel record)
        {
            DateTime startTime = Convert.ToDateTime(args.StartTime);
            // KeepTime is parsed as a time of day and only its hours, minutes and seconds are
            // used, so durations stay under 24 hours, e.g. "00:05:30" gives an end 5 min 30 s
            // after the start and CallTimer "05'30''".
            DateTime time = Convert.ToDateTime(args.KeepTime);
            DateTime endTime = startTime.Add(new TimeSpan(time.Hour, time.Minute, time.Second));
            string startStr = startTime.ToString("yyyy-MM-dd HH:mm:ss");
            string endStr = endTime.ToString("yyyy-MM-dd HH:mm:ss");
            record.CallTimer = ConvertTimeToString(endTime - startTime);

            //在通话时间集合添加一条信息
            CallRecordTimeModel crtm = new CallRecordTimeModel(startStr, endStr);
            crtm.CallMethod = record.CallMethod;
            // Morning/afternoon flag taken from the clock at recording time, 0 before noon and 1
            // after, not from the call's start time.
            crtm.TimeType = DateTime.Now.Hour < 12 ? 0 : 1;
            crtm.StartDate = startTime.ToString("yyyy-MM-dd");
            crtm.StartHour = startTime.ToString("HH:mm");
            crtm.CallTime = record.CallTimer;

            // Index 0 keeps the newest call first in CallTimeList.
            record.CallTimeList.Insert(0, crtm);
        }

        /// <summary>
        /// 更新异地化参数
        /// </summary>
        /// <param name="callRecordItemModel"></param>
        private static void UpdateItemLanguage(CallRecordItemModel callRecordItemModel)
        {
            // Called for new records and on language change; it sets these four texts only and
            // leaves DisplayName and CallPerson alone.
            callRecordItemModel.NoAnswer = LanguageHelper.CurrentPackage["Key_MainView_CallMethod"];
            callRecordItemModel.JoinText = LanguageHelper.CurrentPackage["Key_MainView_Join"];
            callRecordItemModel.DisbandText = LanguageHelper.CurrentPackage["Key_MainView_DisBand"];
            callRecordItemModel.CallingText = LanguageHelper.CurrentPackage["Key_MainView_CallingText"];
        }
        #endregion
    }
}
