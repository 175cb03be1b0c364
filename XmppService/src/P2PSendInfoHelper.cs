/*
 * Builds the P2P call signaling messages and sends them through XmppP2PHelper, taking the peer,
 * session id and version from the shared P2PData singleton. SendInitateInfo marks this side as the
 * caller and SendAccept marks it as the answerer. That IsCall flag then decides whether candidate,
 * hang-up, device and screen messages go to P2PCallObject or to P2PAnswerObject. Each List<string>
 * message is read by position from index 1 on, so callers must supply enough entries.
 */
using System;
using System.Collections.Generic;
using XmppService.DAL;
using XmppService.Model;
using XmppService.XmppHelper;

namespace XmppService
{
	public class P2PSendInfoHelper
	{
		internal static void SendInitateInfo(List<string> message)
		{
			P2PData.Instance.IsCall = true;
			// Screen sharing is chosen only when the list has exactly five entries and the fifth
			// is "WarelessShare". Any other input is sent as a plain stream.
			string mediaType = (message.Count == 5 && message[4] == "WarelessShare")
				? "sharescreen"
				: "stream";
			// xmpp_ver is used whenever it is not null, and an empty string still counts.
			// Otherwise the text after the first '#' of ver is used, so "abc#2.1" gives "2.1", and
			// ver must then contain '#'.
			string version = P2PData.Instance.P2PCallObject.xmpp_ver ??
							 P2PData.Instance.P2PCallObject.ver.Split('#')[1];
			// message[3] fills the argument slot that the other sends fill with P2PSid. Index 1 is
			// the SDP type and index 2 the SDP body. The second STUN and TURN entries are
			// preferred whenever they are non-empty.
			XmppP2PHelper.SendP2PInitiateSDP<P2PInitiateContentModel>(P2PData.Instance.P2PCallObject.jid, message[3],
				version,
				new P2PInitiateContentModel
				{
					nickName = SelfData.Instance.SelfInfo.nickName,
					mzNumber = SelfData.Instance.SelfInfo.mzNum,
					mobile = SelfData.Instance.SelfInfo.mobile,
					stun = string.IsNullOrEmpty(P2PData.Instance.P2PCallObject.stun2)
							   ? P2PData.Instance.P2PCallObject.stun
							   : P2PData.Instance.P2PCallObject.stun2,
					turn = string.IsNullOrEmpty(P2PData.Instance.P2PCallObject.turn2)
						? P2PData.Instance.P2PCallObject.turn
						: P2PData.Instance.P2PCallObject.turn2,
					connectType = P2PData.Instance.P2PCallObject.connectType,
					mediaType = mediaType,
					sdpType = message[1],
					sdp = message[2],
					avatarID = SelfData.Instance.SelfInfo.avatarID,
					videoParamA = P2PData.Instance.P2PCallObject.p2p_A,
					videoParamB = P2PData.Instance.P2PCallObject.p2p_B
				});
		}

		internal static void SendCandidata(List<string> message)
		{
			// Index 1 carries the candidate SDP, 2 its index and 3 its mid. The peer follows the
			// IsCall flag left by the last initiate or accept.
			if (P2PData.Instance.IsCall)
			{
				string version = P2PData.Instance.P2PCallObject.xmpp_ver ??
								 P2PData.Instance.P2PCallObject.ver.Split('#')[1];
				XmppP2PHelper.SendP2PCandidate(P2PData.Instance.P2PCallObject.jid, P2PData.Instance.P2PSid,
					version,
					new P2PCandidateContentModel { sdp = message[1], mid = message[3], index = message[2] });
			}
			else
			{
				XmppP2PHelper.SendP2PCandidate(P2PData.Instance.P2PAnswerObject.jid, P2PData.Instance.P2PSid,
					P2PData.Instance.P2PAnswerObject.version,
					new P2PCandidateContentModel { sdp = message[1], mid = message[3], index = message[2] });
			}
		}

		internal static void SendAccept(List<string> message)
		{
			// Clearing IsCall here is what routes later candidate, hang-up and change messages to
			// P2PAnswerObject.
			P2PData.Instance.IsCall = false;
			XmppP2PHelper.SendP2PAcceptSDP<P2PAccpentContentModel>(P2PData.Instance.P2PAnswerObject.jid,
				P2PData.Instance.P2PSid, P2PData.Instance.P2PAnswerObject.version,
				new P2PAccpentContentModel { mediaType = "stream", sdpType = message[1], sdp = message[2] });
		}

		/// <summary>
		/// message[1] is forwarded as the hang-up payload to whichever peer IsCall selects.
		/// </summary>
		public static void SendHungup(List<string> message)
		{
			if (P2PData.Instance.IsCall)
			{
				string version = P2PData.Instance.P2PCallObject.xmpp_ver ??
								 P2PData.Instance.P2PCallObject.ver.Split('#')[1];
				XmppP2PHelper.SendHangup(P2PData.Instance.P2PCallObject.jid, P2PData.Instance.P2PSid, version,
					message[1]);
			}
			else
			{
				XmppP2PHelper.SendHangup(P2PData.Instance.P2PAnswerObject.jid, P2PData.Instance.P2PSid,
					P2PData.Instance.P2PAnswerObject.version, message[1]);
			}
		}


		/// <summary>
		/// Unlike the list-based sends, the whole string is passed on as the payload.
		/// </summary>
		internal static void SendDeviceChange(string message)
		{
			if (P2PData.Instance.IsCall)
			{
				string version = P2PData.Instance.P2PCallObject.xmpp_ver ??
								 P2PData.Instance.P2PCallObject.ver.Split('#')[1];
				XmppP2PHelper.SendP2PDeviceChanged(P2PData.Instance.P2PCallObject.jid, P2PData.Instance.P2PSid,
					message, version);
			}
			else
			{
				XmppP2PHelper.SendP2PDeviceChanged(P2PData.Instance.P2PAnswerObject.jid, P2PData.Instance.P2PSid,
					message, P2PData.Instance.P2PAnswerObject.version);
			}
		}


		internal static void SendScreenChange(string message)
		{
			if (P2PData.Instance.IsCall)
			{
				string version = P2PData.Instance.P2PCallObject.xmpp_ver ??
								 P2PData.Instance.P2PCallObject.ver.Split('#')[1];
				XmppP2PHelper.SendScreenState(P2PData.Instance.P2PCallObject.jid, P2PData.Instance.P2PSid, message,
					version);
			}
			else
			{
				XmppP2PHelper.SendScreenState(P2PData.Instance.P2PAnswerObject.jid, P2PData.Instance.P2PSid, message,
					P2PData.Instance.P2PAnswerObject.version);
			}
		}

		/// <summary>
		/// Sends through SendScreenState with the same peer and version choice as SendScreenChange.
		/// </summary>
		internal static void SendScreenStateChange(string message)
		{
			if (P2PData.Instance.IsCall)
			{
				string version = P2PData.Instance.P2PCallObject.xmpp_ver ??
								 P2PData.Instance.P2PCallObject.ver.Split('#')[1];
				XmppP2PHelper.SendScreenState(P2PData.Instance.P2PCallObject.jid, P2PData.Instance.P2PSid, message,
					version);
			}
			else
			{
				XmppP2PHelper.SendScreenState(P2PData.Instance.P2PAnswerObject.jid, P2PData.Instance.P2PSid, message,
					P2PData.Instance.P2PAnswerObject.version);
			}
		}
	}
}
