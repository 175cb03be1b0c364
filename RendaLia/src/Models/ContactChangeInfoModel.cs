/*
 * Carries a contact change result: success flag, list version, old and new number.
 */
namespace RendaLia.Models
{
    public class ContactChangeInfoModel
    {
        public bool Result { get; set; }
        public string Version { get; set; }
        public string Number { get; set; }
        public string NewNumber { get; set; }
    }
}
