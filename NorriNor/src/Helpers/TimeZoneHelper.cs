using System;
using System.Linq;
using NodaTime;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Meeting times between IANA time zones (the zone_Id of the time-zone list and the system
    /// zone from DateTimeZoneProviders.Tzdb). A zone id the database does not know is taken as the
    /// system zone.
    /// </summary>
    public class TimeZoneHelper
    {
        private static DateTimeZone GetZone(string zoneId)
        {
            return (zoneId == null ? null : DateTimeZoneProviders.Tzdb.GetZoneOrNull(zoneId)) ?? DateTimeZoneProviders.Tzdb.GetSystemDefault();
        }

        /// <summary>
        /// 把一个时区的时间换算为另一个时区的时间
        /// </summary>
        public static DateTime ConvertTimezone(string fromZoneId, string toZoneId, DateTime time)
        {
            var local = LocalDateTime.FromDateTime(time);
            return local.InZoneLeniently(GetZone(fromZoneId)).WithZone(GetZone(toZoneId)).ToDateTimeUnspecified();
        }

        /// <summary>
        /// 指定时区的当前时间
        /// </summary>
        public static DateTime GetTimeFromTimeZone(string zoneId)
        {
            return SystemClock.Instance.GetCurrentInstant().InZone(GetZone(zoneId)).ToDateTimeUnspecified();
        }

        /// <summary>
        /// 会议时区的显示文字，如时区列表中的"(GMT+08:00) 中国-北京"；列表中没有时为时区Id
        /// </summary>
        public static string GetMeetingTimeZone(string zoneId)
        {
            var timeZone = JsonHelper.GetTimeZoneJson().FirstOrDefault(t => t.zone_Id == zoneId);
            if (timeZone == null)
                return zoneId;
            return $"{timeZone.time} {timeZone.regionName}-{timeZone.zone}";
        }
    }
}
