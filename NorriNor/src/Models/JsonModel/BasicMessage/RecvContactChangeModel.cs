/*
 * Carries a result flag, a version string, and old and new Number strings, with no behavior.
 */
namespace NorriNor.Models.JsonModel.BasicMessage
{
    public class RecvContactChangeModel
    {
        public bool Result { get; set; }
        public string Version { get; set; }
        public string Number { get; set; }
        public string NewNumber { get; set; }
    }
}
