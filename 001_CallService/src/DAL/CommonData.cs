using System;
using System.Collections.Generic;
using RendaLia.Models;

namespace RendaLia.DAL
{
	#region  MTALK SDK所有公用的物理数据
	/// <summary>
	/// One process-wide instance holds the current presence status and whether a multi-party
	/// conference is active.
	/// </summary>
	class CommonData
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
	class ConferenceData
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
		/// 房间号
		/// </summary>
		public Models.Json.Conference.RecvJoinroomInfo Roominfo = null;
		/// <summary>
		/// 连接序列
		/// </summary>
		public int videoIndex = 1;
		/// <summary>
		/// 音频序列
		/// </summary>
		public int audioIndex = 1;
		/// <summary>
		/// Resets only the room info and the pc mappings. RoomMemberInfoModels, videoIndex,
		/// audioIndex and UseYUV keep their values.
		/// </summary>
		public void ClearConfData()
		{
			Roominfo = null;
			PeerconnectionMapping.Clear();
		}

		/// <summary>
		/// pc映射
		/// </summary>
		public List<PeerconnectionInfo> PeerconnectionMapping = new List<PeerconnectionInfo>();

		/// <summary>
		/// 房间成员信息
		/// </summary>
		public List<Models.RoomMemberInfoModel> RoomMemberInfoModels = new List<Models.RoomMemberInfoModel>();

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
		}

	}
	#endregion
}
