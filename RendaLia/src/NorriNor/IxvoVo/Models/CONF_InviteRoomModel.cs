/*
 * Holds a conference invitation, or a request to turn a conversation into a conference. The string
 * constructor pulls each field out of the JSON text by searching between fixed text markers with
 * SubStringService, not with a JSON parser. It strips the surrounding quotes from each array
 * entry, then hands everything to CopyData. CopyData is also what the field-by-field constructor
 * uses, and it rejects null values. GetPrintMessage renders the stored fields as CRLF-separated
 * text.
 */
using RendaLia.Services;
using System;
using System.Collections.Generic;


namespace NorriNor.IxvoVo.Models
{

    /// <summary>
    /// 加入音视频会议的邀请消息或者转会话为会议
    /// </summary>
    public class CONF_InviteRoomModel
    {
        public int KmsLevel { get; set; } = 1; 
        public List<string> Invitees { get; set; } = new List<string>();
        public string RoomMode { get; set; } ="";
        public bool IsP2P { get; set; } = true;
        public string Inviter { get; set; } = "";
        public List<string> Participants_exist { get; set; } = new List<string>();
        public string Coturn { get; set; } = "";
        public string RoomId { get; set; } = "";
        public string RoomName { get; set; } = "";

        public CONF_InviteRoomModel(string json)
        {
            int _out;
            // The number is read from after "kmsLevel": up to the next comma, so the key must not
            // be the last in the object. For "kmsLevel":2, the text is "2" and the value is 2;
            // text that is not a number makes Convert.ToInt32 throw.
            int kmsLevel = Convert.ToInt32(SubStringService.SubString(json, "\"kmsLevel\":", ",", out _out));
            // The array must close with "]," for the marker to match. For "invitees":["a","b"],
            // the inner text "a","b" (with quotes) is split on commas, and the loop below strips
            // each entry's quotes, giving a and b.
            string invitees = SubStringService.SubString(json, "\"invitees\":[", "],", out _out);
            List<string> invitees_1 = SubStringService.SubStringByComma(invitees);
            for (int i = 0; i < invitees_1.Count; i++)
            {
                invitees_1[i] = SubStringService.SubString(invitees_1[i], "\"", "\"", out _out);
            }
            string roomMode = SubStringService.SubString(json, "\"roomMode\":\"", "\"", out _out);
            // Convert.ToBoolean accepts "true" or "false" in any case and throws a FormatException
            // on other text.
            bool isP2P = Convert.ToBoolean(SubStringService.SubString(json, "\"isP2P\":", ",", out _out));
            string inviter = SubStringService.SubString(json, "\"inviter\":\"", "\"", out _out);
            string participants_exist = SubStringService.SubString(json, "\"participants_exist\":[", "],", out _out);
            List<string> participants_exist_1 = SubStringService.SubStringByComma(participants_exist);
            for (int i = 0; i < participants_exist_1.Count; i++)
            {
                participants_exist_1[i] = SubStringService.SubString(participants_exist_1[i], "\"", "\"", out _out);
            }
            // Only the text inside the braces is kept, and it ends at the first "},", so coturn
            // holds the inner key-value text without its braces.
            string coturn = SubStringService.SubString(json, "\"coturn\":{", "},", out _out);
            string roomId = SubStringService.SubString(json, "\"roomId\":\"", "\"", out _out);
            string roomName = SubStringService.SubString(json, "\"roomName\":\"", "\"", out _out);

            CopyData(kmsLevel, invitees_1, roomMode, isP2P, inviter, participants_exist_1, coturn, roomId, roomName);
            GetPrintMessage();
        }
        /// <summary>
        /// Stores the caller's lists themselves, not copies, so later changes to those lists show
        /// through this object.
        /// </summary>
        public CONF_InviteRoomModel(int kmsLevel, List<string> invitees, string roomMode, bool isP2P, string inviter, List<string> participants_exist, string coturn, string roomId, string roomName)
        {
            CopyData(kmsLevel, invitees, roomMode, isP2P, inviter, participants_exist, coturn, roomId, roomName);
        }

        public void CopyData(int kmsLevel, List<string> invitees, string roomMode, bool isP2P, string inviter, List<string> participants_exist, string coturn, string roomId, string roomName)
        {
            this.KmsLevel = kmsLevel;
            // Every reference argument is checked, so a null list or string throws
            // ArgumentNullException before any later field is set.
            this.Invitees = invitees ?? throw new ArgumentNullException(nameof(invitees));
            this.RoomMode = roomMode ?? throw new ArgumentNullException(nameof(roomMode));
            this.IsP2P = isP2P;
            this.Inviter = inviter ?? throw new ArgumentNullException(nameof(inviter));
            this.Participants_exist = participants_exist ?? throw new ArgumentNullException(nameof(participants_exist));
            this.Coturn = coturn ?? throw new ArgumentNullException(nameof(coturn));
            this.RoomId = roomId ?? throw new ArgumentNullException(nameof(roomId));
            this.RoomName = roomName ?? throw new ArgumentNullException(nameof(roomName));
        }

        /// <summary>
        /// Each list prints its count and then one indented line per entry. Invitees a and b give
        /// "invitees:2\r\n  a\r\n  b\r\n". IsP2P prints as "True" or "False".
        /// </summary>
        public string GetPrintMessage()
        {
            string msg = "";
            msg += "kmsLevel:" + KmsLevel + "\r\n";
            msg += "invitees:" + Invitees.Count + "\r\n";
            foreach (string invitee in Invitees)
            {
                msg += "  " + invitee + "\r\n";
            }
            msg += "roomMode:" + RoomMode + "\r\n";
            msg += "isP2P:" + IsP2P.ToString() + "\r\n";
            msg += "inviter:" + Inviter + "\r\n";
            msg += "participants_exist:" + Participants_exist.Count + "\r\n";
            foreach (string participants_exist in Participants_exist)
            {
                msg += "  " + participants_exist + "\r\n";
            }
            // Coturn prints as the raw inner text taken from the braces, not as parsed fields.
            msg += "coturn:" + Coturn + "\r\n";
            msg += "roomId:" + RoomId + "\r\n";
            msg += "roomName:" + RoomName + "\r\n";
            return msg;
        }
    }
}
