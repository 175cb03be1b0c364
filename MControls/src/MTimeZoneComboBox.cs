/*
 * Drop-down of time zones whose items are plain strings such as "(GMT+08:00) China Standard Time -
 * Beijing". On Loaded, three parallel comma lists are paired into TimeZoneSource values, with
 * names in English or Chinese according to IsEnLanguage, sorted by their offset label, given the
 * Beijing entry at the top, and flattened into strings for ItemsSource with that first entry
 * selected. TimeZoneSource only carries the offset label and the zone name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MControls.Controls
{
    /// <summary>
    /// zone list
    /// </summary>
    public class MTimeZoneComboBox : ComboBox
    {
        private List<TimeZoneSource> TimezoneList = new List<TimeZoneSource>();

        /// <summary>
        /// Parallel lists: entry i of the Chinese names, English names and offsets belong together.
        /// The loops index all three up to the Chinese count, so the lists must stay equally long
        /// and in the same order.
        /// </summary>
        private string RegionCN = "格林威治标准时间,中欧时间 - 柏林,东欧标准时间 - 雅典,莫斯科标准时间 - 莫斯科,海湾标准时间,巴基斯坦标准时间,孟加拉标准时间,中南半岛时间 - 曼谷,中国标准时间 - 北京,日本标准时间,海参威标准时间 - 海参威,所罗门群岛时间,瑙鲁时间,新西兰时间,亚速尔群岛时间,南乔治亚岛时间,巴西利亚标准时间 - 圣保罗,委内瑞拉时间,北美东部时间 - 纽约,北美中部时间 - 芝加哥,北美山区时间 - 丹佛,北美太平洋时间 - 洛杉矶,阿拉斯加时间 - 安克雷奇,夏威夷-阿留申标准时间,纽埃时间";

        private string RegionEN = "Greenwich Mean Time,Central European Time - Berlin,Eastern European Time - Athens,Moscow Standard Time - Moscow,Gulf Standard Time,Pakistan Standard Time,Bangladesh Standard Time,Indochina Time - Bangkok,China Standard Time - Beijing,Japan Standard Time,Vladivostok Standard Time - Vladivostok,Solomon Islands Time,Nauru Time,New Zealand Time,Azores Time,South Georgia Time,Brasilia Standard Time - Sao Paulo,Venezuela Time,Eastern Time - New York,Central Time - Chicago,Mountain Time - Denver,Pacific Time - Los Angeles,Alaska Time - Anchorage,Hawaii-Aleutian Standard Time,Niue Time";


        private string RegionTime = "(GMT+00:00),(GMT+01:00),(GMT+02:00),(GMT+03:00),(GMT+04:00),(GMT+05:00),(GMT+06:00),(GMT+07:00),(GMT+08:00),(GMT+09:00),(GMT+10:00),(GMT+11:00),(GMT+12:00),(GMT+13:00),(GMT-01:00),(GMT-02:00),(GMT-03:00),(GMT-04:00),(GMT-05:00),(GMT-06:00),(GMT-07:00),(GMT-08:00),(GMT-09:00),(GMT-10:00),(GMT-11:00)";


        public MTimeZoneComboBox()
        {
            Loaded += MTimeZoneComboBox_Loaded;

        }

        private void MTimeZoneComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Cleared first because Loaded can fire again when the control re-enters the visual
            // tree.
            TimezoneList.Clear();
            var cnS = RegionCN.Split(',');
            var enS = RegionEN.Split(',');
            var tiS = RegionTime.Split(',');
            if (IsEnLanguage)
            {
                for (int i = 0; i < cnS.Length; i++)
                {
                    TimezoneList.Add(new TimeZoneSource(tiS[i], enS[i]));
                }
            }
            else
            {
                for (int i = 0; i < cnS.Length; i++)
                {
                    TimezoneList.Add(new TimeZoneSource(tiS[i], cnS[i]));
                }
            }
            // Ordering compares the label text with the culture-aware default string comparer, not
            // the numeric offset, so the order follows how the labels sort as strings.
            TimezoneList = TimezoneList.AsEnumerable().OrderBy(t => t.Time).ToList();



            // Beijing is placed first so SelectedIndex 0 below picks it by default; its sorted
            // entry also stays in the list.
            if (IsEnLanguage)
                TimezoneList.Insert(0, new TimeZoneSource("(GMT+08:00)", "China Standard Time - Beijing"));
            else
                TimezoneList.Insert(0, new TimeZoneSource("(GMT+08:00)", "中国标准时间 - 北京"));

            // Each item becomes time and zone joined by a space, so selected values are these
            // display strings, not TimeZoneSource objects.
            var source = new List<string>();
            for (int i = 0; i < TimezoneList.Count; i++)
            {
                source.Add(TimezoneList[i].Time + " " + TimezoneList[i].Zone);
            }

            ItemsSource = source;
            SelectedIndex = 0;
        }

        public static readonly DependencyProperty SelectedNoProperty =
    DependencyProperty.Register("SelectedNo", typeof(string),
        typeof(MTimeZoneComboBox), new PropertyMetadata(""));

        public string SelectedNo
        {
            get { return (string)GetValue(SelectedNoProperty); }
            set { SetValue(SelectedNoProperty, value); }
        }

        public static readonly DependencyProperty IsEnLanguageProperty =
            DependencyProperty.Register("IsEnLanguage", typeof(bool),
                typeof(MTimeZoneComboBox), new PropertyMetadata(false));

        public bool IsEnLanguage
        {
            get { return (bool)GetValue(IsEnLanguageProperty); }
            set { SetValue(IsEnLanguageProperty, value); }
        }
    }

    /// <summary>
    ///  zone 
    /// </summary>
    public class TimeZoneSource
    {
        public string Time
        {
            get;
            set;
        }

        public string Zone
        {
            get;
            set;
        }

        public TimeZoneSource(string time, string zone)
        {
            Time = time;
            Zone = zone;
        }

    }
}
