using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CallService.Model;

namespace CallService.DAL
{
	#region  MTALK SDK所有公用的物理数据
	/// <summary>
	/// One process-wide instance holds the current presence status and whether a multi-party
	/// conference is active.
	/// </summary>
	internal class CommonData
    {
		/// <summary>
		/// The constructor is private, so Instance is the only object of this type.
		/// </summary>
		private CommonData() { }

		/// <summary>
		/// 初始化
		/// </summary>
		public static readonly CommonData Instance = new Lazy<CommonData>(() => { return new CommonData(); }).Value;

		/// <summary>
		/// 当前状态
		/// </summary>
		public CurrentStatus CurrentStatu { get; set; } = CurrentStatus.Online;
		/// <summary>
		/// 多人会议状态
		/// </summary>
		public bool IsConference { get; set; } = false;
		
    }
	#endregion

	#region 会议相关数据
	/// <summary>
	/// One shared instance holds the current conference's room info, peer connection mappings and
	/// member list.
	/// </summary>
	internal class ConferenceData
	{

		private ConferenceData() { }
		/// <summary>
		/// 是否使用YUV
		/// </summary>
		public bool UseYUV;
		/// <summary>
		/// 初始化
		/// </summary>
		public static readonly ConferenceData Instance = new Lazy<ConferenceData>(() => { return new ConferenceData(); }).Value;
		/// <summary>
		/// 房间号: the join result of the current room
		/// </summary>
		public RoomInfoModel Roominfo = null;
		/// <summary>
		/// Whether conferences go through the SRS media server (act_*_srs_* messages).
		/// </summary>
		public bool IsSrsServer = true;
		/// <summary>
		/// Set while this client shares its screen into a room as a wireless share.
		/// </summary>
		public bool IsConfSelfWirelessShare = false;
		/// <summary>
		/// Camera capture size and frame rate for a P2P call (from the PC A/V settings).
		/// </summary>
		public P2pCollectCamera1 P2pCollectCameraData = new P2pCollectCamera1();
		/// <summary>
		/// Screen capture size, bit rate and frame rate (from the PC A/V settings).
		/// </summary>
		public P2pCollectDesktop1 P2pCollectDesktopData = new P2pCollectDesktop1();
		/// <summary>
		/// Resets the room info and the pc mappings. UseYUV keeps its value.
		/// </summary>
		public void ClearConfData()
		{
			Roominfo = null;
			IsConfSelfWirelessShare = false;
			PeerConnectionInfoList.Clear();
		}

		/// <summary>
		/// pc映射
		/// </summary>
		public List<PeerconnectionInfo> PeerConnectionInfoList = new List<PeerconnectionInfo>();

		/// <summary>
		/// pc映射数据源
		/// </summary>
		public class PeerconnectionInfo
		{
			/// <summary>
			/// pcid
			/// </summary>
			public int PeerConnectionId { get; set; }
			/// <summary>
			/// 对端号码
			/// </summary>
			public string PeerNumber { get; set; }
			/// <summary>
			/// True until the first text message of the data channel has been read.
			/// </summary>
			public bool IsFirstReceive { get; set; } = true;
			/// <summary>
			/// Values read from the data channel, such as "NotifyTS".
			/// </summary>
			public ConcurrentDictionary<string, uint> DataChannelDic { get; } = new ConcurrentDictionary<string, uint>();
		}

	}
	#endregion
}
