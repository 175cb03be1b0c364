/*
 * Models a meeting's speaker and sharing situation as an immutable value. Each transition method
 * returns a new instance with one aspect changed, usually starting from Normal. The permission
 * checks only write to debug output and the log and never block a transition. CurrentState folds
 * the fields into one state, with sharing taking precedence over the speaker. Equality and hashing
 * use all four fields.
 */
namespace NorriNor.Enums
{
    public class MeetingOperation
    {
        public SpeakerMode SpeakerMode { get; private set; }
        public SharingType SharingType { get; private set; }
        public string OperatorUserId { get; private set; }
        public string SpeakerUserId { get; private set; }

        /// <summary>
        /// A new instance is built on each access. Two Normal values compare equal through the
        /// Equals override, not by reference.
        /// </summary>
        public static MeetingOperation Normal => new MeetingOperation(SpeakerMode.Normal, SharingType.None, null, null);

        private MeetingOperation(SpeakerMode speakerMode, SharingType sharingType, string operatorUserId, string speakerUserId)
        {
            SpeakerMode = speakerMode;
            SharingType = sharingType;
            OperatorUserId = operatorUserId;
            SpeakerUserId = speakerUserId;
        }

        public MeetingOperation SetSpeaker(string speakerUserId, bool isSelf)
        {
            var newMode = isSelf ? SpeakerMode.SpeakerSelf : SpeakerMode.SpeakerOthers;

            // This check only logs. The new speaker is applied even when a different operator is
            // sharing.
            if (SharingType != SharingType.None && OperatorUserId != speakerUserId)
            {
                System.Diagnostics.Debug.WriteLine("Cannot set speaker to others when someone else is sharing.");
                MToolkit.Log.LogHelper.LogInfo("Cannot set speaker to others when someone else is sharing.");
            }

            return new MeetingOperation(newMode, SharingType, OperatorUserId, speakerUserId);
        }

        public MeetingOperation StartScreenSharing(string operatorUserId)
        {
            // Validation never throws, so starting a share while another is active replaces the
            // sharing type and operator.
            ValidateSharingPermission(operatorUserId);

            return new MeetingOperation(SpeakerMode, SharingType.ScreenSharing, operatorUserId, SpeakerUserId);
        }

        public MeetingOperation StartWhiteboardSharing(string operatorUserId)
        {
            ValidateSharingPermission(operatorUserId);

            return new MeetingOperation(SpeakerMode, SharingType.WhiteboardSharing, operatorUserId, SpeakerUserId);
        }

        public MeetingOperation StopSharing()
        {
            // Stopping clears the operator but keeps the current speaker.
            return new MeetingOperation(SpeakerMode, SharingType.None, null, SpeakerUserId);
        }

        public MeetingOperation ClearSpeaker()
        {
            // Clearing the speaker resets the mode to Normal and leaves any active sharing
            // untouched.
            return new MeetingOperation(SpeakerMode.Normal, SharingType, OperatorUserId, null);
        }

        private void ValidateSharingPermission(string operatorUserId)
        {
            // For example, speaker "A" with operator "B" logs a message. A null or empty speaker
            // skips the check.
            if (!string.IsNullOrEmpty(SpeakerUserId) && SpeakerUserId != operatorUserId)
            {
                System.Diagnostics.Debug.WriteLine("Only the speaker can initiate sharing when speaker is set.");
                MToolkit.Log.LogHelper.LogInfo("Only the speaker can initiate sharing when speaker is set.");
            }

            if (SharingType != SharingType.None)
            {
                System.Diagnostics.Debug.WriteLine("Cannot start sharing while another sharing is active.");
                MToolkit.Log.LogHelper.LogInfo("Cannot start sharing while another sharing is active.");
            }
        }

        public bool IsSharing => SharingType != SharingType.None;
        public bool IsScreenSharing => SharingType == SharingType.ScreenSharing;
        public bool IsWhiteboardSharing => SharingType == SharingType.WhiteboardSharing;
        public bool HasSpeaker => !string.IsNullOrEmpty(SpeakerUserId);
        /// <summary>
        /// If no speaker is set, IsSpeaker(null) returns true because null equals null.
        /// </summary>
        public bool IsSpeaker(string userId) => SpeakerUserId == userId;

        public OperationState CurrentState
        {
            get
            {
                // Sharing wins over speaker mode: SpeakerSelf with ScreenSharing reports
                // ScreenSharing.
                if (SharingType != SharingType.None)
                {
                    // Any sharing type other than None and ScreenSharing is reported as
                    // WhiteboardSharing.
                    return SharingType == SharingType.ScreenSharing
                        ? OperationState.ScreenSharing
                        : OperationState.WhiteboardSharing;
                }

                switch (SpeakerMode)
                {
                    case SpeakerMode.SpeakerSelf:
                        return OperationState.SpeakerSelf;
                    case SpeakerMode.SpeakerOthers:
                        return OperationState.SpeakerOthers;
                    default:
                        return OperationState.NormalMeeting;
                }
            }
        }

        public override string ToString()
        {
            // For example: "ScreenSharing (Operator: u1) (Speaker: u2)". Empty ids add no suffix.
            string result = CurrentState.ToString();
            if (!string.IsNullOrEmpty(OperatorUserId))
            {
                result += $" (Operator: {OperatorUserId})";
            }
            if (!string.IsNullOrEmpty(SpeakerUserId))
            {
                result += $" (Speaker: {SpeakerUserId})";
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            if (obj is MeetingOperation other)
            {
                // String == compares by value, and two null ids count as equal.
                return SpeakerMode == other.SpeakerMode &&
                       SharingType == other.SharingType &&
                       OperatorUserId == other.OperatorUserId &&
                       SpeakerUserId == other.SpeakerUserId;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Combines exactly the fields Equals compares, so equal instances hash equally. A null
            // id contributes 0.
            int hash = 17;
            hash = hash * 23 + SpeakerMode.GetHashCode();
            hash = hash * 23 + SharingType.GetHashCode();
            hash = hash * 23 + (OperatorUserId?.GetHashCode() ?? 0);
            hash = hash * 23 + (SpeakerUserId?.GetHashCode() ?? 0);
            return hash;
        }
    }
}
