/*
 * Pairs one state flag with member numbers; Numbers starts null.
 */
using System.Collections.Generic;

namespace RendaLia.Models.Json.Conference
{
    internal class SendMemberStateChangeModel
    {
        public List<string> Numbers;
        public bool State;
    }
}
