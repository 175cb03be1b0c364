/*
 * Plain search hit for a contact, carrying an integer kind in type and a flag for devices.
 */
namespace NorriNor.Models
{
    public class ContactSearchResult
    {
        public string Number { get; set; }
        public string Name { get; set; }

        public int type { get; set; }

        public string AvatarId { get; set; }

        public bool IsDevice { get; set; }
    }
}
