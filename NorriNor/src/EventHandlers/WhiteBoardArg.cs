namespace NorriNor.EventHandlers
{
    /// <summary>
    /// A whiteboard message: the sender says its direction, "Push" (to the drawing engine) or
    /// "Receive" (from it); Type is the method, such as "tool_undo" or "BgColorChange", and Message
    /// its argument.
    /// </summary>
    public class WhiteBoardArg : System.EventArgs
    {
        public string Type { get; set; }

        public object Message { get; set; }
    }
}
