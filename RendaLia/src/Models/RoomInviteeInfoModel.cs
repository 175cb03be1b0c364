/*
 * Records one room invitee: its number, a boolean return code and a RoomInviteeStatusEnum status.
 * The three-argument constructor rejects a null number with ArgumentNullException; the empty one
 * leaves Number null.
 */
using System;
using RendaLia.Enums;

namespace RendaLia.Models
{
    public class RoomInviteeInfoModel
    {
        public RoomInviteeInfoModel()
        {

        }

        public RoomInviteeInfoModel(string number, bool returnCode, RoomInviteeStatusEnum status)
        {
            Number = number ?? throw new ArgumentNullException(nameof(number));
            ReturnCode = returnCode;
            Status = status;
        }

        public string Number { get; set; }

        public bool ReturnCode { get; set; }

        public RoomInviteeStatusEnum Status { get; set; }
    }
}
