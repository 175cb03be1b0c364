/*
 * Holds a single avatar id, serialized under the name avatarID.
 */
namespace IxbeTor.Models
{
    class ResponeUserIcon
    {
        public string avatarID { get; set; }
    }
}
