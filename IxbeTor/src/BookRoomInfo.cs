/*
 * Shapes booking data for one device: its ID and name plus an array of time zones, each holding
 * start and end time strings with schedule and time-zone identifiers.
 */
namespace IxbeTor
{
    public class BookRoomInfo
    {
        public string deviceId { get; set; }

        public string deviceName { get; set; }

        public BookRoomTimeZone[] timeZones { get; set; }
    }

    public class BookRoomTimeZone
    {
        public string startTime { get; set; }

        public string endTime { get; set; }

        public string scheduleNumber { get; set; }

        public string scheduleName { get; set; }

        public string timeZone { get; set; }

        public string timeZoneId { get; set; }
    }
}
