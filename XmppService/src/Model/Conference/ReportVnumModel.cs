/*
 * Internal model holding one vnum string and nothing else.
 */
namespace XmppService.Model.Conference
{
    internal class ReportVnumModel
    {
        public string vnum { get; set; }
    }
}
