namespace NorriNor.EventHandlers
{
    /// <summary>
    /// Whiteboard roles, as the int roleType of WhiteBoardViewModel: 0 is the one who shares and
    /// draws over the shared screen (ShareScreenService opens the whiteboard with it); any other
    /// value is a participant.
    /// </summary>
    public static class UserRoleType
    {
        public const int Speaker = 0;
    }
}
