/*
 * Pairs a boolean State field with a list of ConfMemberInfo entries.
 */
using System.Collections.Generic;

namespace CallService.Model
{
    class MemberStateChangeModel
    {
        public bool State;
        public List<ConfMemberInfo> Numbers { get; set; }
    }
}
