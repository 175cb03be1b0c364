/*
 * Parses a room status message about members who left, pulling quoted values for chg_reason,
 * maxWin, host and roomId out of raw JSON text. It uses marker-based substring searches rather
 * than a JSON parser. The participants_leave array is cut out as the text between its opening "["
 * and the next "]". That text is then split into "{...}" chunks, and each chunk is handed to
 * CONF_RoomMemberInfoModel.
 */
namespace RendaLia.Models.Internal
{
    using System.Collections.Generic;
    using global::RendaLia.Services;

    internal class CONF_MsgRoomStatus_LeaveRoomModel
    {
        public List<CONF_RoomMemberInfoModel> Participants_leave { get; set; } = new List<CONF_RoomMemberInfoModel>();

        public CONF_MsgRoomStatus_LeaveRoomModel() { }

        public CONF_MsgRoomStatus_LeaveRoomModel(string json)
        {
            int endIndex = 0;
            string chg_reason = SubStringService.SubString(json, @"""chg_reason"":""", @"""", out endIndex);
            string maxWin = SubStringService.SubString(json, @"""maxWin"":""", @"""", out endIndex);
            string host = SubStringService.SubString(json, @"""host"":""", @"""", out endIndex);
            string roomID = SubStringService.SubString(json, @"""roomId"":""", @"""", out endIndex);
            string list = SubStringService.SubString(json, @"""participants_leave"":[", @"]", out endIndex);
            this.Chg_reason = chg_reason;
            this.MaxWin = maxWin;
            this.Host = host;
            this.RoomID = roomID;
            if (list != "")
            {
                endIndex = 0;
                // endIndex is reset, then fed from each call into the next so the scan moves on
                // through the list. The loop ends at the first empty chunk, so an empty array adds
                // no members.
                string json_roomMemberInfo = SubStringService.SubString(list, @"{", @"}", out endIndex, endIndex);
                while(json_roomMemberInfo != "")
                {
                    CONF_RoomMemberInfoModel roomMemberInfo = new CONF_RoomMemberInfoModel(json_roomMemberInfo);
                    if (roomMemberInfo != null)
                    {
                        this.Participants_leave.Add(roomMemberInfo);
                    }
                    json_roomMemberInfo = SubStringService.SubString(list, @"{", @"}", out endIndex, endIndex);
                }
            }
        }

        public string Chg_reason { get; set; }
        public string RoomID { get; set; }
        public string MaxWin { get; set; }
        public string Host { get; set; }
    }
}
