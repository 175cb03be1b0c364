/*
 * Lays out a conference's member tiles as a grid. Member lists passed to CONF_RoomMemberInfoEvent
 * are filtered and ordered into MemberCollection, and the member count picks Columns and Rows.
 * When the control loads, it subscribes to room-info events through the EventAggregator, and each
 * such event re-assigns every member's Number so the tiles can refresh. Work triggered by these
 * events runs through the application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using NorriNor.Models;
using System.Windows;
using NorriNor.Helpers;
using System.Timers;
using MToolKit.MVVM.Framework;
using RendaLia.EventHandlers;
using NorriNor.Views;

namespace NorriNor.Controls
{
   public partial class CustomGrid : Grid
    {
       /// <summary>
       /// Holds the tiles shown. It has no registered default, so it is null until the Loaded
       /// handler or a member update assigns a collection.
       /// </summary>
       public static readonly DependencyProperty MemberCollectionProperty = System.Windows.DependencyProperty.Register("MemberCollection", typeof(ObservableCollection<ShowModel>), typeof(CustomGrid), new System.Windows.FrameworkPropertyMetadata());

       /// <summary>
       /// Columns and Rows have no change callback and read 0 until SetRowsAndCols first writes
       /// them from a member count.
       /// </summary>
       public static readonly System.Windows.DependencyProperty ColumnsProperty = System.Windows.DependencyProperty.Register("Columns", typeof(int), typeof(CustomGrid), new System.Windows.FrameworkPropertyMetadata());

       public static readonly System.Windows.DependencyProperty RowsProperty = System.Windows.DependencyProperty.Register("Rows", typeof(int), typeof(CustomGrid), new System.Windows.FrameworkPropertyMetadata());

       public static readonly System.Windows.DependencyProperty IsAudioCallingProperty = System.Windows.DependencyProperty.Register("IsAudioCalling", typeof(bool), typeof(CustomGrid), new System.Windows.FrameworkPropertyMetadata((System.Windows.PropertyChangedCallback)null));

        public CustomGrid()
        {
            InitializeComponent();
        }

        public ObservableCollection<ShowModel> MemberCollection
        {
            get { return (ObservableCollection<ShowModel>)GetValue(MemberCollectionProperty); }
            set { SetValue(MemberCollectionProperty, value); }
        }

        public int Columns
        {
            get
            {
                return (int)GetValue(ColumnsProperty);
            }
            set
            {
                SetValue(ColumnsProperty, value);
            }
        }

        public int Rows
        {
            get
            {
                return (int)GetValue(RowsProperty);
            }
            set
            {
                SetValue(RowsProperty, value);
            }
        }

        public bool IsAudioCalling
        {
            get
            {
                return (bool)GetValue(IsAudioCallingProperty);
            }
            set
            {
                SetValue(IsAudioCallingProperty, value);
            }
        }

        /// <summary>
        /// Maps a member count to a layout of at most 3 by 3. A count of 1 gives 1x1, 2 gives 2
        /// columns by 1 row, 3–4 give 2x2, and 5–6 give 3x2. Every other count, including 0 and
        /// anything above 6, falls to 3x3; for example, 8 members yield Columns 3 and Rows 3.
        /// </summary>
        private void SetRowsAndCols(int count)
        {
            if (count == 1)
            {
                this.Columns = 1;
                this.Rows = 1;
            }
            else if (count == 2)
            {
                this.Columns = 2;
                this.Rows = 1;
            }
            else if (count >= 3 && count <= 4)
            {
                this.Columns = 2;
                this.Rows = 2;
            }
            else if (count >= 5 && count <= 6)
            {
                this.Columns = 3;
                this.Rows = 2;
            }
            else
            {
                this.Columns = 3;
                this.Rows = 3;
            }
        }

        private void UniformGrid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Starts from an empty collection so bindings have a non-null source before any member
            // list arrives, then listens for room-info updates.
            MemberCollection = new ObservableCollection<ShowModel>();
            EventAggregator<CONF_RoomInfoEventArg>.Instance.Event += CONF_RoomInfoEvent;
        }

        private void CONF_RoomInfoEvent(object arg1, CONF_RoomInfoEventArg arg2)
        {
            // Events with no argument or no RoomInfo are ignored. Invoke runs the refresh on the
            // UI thread and blocks the raising thread until it finishes, because the member models
            // feed bound UI elements.
            if (arg2 != null && arg2.RoomInfo !=null)
            {
                App.Current.Dispatcher.Invoke(new Action(() =>
                {
                    ReSetModel();
                }));
            }
        }

        /// <summary>
        /// Null or empty lists return early, leaving the current tiles and layout untouched.
        /// </summary>
        public void CONF_RoomMemberInfoEvent(List<ShowModel> memberList)
        {
            if (memberList != null && memberList.Count > 0)
            {
                App.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (MemberCollection == null)
                        MemberCollection = new ObservableCollection<ShowModel>();
                    // SIP members are dropped and the rest are sorted by JoinIdx. A fresh
                    // collection then replaces the old one instead of being edited in place. If
                    // every member is SIP, the result is empty and SetRowsAndCols(0) still yields
                    // 3x3.
                    MemberCollection = memberList.Where(o => o.IDType != RendaLia.Models.IDTypeEnum.Sip).OrderBy(x => x.JoinIdx).ToObservableCollection();
                    SetRowsAndCols(MemberCollection.Count);
                }));
            }
        }

        /// <summary>
        /// Uses no data from the room event and only re-triggers each member's Number. Writing a
        /// different value and then the original makes the final write a real change, so anything
        /// reacting to Number changes runs again even though the value ends up the same.
        /// </summary>
        private void ReSetModel()
        {
            if (MemberCollection == null) return;
            foreach (var m in MemberCollection)
            {
                string number = m.Number;
                m.Number = "";
                m.Number = number;
            }
        }
    }
}
