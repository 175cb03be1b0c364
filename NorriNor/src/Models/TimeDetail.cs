using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    /// <summary>
    /// One half-hour slot ("07:00" to "22:30") of a meeting room's day in the room booking
    /// screen; ParentIndex is the room's index in the list.
    /// </summary>
    public class TimeDetail : ObservableObject
    {
        public string Time { get; set; }

        public int ParentIndex { get; set; }

        private bool isAppointed;
        /// <summary>
        /// Booked by someone already.
        /// </summary>
        public bool IsAppointed
        {
            get { return isAppointed; }
            set { isAppointed = value; RaisePropertyChanged("IsAppointed"); }
        }

        private bool unable;
        /// <summary>
        /// Past, so it cannot be booked.
        /// </summary>
        public bool Unable
        {
            get { return unable; }
            set { unable = value; RaisePropertyChanged("Unable"); }
        }

        private bool? selected;
        /// <summary>
        /// null while the slot is only previewed under the mouse.
        /// </summary>
        public bool? Selected
        {
            get { return selected; }
            set { selected = value; RaisePropertyChanged("Selected"); }
        }

        private bool isLast;
        public bool IsLast
        {
            get { return isLast; }
            set { isLast = value; RaisePropertyChanged("IsLast"); }
        }

        private bool showFristCheckPop;
        public bool ShowFristCheckPop
        {
            get { return showFristCheckPop; }
            set { showFristCheckPop = value; RaisePropertyChanged("ShowFristCheckPop"); }
        }

        private bool showLastCheckPop;
        public bool ShowLastCheckPop
        {
            get { return showLastCheckPop; }
            set { showLastCheckPop = value; RaisePropertyChanged("ShowLastCheckPop"); }
        }

        private bool showAppointedPop;
        public bool ShowAppointedPop
        {
            get { return showAppointedPop; }
            set { showAppointedPop = value; RaisePropertyChanged("ShowAppointedPop"); }
        }

        private bool showUnablePop;
        public bool ShowUnablePop
        {
            get { return showUnablePop; }
            set { showUnablePop = value; RaisePropertyChanged("ShowUnablePop"); }
        }
    }
}
