namespace NorriNor.Enums
{
    /// <summary>
    /// Enumeration of operation types that control UI behavior during meetings
    /// </summary>
    public class OperationEnum
    {
        /// <summary>
        /// Display name of the operation
        /// </summary>
        public string Name { get; }
        
        /// <summary>
        /// User ID for operations involving specific users
        /// </summary>
        public string UserId { get; private set; }
        
        /// <summary>
        /// The constructor is private, so the static fields below are the only instances, and two
        /// values are equal only when they are the same instance.
        /// </summary>
        private OperationEnum(string name)
        {
            Name = name;
        }
        
        // Predefined operation types
        
        /// <summary>
        /// Normal meeting operation with standard UI layout
        /// </summary>
        public static readonly OperationEnum NormalMeeting = new OperationEnum("NormalMeeting");
        
        /// <summary>
        /// Operation when current user is screen sharing
        /// </summary>
        public static readonly OperationEnum ScreenSharingSelf = new OperationEnum("ScreenSharingSelf");
        
        /// <summary>
        /// Operation when another user is screen sharing
        /// </summary>
        public static readonly OperationEnum ScreenSharingOthers = new OperationEnum("ScreenSharingOthers");
        
        /// <summary>
        /// Operation when current user is speaking
        /// </summary>
        public static readonly OperationEnum SpeakerSelf = new OperationEnum("SpeakerSelf");
        
        /// <summary>
        /// Operation when another user is speaking
        /// </summary>
        public static readonly OperationEnum SpeakerOthers = new OperationEnum("SpeakerOthers");
        
        /// <summary>
        /// Operation when current user is sharing whiteboard
        /// </summary>
        public static readonly OperationEnum WhiteboardSharingSelf = new OperationEnum("WhiteboardSharingSelf");
        
        /// <summary>
        /// Operation when another user is sharing whiteboard
        /// </summary>
        public static readonly OperationEnum WhiteboardSharingOthers = new OperationEnum("WhiteboardSharingOthers");
        
        /// <summary>
        /// Sets the user ID for operations involving specific users
        /// </summary>
        /// <param name="userId">User ID to associate with this operation</param>
        /// <returns>This operation instance for chaining</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when the operation is not an 'Others' operation</exception>
        public OperationEnum WithUserInfo(string userId)
        {
            // The check compares the Name strings, so renaming any 'Others' name string means
            // updating this list too.
            if (Name != "ScreenSharingOthers" && Name != "SpeakerOthers" && Name != "WhiteboardSharingOthers")
            {
                throw new System.InvalidOperationException("User info can only be set for 'Others' operations.");
            }
            // A null userId is accepted and makes ToString return just Name. A later call replaces
            // the earlier ID.
            UserId = userId;
            return this;
        }
        
        public override string ToString()
        {
            // For example, SpeakerOthers with ID "42" gives "SpeakerOthers (User ID: 42)". An
            // empty ID still takes this branch, because only null is tested.
            return UserId != null ? $"{Name} (User ID: {UserId})" : Name;
        }
    }
}
