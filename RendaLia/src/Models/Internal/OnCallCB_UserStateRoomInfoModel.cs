/*
 * Holds the room name, password, JID and number for a user's call state, set directly or read from
 * raw JSON text. The JSON constructor looks up the keys "Room", "PWD", "JId" and "mzNumber" by
 * their exact text. Each value is taken from its opening quote to the next quote.
 */
namespace RendaLia.Models.Internal
{
    using System;
    using global::RendaLia.Services;
    internal class OnCallCB_UserStateRoomInfoModel
    {
        public OnCallCB_UserStateRoomInfoModel() { }

        /// <summary>
        /// All four values are required; a null throws ArgumentNullException naming that parameter.
        /// </summary>
        public OnCallCB_UserStateRoomInfoModel(string room, string pWD, string jID, string number)
        {
            this.Room = room ?? throw new System.ArgumentNullException(nameof(room));
            this.PWD = pWD ?? throw new System.ArgumentNullException(nameof(pWD));
            this.JID = jID ?? throw new System.ArgumentNullException(nameof(jID));
            this.Number = number ?? throw new System.ArgumentNullException(nameof(number));
        }

        public OnCallCB_UserStateRoomInfoModel(string json)
        {
            int endIndex = 0;
            string room = SubStringService.SubString(json, @"""Room"":""", @"""", out endIndex);
            string pWD = SubStringService.SubString(json, @"""PWD"":""", @"""", out endIndex);
            string jID = SubStringService.SubString(json, @"""JId"":""", @"""", out endIndex);
            string number = SubStringService.SubString(json, @"""mzNumber"":""", @"""", out endIndex);

            // These checks throw only if a lookup yields null; an empty string is accepted and
            // stored.
            this.Room = room ?? throw new System.ArgumentNullException(nameof(room));
            this.PWD = pWD ?? throw new System.ArgumentNullException(nameof(pWD));
            this.JID = jID ?? throw new System.ArgumentNullException(nameof(jID));
            this.Number = number ?? throw new System.ArgumentNullException(nameof(number));
        }
        public string Room { get; set; }
        public string PWD { get; set; }
        public string JID { get; set; }
        public string Number { get; set; }
    }
}
