/*
 * Holds an integer result code and an info string, with no logic.
 */
namespace NorriNor.Models.JsonModel.Private
{
    public class RecvCheckLencenModel
    {
        public int result {  get; set; }

        public string info { get; set; }
    }
}
