/*
 * Carries a member Number and the RoomMessageEnum that triggered the message, plus an
 * IsChangePresenter flag.
 */
using System;

using RendaLia.Enums;

namespace RendaLia.EventHandlers
{
	public class CONF_RoomMessageEventArg : EventArgs
	{
		#region base
		/// <summary>
		/// number
		/// </summary>
		public string Number { get; set; }
		/// <summary>
		/// 触发RoomMessageEnum
		/// </summary>
		public RoomMessageEnum MessageEnum { get; set; }
        public bool IsChangePresenter { get; set; }
        #endregion
    }
}
