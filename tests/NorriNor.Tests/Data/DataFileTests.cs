using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NorriNor.Helpers;
using NorriNor.Models;
using Xunit;

namespace NorriNor.Tests.Data
{
    /// <summary>
    /// The data files the jobs read, each through the reader the code reads it with: the embedded
    /// time-zone and phone-region lists (JsonHelper, from the app's own assembly by the names it
    /// builds from the language), Config/SoftwareInfo.dat (XmlHelper into SoftwareInfoModel) and
    /// the word lists of Properties.Resources (SensitiveWordsHelper).
    /// </summary>
    public class DataFileTests
    {
        private static T InLanguage<T>(string language, Func<T> read)
        {
            string saved = SoftwareInfoModel.Instance.Language;
            SoftwareInfoModel.Instance.Language = language;
            try
            {
                return read();
            }
            finally
            {
                SoftwareInfoModel.Instance.Language = saved;
            }
        }

        [Fact]
        public void EachLanguageHasItsOwnTimeZoneList_OfZonesTheTimeDatabaseKnows()
        {
            var chinese = InLanguage("zh-cn", JsonHelper.GetTimeZoneJson);
            var english = InLanguage("en-us", JsonHelper.GetTimeZoneJson);

            foreach (var list in new[] { chinese, english })
            {
                Assert.True(list.Count > 100);
                Assert.All(list, tz =>
                {
                    // TimeZoneHelper takes a zone it does not know for the system zone.
                    Assert.NotNull(NodaTime.DateTimeZoneProviders.Tzdb.GetZoneOrNull(tz.zone_Id));
                    Assert.False(string.IsNullOrEmpty(tz.zone) || string.IsNullOrEmpty(tz.regionName));
                });
                Assert.StartsWith("(GMT-12:00)", list[0].time);
            }
            // The booking screens fall back to Shanghai; the Chinese list is not the English one
            // the reader falls back to.
            Assert.NotEqual(english.Single(tz => tz.zone_Id == "Asia/Shanghai").zone, chinese.Single(tz => tz.zone_Id == "Asia/Shanghai").zone);
        }

        [Fact]
        public void EachLanguageHasItsOwnPhoneRegionList_WithCodesThatStartWithPlus()
        {
            var chinese = InLanguage("zh-cn", JsonHelper.GetPhoneRegion);
            var english = InLanguage("en-us", JsonHelper.GetPhoneRegion);

            foreach (var list in new[] { chinese, english })
            {
                Assert.True(list.Count > 200);
                // The screens send the selected code without its first character as areaCode.
                Assert.All(list, area => Assert.Matches(@"^\+\d+$", area.Code));
                Assert.All(list, area => Assert.False(string.IsNullOrEmpty(area.Name)));
            }
            Assert.Equal("China", english.Single(area => area.Code == "+86").Name);
            Assert.Equal("中国", chinese.Single(area => area.Code == "+86").Name);
        }

        [Fact]
        public void SoftwareInfoHoldsTheDefaultServerInElementsTheModelReads()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Config", "SoftwareInfo.dat");

            var settings = XmlHelper.Read<SoftwareInfoModel>(path);

            Assert.NotNull(settings);
            // XmlSerializer passes over an element it has no property for.
            Assert.All(XDocument.Load(path).Root.Elements(), e => Assert.NotNull(typeof(SoftwareInfoModel).GetProperty(e.Name.LocalName)));
            var defaults = new SoftwareInfoModel();
            Assert.Equal(defaults.GetSysConfigUrl, settings.GetSysConfigUrl);
            Assert.True(Uri.IsWellFormedUriString(settings.GetSysConfigUrl, UriKind.Absolute));
            Assert.Equal("5222", settings.Port);
            Assert.Equal(defaults.Language, settings.Language);
            Assert.False(settings.IsPrivate);
        }

        [Fact]
        public void AWordOfEveryListIsCaught_AndPlainTextIsNot()
        {
            // The lists in the order MainViewModelService.LoadSensitiveWords loads them.
            string[] lists =
            {
                Properties.Resources.反动, Properties.Resources.广告, Properties.Resources.政治类,
                Properties.Resources.暴恐词库, Properties.Resources.民生, Properties.Resources.涉枪涉爆违法信息关键词,
                Properties.Resources.网址, Properties.Resources.色情词库, Properties.Resources.敏感词,
            };
            foreach (string list in lists)
                SensitiveWordsHelper.InitHashSet(list, '\n');
            SensitiveWordsHelper.initWordsLib();

            foreach (string list in lists)
            {
                string word = list.Split('\n').Last().Trim();
                Assert.Equal(new[] { word }, SensitiveWordsHelper.getAllSW("明天九点" + word + "，请准时"));
            }
            Assert.Empty(SensitiveWordsHelper.getAllSW("明天九点开会，请准时"));
        }
    }
}
