/*
 * Carries a share result: a return flag and the member number.
 */
namespace RendaLia.Models.Json.Conference
{
    internal class RecvShareResult
    {
        /// <summary>
        /// true
        /// </summary>
        public bool return_code { get; set; }

        public string number { get; set; }
    }
}
