using System.Collections.Generic;

namespace NorriNor.EventHandlers
{
    /// <summary>
    /// Past meetings were deleted. Type 1: by the past-meetings window; Type 0: by the details
    /// window, so the list removes the rows too.
    /// </summary>
    public class DeletePastMeeting : System.EventArgs
    {
        public List<string> SessionIds { get; set; }

        public int Type { get; set; }
    }
}
