/*
 * Pairs a Vwt string with a Result flag, with no logic.
 */
namespace NorriNor.Models.JsonModel.BasicMessage
{
    public class RecvWebTokenModel
    {
        public string Vwt { get; set; }

        public bool Result { get; set; }
    }
}
