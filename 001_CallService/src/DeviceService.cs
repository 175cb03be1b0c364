using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RendaLia.DAL;

namespace RendaLia
{
	/// <summary>
	/// Each device call targets the single P2P connection in a one-to-one call, or the user's own
	/// upload connection in a conference, depending on CommonData.IsConference.
	/// </summary>
	public class DeviceService
	{
		/// <summary>
		/// 获取扬声器列表
		/// </summary>
		/// <returns></returns>
		public static string[] GetSpeaker()
		{
			// The native call fills a comma-separated list into a buffer with a capacity of 1024
			// characters.
			StringBuilder temp= new StringBuilder(1024);
			int count = 0;
			bool b = Helpers.MediaHelper.DeviceHelper.Media_GetAudioSpeakerNames(temp, 1024, ref count);
			// A false result returns null rather than an empty array; a name that contains a comma
			// would be split into two entries.
			if (b)
			{
				return temp.ToString().Split(',');
			}
			return null;            
		}
		/// <summary>
		/// 获取麦克风列表
		/// </summary>
		/// <returns></returns>
		public static string[] GetMicrophone()
		{
			StringBuilder temp = new StringBuilder(1024);
			int count = 0;
			bool b = Helpers.MediaHelper.DeviceHelper.Media_GetAudioMicrophoneNames(temp, 1024, ref count);
			if (b)
			{
				return temp.ToString().Split(',');
			}
			return null;            
		}
		/// <summary>
		/// 获取摄像头列表
		/// </summary>
		/// <returns></returns>
		public static string[] GetVideo()
		{
			StringBuilder temp = new StringBuilder(1024);
			int count = 0;
			bool b = Helpers.MediaHelper.DeviceHelper.Media_GetVideoDevices(temp, 1024, ref count);
			if (b)
			{
				return temp.ToString().Split(',');
			}
			return null;           
		}
		/// <summary>
		/// 打开视频
		/// </summary>
		/// <param name="enable"></param>
		/// <returns></returns>
		public static bool SetVideoEnable(bool enable)
		{
			//根据会议状态区分
            if (!CommonData.Instance.IsConference)
            {
                // The local track is toggled first, and the signalling message is queued whatever
                // the toggle returned.
                bool b= Helpers.MediaHelper.DeviceHelper.Media_SetVideoEnable(P2PData.Instance.PeerConntationId, enable);

                if (enable)
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "open-video" });
                }
                else
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "close-video" });
                }
               return b;
            }
            else
            {
                // If no mapping entry matches the user's number, as before joining or after
                // leaving, FirstOrDefault returns null and the property access throws
                // NullReferenceException.
                int conn_id = DAL.ConferenceData.Instance.PeerconnectionMapping
                   .Where(x => x.PeerNumber == SelfData.Instance.SelfInfo.Number)
                   .FirstOrDefault().PeerConnectionId;
               bool b=Helpers.MediaHelper.DeviceHelper.Media_SetVideoEnable(conn_id, enable);
                if (enable)
                {
                    // Conference messages use "act_" names with underscores, while one-to-one
                    // calls use hyphenated names.
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_open_video" });
                }
                else
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_close_video" });
                }
                return b;
            }
		}
		/// <summary>
		/// 打开麦克风
		/// </summary>
		/// <param name="enable"></param>
		/// <returns></returns>
		public static bool SetMicrophoneEnable(bool enable)
		{
			//根据会议状态区分
            if (!CommonData.Instance.IsConference)
            {
                // The one-to-one path returns the native result; the message is queued even when
                // the call failed.
                bool b= Helpers.MediaHelper.DeviceHelper.Media_SetAudioEnable(P2PData.Instance.PeerConntationId, enable);
                if (enable)
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "open-mic" });
                }
                else
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "close-mic" });
                }
                return b;
            }
            else
            {
               int conn_id= DAL.ConferenceData.Instance.PeerconnectionMapping.Where(x => x.PeerNumber == SelfData.Instance.SelfInfo.Number).FirstOrDefault().PeerConnectionId;
               bool b= Helpers.MediaHelper.DeviceHelper.Media_SetAudioEnable(conn_id, enable);
                if (enable)
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_open_mic" });
                }
                else
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_close_mic" });
                }
                return b;
            }
            
		}
		/// <summary>
		/// 打开扬声器
		/// </summary>
		/// <param name="enable"></param>
		/// <returns></returns>
		public static bool SetSpeakerEnable(bool enable)
		{
            if (!CommonData.Instance.IsConference)
            {
                bool b= Helpers.MediaHelper.DeviceHelper.Media_SetSpeakerEnable(P2PData.Instance.PeerConntationId, enable);
                if (enable)
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "open-speaker" });
                }
                else
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "close-speaker" });
                }
                return b;
            }
            else
            {
               // conn_id is not used below; the speaker is toggled on each audio download
               // connection instead.
               int conn_id = DAL.ConferenceData.Instance.PeerconnectionMapping.Where(x => x.PeerNumber == SelfData.Instance.SelfInfo.Number)
                   .FirstOrDefault().PeerConnectionId;
               // This matches any PeerNumber that contains "a", which can include the user's own
               // number if it has that letter.
               var p = DAL.ConferenceData.Instance.PeerconnectionMapping.Where(x => x.PeerNumber.Contains("a"));
               foreach (var item in p)
               {
                   Helpers.MediaHelper.DeviceHelper.Media_SetSpeakerEnable(item.PeerConnectionId, enable);

               }
                if (enable)
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_open_speaker" });
                }
                else
                {
                    Helpers.XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_close_speaker" });
                }
                // This always returns true, since the per-connection results are discarded.
                return true;
            }
		}
		/// <summary>
		/// 切换扬声器
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static bool SwitchSpeaker(int index) 
		{
			//根据会议状态区分
            if (!CommonData.Instance.IsConference)
            {
                // The index is a position in the list returned by GetSpeaker.
                return Helpers.MediaHelper.DeviceHelper.Media_SetAudioSpeakerDevice(P2PData.Instance.PeerConntationId, index);
            }
            else
            {
               int conn_id= DAL.ConferenceData.Instance.PeerconnectionMapping.Where(x => x.PeerNumber == SelfData.Instance.SelfInfo.Number).FirstOrDefault().PeerConnectionId;
               return Helpers.MediaHelper.DeviceHelper.Media_SetAudioSpeakerDevice(conn_id, index);
            }
		}
		/// <summary>
		/// 切换麦克风（根据会议状态区分）
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static bool SwitchMicrophone(int index)
		{
			//根据会议状态区分
            if (!CommonData.Instance.IsConference)
            {
                return Helpers.MediaHelper.DeviceHelper.Media_SetAudioMicrophoneDevice(P2PData.Instance.PeerConntationId, index);
            }
            else
            {
                // This throws NullReferenceException when the user's own connection is not in the
                // mapping.
                int conn_id = DAL.ConferenceData.Instance.PeerconnectionMapping.Where(x => x.PeerNumber == SelfData.Instance.SelfInfo.Number).FirstOrDefault().PeerConnectionId;
                return Helpers.MediaHelper.DeviceHelper.Media_SetAudioMicrophoneDevice(conn_id, index);
            }
		}
		/// <summary>
		/// 切换摄像头（根据会议状态区分）
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static bool SwitchVideo(int index)
		{
			//根据会议状态区分
            if (!CommonData.Instance.IsConference)
            {
                // Index 0 is the default camera; ShareScreenService uses 255 together with a
                // window handle for screen capture.
                return Helpers.MediaHelper.DeviceHelper.Media_SetVideoCapturer(P2PData.Instance.PeerConntationId, index, IntPtr.Zero);
            }
            else
            {
                int conn_id = DAL.ConferenceData.Instance.PeerconnectionMapping.Where(x => x.PeerNumber == SelfData.Instance.SelfInfo.Number).FirstOrDefault().PeerConnectionId;
                return Helpers.MediaHelper.DeviceHelper.Media_SetVideoCapturer(conn_id, index, IntPtr.Zero);
            }
		}
	}
}
