/*
 * Internal model listing invitee strings; the list is null until assigned.
 */
using System.Collections.Generic;

namespace XmppService.Model.Conference
{
    internal class RecvConfRefuseModel
    {
        public List<string> invitees { get; set; }
    }
}
