using NorriNor.Enums;

namespace NorriNor.Models
{
    /// <summary>
    /// One entry of the invite list: a member already in the meeting (IsOrignal) or a number added
    /// for invitation, with where it came from.
    /// </summary>
    public class RoomInviteModel
    {
        public string Name { get; set; }

        public string Number { get; set; }

        public bool IsOrignal { get; set; }

        public AddInviteEnum AddInviteEnum { get; set; } = AddInviteEnum.Orignal;
    }
}
