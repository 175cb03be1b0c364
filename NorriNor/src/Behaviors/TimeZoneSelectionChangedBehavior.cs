/*
 * Moves the meeting's start and end times into a newly chosen time zone when a time zone ComboBox
 * changes its selection. It logs the old and new items and indexes. It acts only when one listed
 * item replaces another, so a first selection or a cleared selection leaves the view model alone.
 * Both indexes pick entries from the view model's TimeZoneJsonList, so the ComboBox items must
 * line up with that list.
 */
using System;
using NorriNor.Helpers;
using NorriNor.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace NorriNor.Behaviors
{
    class TimeZoneSelectionChangedBehavior : Behavior<ComboBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectionChanged += OnSelectionChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SelectionChanged -= OnSelectionChanged;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.RemovedItems.Count > 0)
            {
                Console.WriteLine("事件由更改SelectedIndex引起");
            }
            else
            {
                Console.WriteLine("事件由其他原因引起");
            }

            var oldValue = e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null;
            var newValue = e.AddedItems.Count > 0 ? e.AddedItems[0] : null;

            Console.WriteLine($"更改前的值: {oldValue}");
            Console.WriteLine($"更改后的值: {newValue}");

            // The old index is looked up from the removed item because SelectedIndex already holds
            // the new choice. A removed item that is no longer in Items gives -1, which skips the
            // update.
            int oldIndex = e.RemovedItems.Count > 0 ? AssociatedObject.Items.IndexOf(e.RemovedItems[0]) : -1;
            int newIndex = e.AddedItems.Count > 0 ? AssociatedObject.SelectedIndex : -1;

            Console.WriteLine($"更新前的 SelectedIndex: {oldIndex}");
            Console.WriteLine($"更新后的 SelectedIndex: {newIndex}");

            if (oldIndex != -1 && newIndex != -1)
            {
                //ViewModel from the event sender
                AppointMeetingViewModel viewModel = AssociatedObject.DataContext as AppointMeetingViewModel;

                string old_zoneId = viewModel.TimeZoneJsonList[oldIndex].zone_Id;
                string new_zoneId = viewModel.TimeZoneJsonList[newIndex].zone_Id;

                // The date and the hour and minute fields are joined into text such as "<date>
                // 9:30" and parsed, so together they must form a time DateTime.Parse accepts.
                DateTime oldStartTime = DateTime.Parse($"{viewModel.StartDate.ToString("yyyy-MM-dd")} {viewModel.StartTimeHour}:{viewModel.StartTimeMin}");
                DateTime startTime = TimeZoneHelper.ConvertTimezone(old_zoneId, new_zoneId, oldStartTime);

                DateTime oldEndTime = DateTime.Parse($"{viewModel.EndDate.ToString("yyyy-MM-dd")} {viewModel.EndTimeHour}:{viewModel.EndTimeMin}");
                DateTime endTime = TimeZoneHelper.ConvertTimezone(old_zoneId, new_zoneId, oldEndTime);

                //获取今天0点 使用新时区
                var newUsedTimeZoneToday0AM = TimeZoneHelper.GetTimeFromTimeZone(new_zoneId);
                
                // TimeZoneId switches to the new zone even when the time fields below are left
                // unchanged.
                viewModel.TimeZoneId = new_zoneId;

                //如果新时区与旧时区没有差距 说明没变化 
                TimeSpan ts = oldStartTime.Subtract(startTime); //获取时间差
                // For example, 9:30 converted to 10:30 gives a difference of -60 minutes, which is
                // outside the window, so the fields are rewritten.
                if (-10 <= ts.TotalMinutes && ts.TotalMinutes <= 10)
                {
                    //相差10分钟内 意味时区没变化 
                    Console.WriteLine("两地时间相差10分钟内，说明时区没变化，无需更新时间项");
                }
                else
                {
                    viewModel._isNeedValidate = false;

                    // 更新 DatePicker 起始或结束日期
                    viewModel.SetBlackoutDates(DateTime.MinValue, newUsedTimeZoneToday0AM.AddDays(-1));
                    // 更新 TimePicker 起始或结束时间
                    viewModel.SetNewDateTimeInfo( startTime, endTime);

                    viewModel._isNeedValidate = true;
                }
            }
        }
    }


}
