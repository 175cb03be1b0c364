/*
 * Models a room-booking listing reply: code, status, message, time, and data holding a list of
 * device groups. Each group and each Child can nest further Child groups without limit, and any
 * level can carry device schedules, so collecting every schedule means walking the whole tree.
 */
using System.Collections.Generic;

namespace IxbeTor.Models
{
	public class RecvBookRoomInfo
	{
		public class Data
		{
			public List<Devicegroup> deviceGroups { get; set; }
		}

		public class Devicegroup
		{
			public int groupId { get; set; }
			public string groupName { get; set; }
			public List<Child> children { get; set; }
			public List<Deviceschedule> deviceSchedules { get; set; }
		}

		public class Child
		{
			public int groupId { get; set; }
			public string groupName { get; set; }
			public List<Child> children { get; set; }
			public List<Deviceschedule> deviceSchedules { get; set; }
		}

		public int code { get; set; }
		public bool status { get; set; }
		public string msg { get; set; }
		public Data data { get; set; }
		public long time { get; set; }
	}
}
