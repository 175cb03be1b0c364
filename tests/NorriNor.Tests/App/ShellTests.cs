using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using NorriNor.Helpers;
using NorriNor.Models;
using Xunit;

namespace NorriNor.Tests.App
{
    /// <summary>
    /// The rules under the app's screens that run without WPF: meeting times across time zones,
    /// the saved user settings and the contact lookup and search.
    /// </summary>
    public class ShellTests
    {
        [Fact]
        public void ConvertTimezoneMovesAMeetingTimeBetweenZones_AndAnUnknownZoneCountsAsTheSystemOne()
        {
            var shanghai = new DateTime(2024, 5, 1, 9, 30, 0);
            Assert.Equal(new DateTime(2024, 5, 1, 2, 30, 0), TimeZoneHelper.ConvertTimezone("Asia/Shanghai", "Europe/London", shanghai));
            // London keeps winter time in January: the gap is eight hours, not seven.
            Assert.Equal(new DateTime(2024, 1, 15, 1, 30, 0), TimeZoneHelper.ConvertTimezone("Asia/Shanghai", "Europe/London", new DateTime(2024, 1, 15, 9, 30, 0)));
            Assert.Equal(new DateTime(2024, 4, 30, 21, 30, 0), TimeZoneHelper.ConvertTimezone("Asia/Shanghai", "America/New_York", shanghai));

            string system = NodaTime.DateTimeZoneProviders.Tzdb.GetSystemDefault().Id;
            Assert.Equal(TimeZoneHelper.ConvertTimezone(system, "Asia/Tokyo", shanghai), TimeZoneHelper.ConvertTimezone("No/Such_Zone", "Asia/Tokyo", shanghai));

            var tokyoNow = TimeZoneHelper.GetTimeFromTimeZone("Asia/Tokyo");
            Assert.InRange((tokyoNow - DateTime.UtcNow.AddHours(9)).TotalMinutes, -1, 1);
        }

        [Fact]
        public void UserSettingsSurviveTheXmlFileTheyAreKeptIn()
        {
            var user = new UserInfoModel
            {
                Number = "1234567890",
                NickName = "张三",
                IsExitToTry = true,
                AECIndex = 2,
                AudioSpeakerName = "Speakers",
                IsNotChoiceDefaultMic = true,
                VideoDeviceIndex = 1,
                ModifyUserInfo = new CurrentModifyUserInfo { Name = "李四", Number = "100", NewNumber = "200", Type = 1 },
            };
            string path = Path.Combine(Path.GetTempPath(), "norrinor-user-" + Guid.NewGuid().ToString("N") + ".data");
            try
            {
                XmlHelper.Write(user, path);
                var read = XmlHelper.Read<UserInfoModel>(path);
                Assert.Equal("1234567890", read.Number);
                Assert.Equal("张三", read.NickName);
                Assert.True(read.IsExitToTry);
                Assert.Equal(2, read.AECIndex);
                Assert.Equal("Speakers", read.AudioSpeakerName);
                Assert.True(read.IsNotChoiceDefaultMic);
                Assert.Equal(1, read.VideoDeviceIndex);
                Assert.Equal("200", read.ModifyUserInfo.NewNumber);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ContactPoolFindsSavedAndNewlyListedContacts_SearchesByNameOrNumber_AndForgetsDeletedOnes()
        {
            var pool = ContactPoolModel.GetInstance();
            pool.Clear();
            var saved = new ObservableCollection<ContactItemModel>
            {
                new ContactItemModel("Alice", "123 456 7890", false),
                new ContactItemModel("Bob", "2000", false),
            };
            var shown = new ObservableCollection<ContactItemModel>(saved);
            pool.SetAllContact(saved);
            pool.SetDisplayContactItems(shown);
            // Added on the main screen after the server list came.
            shown.Add(new ContactItemModel("Carol", "3000", false));

            var alice = pool.GetContactByNumber("1234567890");
            Assert.Equal("Alice", alice.Name);
            Assert.True(alice.IsExistContactList);
            Assert.Equal("Alice", alice.NameConferer);
            Assert.Equal("Carol", pool.GetContactByNumber("3000").Name);
            Assert.Null(pool.GetContactByNumber("4000"));

            var result = new ObservableCollection<ContactItemModel> { new ContactItemModel("stale", "0", false) };
            pool.Search("bo", result);
            Assert.Equal(new[] { "Bob" }, result.Select(c => c.Name));
            pool.Search("456 78", result);
            Assert.Equal(new[] { "Alice" }, result.Select(c => c.Name));
            pool.Search("", result);
            Assert.Equal(3, result.Count);

            // A delete leaves the saved list at once and the shown list when the server confirms it.
            pool.DeleteSavedContact("2000");
            Assert.NotNull(pool.GetContactByNumber("2000"));
            shown.Remove(shown.First(c => c.MzNumber == "2000"));
            Assert.Null(pool.GetContactByNumber("2000"));
            pool.Clear();
        }
    }
}
