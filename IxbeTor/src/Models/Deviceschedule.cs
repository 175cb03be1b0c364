/*
 * Describes one device in a booking reply: its id, name, join password and list of time zones.
 */
using System.Collections.Generic;

namespace IxbeTor.Models
{
	public class Deviceschedule
	{
		public string deviceId { get; set; }
		public string deviceName { get; set; }
		public string joinPsw { get; set; }
		public List<BookRoomTimeZone> timeZones { get; set; }
	}
}
