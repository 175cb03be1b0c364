/*
 * Reads and writes whole UTF-8 text files, and loads two embedded JSON lists that depend on the
 * language: time zones sorted by GMT offset, and phone regions flattened into AreaSource entries.
 * Both lists are cached in static fields along with the SoftwareInfoModel.Instance.Language value
 * they were built for, so a call reloads only after that language changes. Each loader first tries
 * the resource for the current language. If reading, parsing or sorting fails, it falls back to a
 * fixed resource: the EN time-zone file or the cn phone-region file.
 */
using MControls.Controls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using NorriNor.Models;
using NorriNor.Services;

namespace NorriNor.Helpers
{
    public class JsonHelper
    {
        #region 配置文件
        /// <summary>
        /// Replaces the file's contents. OpenOrCreate keeps an existing file, so the stream is
        /// rewound and truncated to zero length before writing; otherwise a shorter text would
        /// leave the old tail behind. WriteLine adds a line terminator after the text.
        /// </summary>
        public static void WriteJsonFile(string path, string jsonConents)
        {
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Seek(0, SeekOrigin.Begin);
                fs.SetLength(0);
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    sw.WriteLine(jsonConents);

                }
            }
        }

        /// <summary>
        /// A missing file is created empty by OpenOrCreate, and an empty string is returned instead
        /// of an exception. The file is opened with FileShare.ReadWrite, so other handles may read
        /// or write it at the same time.
        /// </summary>
        public static string GetJsonFile(string filepath)
        {
            string jsonstring = string.Empty;
            using (FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
                {
                    jsonstring = sr.ReadToEnd().ToString();
                }
            }
            return jsonstring;
        }
        #endregion

        #region 获取服务器类别
        /// <summary>
        /// Language that sortedTimeZones was built for; it is null until the first load.
        /// </summary>
        private static string language;

        /// <summary>
        /// Cached result, handed to every caller as the same list instance, so any change a caller
        /// makes to it is seen by later callers.
        /// </summary>
        private static List<TimeZoneJson> sortedTimeZones = null;

        /// <summary>
        /// Returns the cached list when the language is unchanged. A failure that escapes the
        /// fallback yields a new empty list that is not cached. This includes a null Language,
        /// which equals the initial null field, reaches Split and throws.
        /// </summary>
        public static List<TimeZoneJson> GetTimeZoneJson()
        {
            try
            {
                if (SoftwareInfoModel.Instance.Language == language)
                {
                    if (sortedTimeZones != null)
                        return sortedTimeZones;
                }
                language = SoftwareInfoModel.Instance.Language;
                Assembly assembly = Assembly.GetExecutingAssembly();
                string jsonContent = string.Empty;
                string languageFilePath = string.Empty;
                // Maps the language tag to the resource suffix. zh-cn gives CN and zh-tw gives TW;
                // any other tag uses its part before the dash, so en-us gives EN, and a tag
                // without a dash such as fr gives FR.
                if (language == "zh-cn" || language == "zh-tw")
                    languageFilePath = language.Split('-')[1].ToUpper();
                else
                    languageFilePath = language.Split('-')[0].ToUpper();
                languageFilePath = "NorriNor.Resources.TimeZoneJson_" + languageFilePath + ".json";
                try
                {
                    // A missing resource makes GetManifestResourceStream return null and the
                    // StreamReader constructor throw, which sends control to the EN fallback
                    // below.
                    using (Stream stream = assembly.GetManifestResourceStream(languageFilePath))
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            jsonContent = reader.ReadToEnd();
                        }
                    }

                    var timeZones = JsonConvert.DeserializeObject<List<TimeZoneJson>>(jsonContent);
                    // The sort key is the offset in minutes parsed from time, which must hold GMT
                    // followed by hours, a colon, and minutes ending at a colon or parenthesis.
                    // For example, (GMT+05:30) gives 5*60+30 = 330 and (GMT-03:30) gives -3*60-30
                    // = -210. ToList forces the sort inside the try, so a string that does not
                    // parse triggers the fallback. OrderBy is stable, so equal offsets keep their
                    // file order.
                    sortedTimeZones = timeZones
                            .OrderBy(tz =>
                            {
                                // 解析时间字符串中的GMT偏移
                                string offsetStr = tz.time.Substring(tz.time.IndexOf("GMT") + 3);
                                offsetStr = offsetStr.TrimStart('+');
                                string[] parts = offsetStr.Split(':', ')');
                                int hours = int.Parse(parts[0]);
                                int minutes = int.Parse(parts[1]);

                                // 处理负偏移
                                if (hours < 0)
                                    minutes = -minutes;

                                // 计算总偏移（分钟）
                                return hours * 60 + minutes;
                            }).ToList();
                }
                catch (Exception)
                {
                    // Repeats the same load and sort with the EN resource; if that also fails, the
                    // outer catch returns an empty list.
                    languageFilePath = "NorriNor.Resources.TimeZoneJson_EN.json";
                    using (Stream stream = assembly.GetManifestResourceStream(languageFilePath))
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            jsonContent = reader.ReadToEnd();
                        }
                    }
                    var timeZones = JsonConvert.DeserializeObject<List<TimeZoneJson>>(jsonContent);
                    sortedTimeZones = timeZones
                            .OrderBy(tz =>
                            {
                                // 解析时间字符串中的GMT偏移
                                string offsetStr = tz.time.Substring(tz.time.IndexOf("GMT") + 3);
                                offsetStr = offsetStr.TrimStart('+');
                                string[] parts = offsetStr.Split(':', ')');
                                int hours = int.Parse(parts[0]);
                                int minutes = int.Parse(parts[1]);

                                // 处理负偏移
                                if (hours < 0)
                                    minutes = -minutes;

                                // 计算总偏移（分钟）
                                return hours * 60 + minutes;
                            }).ToList();
                }
                return sortedTimeZones;
            }
            catch
            {
                return new List<TimeZoneJson>();
            }
        }
        #endregion

        #region 手机区域
        /// <summary>
        /// Language that PhoneRegion was built for. The first call with a non-null language always
        /// loads, because PhoneRegion is still null.
        /// </summary>
        private static string Phonelanguage = string.Empty;

        private static List<AreaSource> PhoneRegion = null;

        /// <summary>
        /// A null Language returns a new empty list without touching the cache. There is no outer
        /// catch here, so a failure in the cn fallback propagates to the caller. Entries keep the
        /// resource's order and are not sorted.
        /// </summary>
        public static List<AreaSource> GetPhoneRegion()
        {
            if (SoftwareInfoModel.Instance.Language == null)
                return new List<AreaSource>();
            if (SoftwareInfoModel.Instance.Language == Phonelanguage)
            {
                if (PhoneRegion != null)
                    return PhoneRegion;
            }
            Phonelanguage = SoftwareInfoModel.Instance.Language;
            Assembly assembly = Assembly.GetExecutingAssembly();
            string jsonContent = string.Empty;
            string languageFilePath = string.Empty;
            // The resource suffix is lower case: zh-cn gives cn, zh-tw gives tw, en-us gives en,
            // and a tag without a dash falls back to cn. For example, en-us loads
            // NorriNor.Resources.PhoneRegion.en_countryCode.json.
            if (Phonelanguage.Contains('-'))
            {
                if (Phonelanguage == "zh-cn" || Phonelanguage == "zh-tw")
                    languageFilePath = Phonelanguage.Split('-')[1].ToLower();
                else
                    languageFilePath = Phonelanguage.Split('-')[0].ToLower();
            }
            else
            {
                languageFilePath = "cn";
            }
            languageFilePath = "NorriNor.Resources.PhoneRegion." + languageFilePath + "_countryCode.json";
            try
            {
                using (Stream stream = assembly.GetManifestResourceStream(languageFilePath))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        jsonContent = reader.ReadToEnd();
                    }
                }
                // Flattens each group's data items, in order, into one list of AreaSource built
                // from countryName and phoneCode. The group key and countryCode are not carried
                // over.
                List<PhoneRegionList> sortedPhoneRegion = JsonConvert.DeserializeObject<List<PhoneRegionList>>(jsonContent);
                PhoneRegion = new List<AreaSource>();
                foreach (var item in sortedPhoneRegion)
                {
                    foreach (var item1 in item.data)
                    {
                        PhoneRegion.Add(new AreaSource(item1.countryName, item1.phoneCode));
                    }
                }
            }
            catch (Exception e)
            {
                // Loads the cn resource the same way. PhoneRegion is rebuilt from a new list, so
                // any partial list from the failed attempt is discarded.
                languageFilePath = "NorriNor.Resources.PhoneRegion.cn_countryCode.json";
                using (Stream stream = assembly.GetManifestResourceStream(languageFilePath))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        jsonContent = reader.ReadToEnd();
                    }
                }
                List<PhoneRegionList> sortedPhoneRegion = JsonConvert.DeserializeObject<List<PhoneRegionList>>(jsonContent);
                PhoneRegion = new List<AreaSource>();
                foreach (var item in sortedPhoneRegion)
                {
                    foreach (var item1 in item.data)
                    {
                        PhoneRegion.Add(new AreaSource(item1.countryName, item1.phoneCode));
                    }
                }
            }
            return PhoneRegion;
        }
        #endregion
    }

    /// <summary>
    /// Element type of the time-zone resource, filled by JsonConvert by property name. Of its
    /// properties, only time is read here, for the offset sort.
    /// </summary>
    public class TimeZoneJson
    {
        public int key { get; set; }

        public string zone_Id { get; set; }

        public string time { get; set; }

        public string zone { get; set; }

        public string regionName { get; set; }
    }

    /// <summary>
    /// Element type of the phone-region resource: each object is a group whose data array holds the
    /// country entries.
    /// </summary>
    public class PhoneRegionList
    {
        public string key { get; set; }

        public class DataItem
        {
            public string countryName { get; set; }

            public string phoneCode { get; set; }

            public string countryCode { get; set; }
        }

        public List<DataItem> data { get; set; }
    }
}
