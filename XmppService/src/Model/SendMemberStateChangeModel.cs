/*
 * Pairs a list of conference member entries with one shared boolean state.
 */
using System.Collections.Generic;

namespace XmppService.Model
{
    internal class SendMemberStateChangeModel
    {
        public List<ConfMemberInfo> Numbers;
        public bool State;
    }
}
