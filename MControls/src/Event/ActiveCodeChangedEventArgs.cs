using System;

namespace MControls.Event
{
    /// <summary>
    /// Raised by MActiveCode whenever a box changes; ContentArgs holds the combined code, such as
    /// "ABCD-EFGH".
    /// </summary>
    public class ActiveCodeChangedEventArgs : EventArgs
    {
        public string ContentArgs { get; set; }
    }
}
