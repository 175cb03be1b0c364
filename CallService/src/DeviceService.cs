using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CallService.DAL;
using CallService.Enum;
using CallService.EventArgs;
using CallService.MediaHelper;
using XmppService.EventAggregator;
using XmppService.Helpers;

namespace CallService
{
	/// <summary>
	/// Camera, microphone and speaker: lists, defaults, switching and enabling, on the P2P call's
	/// connection or, in a conference, on the user's own upload connection.
	/// </summary>
	public class DeviceService
	{
		private static AudioAECType aecType = AudioAECType.AUTO_AEC;

		public static string[] GetSpeaker()
		{
			// The native call fills a comma-separated list into a buffer with a capacity of 1024
			// characters.
			StringBuilder temp= new StringBuilder(1024);
			int count = 0;
			bool b = DeviceHelper.Media_GetAudioSpeakerNames(temp, 1024, ref count);
			// A false result returns an empty list; a name that contains a comma would be split
			// into two entries.
			if (b && count > 0)
			{
				return temp.ToString().Split(',');
			}
			return new string[0];
		}
		public static string[] GetMicrophone()
		{
			StringBuilder temp = new StringBuilder(1024);
			int count = 0;
			bool b = DeviceHelper.Media_GetAudioMicrophoneNames(temp, 1024, ref count);
			if (b && count > 0)
			{
				return temp.ToString().Split(',');
			}
			return new string[0];
		}
		public static string[] GetCamera()
		{
			StringBuilder temp = new StringBuilder(1024);
			int count = 0;
			bool b = DeviceHelper.Media_GetVideoDevices(temp, 1024, ref count);
			if (b && count > 0)
			{
				return temp.ToString().Split(',');
			}
			return new string[0];
		}

		public static string GetDefaultSpeaker()
		{
			return DefaultAudioDeviceMonitor.Instance.GetDefaultRenderName();
		}

		public static string GetDefaultMicrophone()
		{
			return DefaultAudioDeviceMonitor.Instance.GetDefaultCaptureName();
		}

		/// <summary>
		/// The connection the local devices feed: the P2P call's, or in a conference the entry
		/// keyed by the user's own number (0 when there is none).
		/// </summary>
		private static int SelfConnectionId()
		{
			if (!CommonData.Instance.IsConference)
				return P2PData.Instance.PeerConntationId;
			string number = SelfData.Instance.SelfInfo?.Number;
			var self = ConferenceData.Instance.PeerConnectionInfoList.FirstOrDefault(x => x.PeerNumber == number);
			return self?.PeerConnectionId ?? 0;
		}

		/// <summary>
		/// Conference messages use "act_" names with underscores (with "_srs" on an SRS server),
		/// while one-to-one calls use hyphenated names.
		/// </summary>
		private static void SendDeviceState(string device, bool enable)
		{
			string state = enable ? "open" : "close";
			if (!CommonData.Instance.IsConference)
				XmppSendInfoHelper.Instance.AddMessage(new List<string> { state + "-" + device });
			else if (ConferenceData.Instance.IsSrsServer && device != "speaker")
				XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_" + state + "_srs_" + device });
			else
				XmppSendInfoHelper.Instance.AddMessage(new List<string> { "act_" + state + "_" + device });
		}

		public static bool SetCameraEnable(bool enable)
		{
			// The local track is toggled first, and the signalling message is queued whatever
			// the toggle returned.
			bool b = DeviceHelper.Media_SetVideoEnable(SelfConnectionId(), enable);
			SendDeviceState("video", enable);
			return b;
		}
		public static bool SetMicrophoneEnable(bool enable)
		{
			bool b = DeviceHelper.Media_SetAudioEnable(SelfConnectionId(), enable);
			SendDeviceState("mic", enable);
			return b;
		}
		public static bool SetSpeakerEnable(bool enable)
		{
			bool b = DeviceHelper.Media_SetSpeakerEnable(SelfConnectionId(), enable);
			SendDeviceState("speaker", enable);
			return b;
		}

		/// <summary>
		/// A meeting share sends the PC's sound through its microphone track, or nothing; a share
		/// in a call leaves the call's microphone as it is.
		/// </summary>
		public static bool ScreenSetMicrophoneEnable(bool enable)
		{
			ShareData.Instance.IsCollectPCSound = enable;
			string number = "109" + SelfData.Instance.SelfInfo?.Number;
			var share = ConferenceData.Instance.PeerConnectionInfoList.FirstOrDefault(x => x.PeerNumber == number);
			return share != null && DeviceHelper.Media_SetAudioEnable(share.PeerConnectionId, enable);
		}

		/// <summary>
		/// The same for a wireless share: its P2P call, or its connection in the room.
		/// </summary>
		public static bool WirelessScreenSetMicrophoneEnable(bool enable)
		{
			ShareData.Instance.IsCollectPCSound = enable;
			int connectionId = ShareData.Instance.IsVideoCallShare ? P2PData.Instance.PeerConntationId : SelfConnectionId();
			return DeviceHelper.Media_SetAudioEnable(connectionId, enable);
		}

		/// <summary>
		/// The echo cancellation the next SetAudioAec applies (index of AudioAECType).
		/// </summary>
		public static void SetAecTypeProperty(int index)
		{
			aecType = (AudioAECType)index;
		}

		public static bool SetAudioAec()
		{
			return DeviceHelper.Media_SetAudioAec(SelfConnectionId(), (int)aecType);
		}

		public static void SwitchSpeaker(int index) 
		{
			// The index is a position in the list returned by GetSpeaker.
			DeviceHelper.Media_SetAudioSpeakerDevice(SelfConnectionId(), index);
		}
		public static void SwitchMicrophone(int index)
		{
			DeviceHelper.Media_SetAudioMicrophoneDevice(SelfConnectionId(), index);
		}
		public static bool SwitchVideo(int index)
		{
			// Index 0 is the default camera; ShareScreenService uses 255 together with a window
			// handle for screen capture.
			return DeviceHelper.Media_SetVideoCapturer(SelfConnectionId(), index, IntPtr.Zero);
		}

		/// <summary>
		/// The system's default speaker or microphone changed: the lists go out again with their
		/// defaults, and a running call follows the new defaults.
		/// </summary>
		internal static void autoAudioDeviceChange()
		{
			var speakers = GetSpeaker().ToList();
			var microphones = GetMicrophone().ToList();
			string defaultSpeaker = GetDefaultSpeaker();
			string defaultMicrophone = GetDefaultMicrophone();
			EventAggregator<DeviceChangedEventArg>.Instance.Publish(null, new DeviceChangedEventArg
			{
				DeviceType = MediaEnum.DeviceType.PlayDevice, DeviceList = speakers, DefaultDeviceName = defaultSpeaker
			});
			EventAggregator<DeviceChangedEventArg>.Instance.Publish(null, new DeviceChangedEventArg
			{
				DeviceType = MediaEnum.DeviceType.Microphone, DeviceList = microphones, DefaultDeviceName = defaultMicrophone
			});
			int connectionId = SelfConnectionId();
			if (connectionId > 0)
			{
				if (speakers.Contains(defaultSpeaker))
					DeviceHelper.Media_SetAudioSpeakerDevice(connectionId, speakers.IndexOf(defaultSpeaker), defaultSpeaker);
				if (microphones.Contains(defaultMicrophone))
					DeviceHelper.Media_SetAudioMicrophoneDevice(connectionId, microphones.IndexOf(defaultMicrophone), defaultMicrophone);
			}
		}
	}
}
