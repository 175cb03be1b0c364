/*
 * Carries a single reason string, with no further fields or logic.
 */
namespace RendaLia.Models.Json
{
    class P2PHangupContentModel
    {
        public string reason { get; set; }
    }
}
