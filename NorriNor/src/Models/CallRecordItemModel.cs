/*
 * Bindable row of the call history whose setters ignore an unchanged value and otherwise raise
 * PropertyChanged with the property name, so views refresh only on real changes.
 * CallRecordPoolModel fills it either as a single-contact record (Contact and DisplayNumber set,
 * CallType P2P) or as a multi-party one whose DisplayName joins the participants' names, and keeps
 * the per-call details in CallTimeList. The string properties hold text already formatted for
 * display.
 */
using MToolKit.MVVM.Framework;
using System.Collections.ObjectModel;
using NorriNor.Enums.MainView;

namespace NorriNor.Models
{
    public class CallRecordItemModel : ObservableObject
    {
        private ContactItemModel contact;
        /// <summary>
        /// Set only for single-contact records; meeting records and joinable room entries leave it
        /// null, and the pool's contact search relies on that to skip them.
        /// </summary>
        public ContactItemModel Contact
        {
            get { return contact; }
            set
            {
                if (contact == value)
                    return;
                contact = value;
                RaisePropertyChanged("Contact");
            }
        }

        /// <summary>
        /// The number and name as CallRecordDPLService keeps them (a room, contact or share
        /// number).
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Like Number, Name is a plain auto-property that raises no change notification, so bound
        /// views do not see later assignments.
        /// </summary>
        public string Name { get; set; }

        private string displayName;
        /// <summary>
        /// For a P2P record this is the contact's Name; for a meeting it is the participants'
        /// NameConferer values joined by a separator, e.g. participants A and B give "A、B".
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
            set
            {
                if (displayName == value)
                    return;
                displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        private string meetingDisplayName;
        public string MeetingDisplayName
        {
            get { return meetingDisplayName; }
            set
            {
                if (meetingDisplayName == value)
                    return;
                meetingDisplayName = value;
                RaisePropertyChanged("MeetingDisplayName");
            }
        }

        private string displayNumber;
        /// <summary>
        /// The contact's MzNumber for P2P records; when a new call arrives, the pool looks up an
        /// existing P2P record by this value.
        /// </summary>
        public string DisplayNumber
        {
            get { return displayNumber; }
            set
            {
                if (displayNumber == value)
                    return;
                displayNumber = value;
                RaisePropertyChanged("DisplayNumber");
            }
        }

        private string callPerson;
        /// <summary>
        /// Party count text built as "[" + count + localized parties word + "]", e.g. three
        /// contacts give "[3" followed by that word and "]".
        /// </summary>
        public string CallPerson
        {
            get { return callPerson; }
            set
            {
                if (callPerson == value)
                    return;
                callPerson = value;
                RaisePropertyChanged("CallPerson");
            }
        }

        private string callCount;
        /// <summary>
        /// Empty until a record has more than one call time, then "(n)" with n the number of
        /// entries in CallTimeList, e.g. "(2)" after a second call.
        /// </summary>
        public string CallCount
        {
            get { return callCount; }
            set
            {
                if (callCount == value)
                    return;
                callCount = value;
                RaisePropertyChanged("CallCount");
            }
        }

        private string noAnswer;
        public string NoAnswer
        {
            get { return noAnswer; }
            set
            {
                if (noAnswer == value)
                    return;
                noAnswer = value;
                RaisePropertyChanged("NoAnswer");
            }
        }

        private string callTimer;
        /// <summary>
        /// Duration of the most recent call as formatted by the pool, e.g. 5 minutes 30 seconds
        /// gives "05'30''".
        /// </summary>
        public string CallTimer
        {
            get { return callTimer; }
            set
            {
                if (callTimer == value)
                    return;
                callTimer = value;
                RaisePropertyChanged("CallTimer");
            }
        }

        private string callDate;
        /// <summary>
        /// yyyy-MM-dd text; for live calls it is the day the record was written, not the call's
        /// start date.
        /// </summary>
        public string CallDate
        {
            get { return callDate; }
            set
            {
                if (callDate == value)
                    return;
                callDate = value;
                RaisePropertyChanged("CallDate");
            }
        }

        private CallRecordType callType;
        public CallRecordType CallType
        {
            get { return callType; }
            set
            {
                if (callType == value)
                    return;
                callType = value;
                RaisePropertyChanged("CallType");
            }
        }

        private CallRecordMethod callMethod;
        /// <summary>
        /// Outcome of the most recent call; the pool copies it into each new CallRecordTimeModel,
        /// so it has to be set before a time entry is added.
        /// </summary>
        public CallRecordMethod CallMethod
        {
            get { return callMethod; }
            set
            {
                if (callMethod == value)
                    return;
                callMethod = value;
                RaisePropertyChanged("CallMethod");
            }
        }

        private bool isMeeting;
        /// <summary>
        /// Marks a joinable room entry rather than a finished call; the pool keeps these at the top
        /// and inserts ordinary records right below the last one.
        /// </summary>
        public bool IsMeeting
        {
            get { return isMeeting; }
            set
            {
                if (isMeeting == value)
                    return;
                isMeeting = value;
                RaisePropertyChanged("IsMeeting");
            }
        }

        private bool isGallery;
        /// <summary>
        /// Set when the current user created the room of a joinable entry.
        /// </summary>
        public bool IsGallery
        {
            get { return isGallery; }
            set
            {
                if (isGallery == value)
                    return;
                isGallery = value;
                RaisePropertyChanged("IsGallery");
            }
        }

        private string joinText;
        /// <summary>
        /// JoinText, DisbandText, CallingText and NoAnswer hold localized texts that the pool
        /// rewrites when the language changes.
        /// </summary>
        public string JoinText
        {
            get { return joinText; }
            set
            {
                if (joinText == value)
                    return;
                joinText = value;
                RaisePropertyChanged("JoinText");
            }
        }

        private string disbandText;
        public string DisbandText
        {
            get { return disbandText; }
            set
            {
                if (disbandText == value)
                    return;
                disbandText = value;
                RaisePropertyChanged("DisbandText");
            }
        }

        private string roomNumber;
        /// <summary>
        /// Identifies the room of a joinable entry; the pool matches it together with IsMeeting to
        /// find or close that entry.
        /// </summary>
        public string RoomNumber
        {
            get { return roomNumber; }
            set
            {
                if (roomNumber == value)
                    return;
                roomNumber = value;
                RaisePropertyChanged("RoomNumber");
            }
        }

        private string callingText;
        public string CallingText
        {
            get { return callingText; }
            set
            {
                if (callingText == value)
                    return;
                callingText = value;
                RaisePropertyChanged("CallingText");
            }
        }

        private ObservableCollection<ContactItemModel> contactList = new ObservableCollection<ContactItemModel>();
        /// <summary>
        /// The setter compares references, so only assigning a different collection raises
        /// ContactList; adding or removing contacts is reported by the collection itself. When
        /// history is loaded, a count of exactly one marks a P2P record.
        /// </summary>
        public ObservableCollection<ContactItemModel> ContactList
        {
            get { return contactList; }
            set
            {
                if (contactList == value)
                    return;
                contactList = value;
                RaisePropertyChanged("ContactList");
            }
        }

        private ObservableCollection<CallRecordTimeModel> callTimeList = new ObservableCollection<CallRecordTimeModel>();
        /// <summary>
        /// Newest entry first, because the pool inserts each new call time at index 0.
        /// </summary>
        public ObservableCollection<CallRecordTimeModel> CallTimeList
        {
            get { return callTimeList; }
            set
            {
                if (callTimeList == value)
                    return;
                callTimeList = value;
                RaisePropertyChanged("CallTimeList");
            }
        }
    }
}
