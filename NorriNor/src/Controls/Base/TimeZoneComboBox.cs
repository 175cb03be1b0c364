/*
 * Fills the combo box with time-zone display strings each time the control raises Loaded. Entries
 * come from JsonHelper.GetTimeZoneJson; each becomes a TimeZoneSource that pairs its time with
 * "regionName-zone". Each pair is then joined as "time zone" into a new string list that becomes
 * ItemsSource, so items and SelectedItem are plain strings.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NorriNor.Helpers;

namespace NorriNor.Controls.Base
{
    public class MTimeZoneComboBox : ComboBox
    {
        public bool IsEnLanguage
        {
            get { return (bool)GetValue(IsEnLanguageProperty); }
            set { SetValue(IsEnLanguageProperty, value); }
        }

        public static readonly DependencyProperty IsEnLanguageProperty =
            DependencyProperty.Register("IsEnLanguage", typeof(bool), typeof(MTimeZoneComboBox), new PropertyMetadata());

        List<TimeZoneJson> TimezoneJson = new List<TimeZoneJson>();
        List<TimeZoneSource> TimezoneList = new List<TimeZoneSource>();

        public MTimeZoneComboBox()
        {
            Loaded += MTimeZoneComboBox_Loaded;
        }

        private void MTimeZoneComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree, and clearing first
            // keeps TimezoneList from gathering a second copy of every entry.
            TimezoneList.Clear();
            TimezoneJson.Clear();

            TimezoneJson = JsonHelper.GetTimeZoneJson();

            for (int i = 0; i < TimezoneJson.Count; i++)
            {
                // For example, time "+08:00", regionName "Asia" and zone "East" give Zone
                // "Asia-East", and the line built below reads "+08:00 Asia-East".
                TimezoneList.Add(new TimeZoneSource(TimezoneJson[i].time, TimezoneJson[i].regionName + "-" + TimezoneJson[i].zone));
            }

            var timeZoneList = new List<string>();
            for (int i = 0; i < TimezoneList.Count; i++)
            {
                timeZoneList.Add($"{TimezoneList[i].Time} {TimezoneList[i].Zone}");
            }
            this.ItemsSource = timeZoneList;
        }
    }
    /// <summary>
    /// Pairs one entry's time text with its combined region and zone label, used only while
    /// building the display strings.
    /// </summary>
    class TimeZoneSource
    {
        public string Time { get; set; }
        public string Zone { get; set; }
        public TimeZoneSource(string time, string zone)
        {
            Time = time;
            Zone = zone;
        }
    }
}
