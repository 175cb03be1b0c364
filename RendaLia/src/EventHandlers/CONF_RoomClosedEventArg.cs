/*
 * Names the closed room; RoomId defaults to an empty string, not null.
 */
using System;

namespace RendaLia.EventHandlers
{
	public class CONF_RoomClosedEventArg : EventArgs
	{
        public string RoomId { get; set; } = "";
    }
}
