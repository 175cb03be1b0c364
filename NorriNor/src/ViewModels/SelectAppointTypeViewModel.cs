/*
 * Drives a small window where the user picks between booking a meeting and booking a room. Loading
 * resets the choice to meeting, with the no-room tip hidden and the next step enabled. Clicking
 * the room option checks the main view model's enterprise data for rooms, and when there are none
 * it shows the tip and disables the next step. Confirming or double-clicking an option opens the
 * matching booking window and closes this one by name through WindowOprHelper.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;

namespace NorriNor.ViewModels
{
    public class SelectAppointTypeViewModel : BaseViewModel
    {
        public ICommand WinCloseCommand { get; set; }

        public ICommand WinMoveCommand { get; set; }

        public ICommand ComfirmCommand { get; set; }

        public ICommand WinClosingCommand { get; set; }

        public ICommand WinLoadCommand { get; set; }

        public ICommand BookRoomClickCommand { get; set; }

        public ICommand BookMeetingClickCommand { get; set; }

        public ICommand BookMeetingDoubleClickCommand { get; set; }

        /// <summary>
        /// Starts false; winLoaded sets it true, so the meeting option is selected each time the
        /// window loads.
        /// </summary>
        private bool bookMeetingChecked;

        /// <summary>
        /// 预约会议默认为选中状态
        /// </summary>
        public bool BookMeetingChecked
        {
            get { return bookMeetingChecked; }
            set { bookMeetingChecked = value; RaisePropertyChanged("BookMeetingChecked"); }
        }

        private bool bookRoomChecked;
        /// <summary>
        /// 预约会议室是否选中
        /// </summary>
        public bool BookRoomChecked
        {
            get { return bookRoomChecked; }
            set { bookRoomChecked = value; RaisePropertyChanged("BookRoomChecked"); }
        }

        /// <summary>
        /// Starts true. Only bookRoomClick sets it false, and bookMeetingClick and winLoaded set it
        /// back.
        /// </summary>
        private bool nextStepEnable = true;
        public bool NextStepEnable
        {
            get { return nextStepEnable; }
            set { nextStepEnable = value; RaisePropertyChanged("NextStepEnable"); }
        }

        private Visibility noRoomTipVisibility = Visibility.Collapsed;
        public Visibility NoRoomTipVisibility
        {
            get { return noRoomTipVisibility; }
            set { noRoomTipVisibility = value; RaisePropertyChanged("NoRoomTipVisibility"); }
        }

        /// <summary>
        /// 属性初始化
        /// </summary>
        protected override void InitializedAttribute()
        {
            
        }

        /// <summary>
        /// 命令初始化
        /// </summary>
        protected override void InitializedCommand()
        {
            WinMoveCommand = new DelegateCommand<object>(winMove);
            WinCloseCommand = new DelegateCommand<object>(winClose);
            WinLoadCommand = new DelegateCommand<object>(winLoaded);
            WinClosingCommand = new DelegateCommand<object>(winClosing);
            ComfirmCommand = new DelegateCommand<object>(comfirm);

            BookRoomClickCommand = new DelegateCommand<object>(bookRoomClick);
            BookMeetingClickCommand = new DelegateCommand<object>(bookMeetingClick);

            BookMeetingDoubleClickCommand = new DelegateCommand<object>(bookMeetingDoubleClick);

        }

        private void bookMeetingDoubleClick(object obj)
        {
            // The parameter identifies the option: "0" opens the meeting window and "1" opens the
            // room window. Any other string still closes this window without opening one, and a
            // non-string does nothing at all.
            string para = obj as string;
            if (para != null)
            {
                if (para == "0")
                {
                    //预约会议
                    WindowOprHelper.CreateWindow("AppointmentMeetingView");
                }
                else if (para == "1")
                {
                    //预约会议室
                    ViewModelLocator.GetInstance().BookRoomSelectTimeVM.IsEditBookInfo = false;
                    // The room view model's IsEditBookInfo is cleared just before the window is
                    // created, so the new window starts with it false.
                    WindowOprHelper.CreateWindow("BookRoomSelectTimeView");
                }
                winClose(null);
            }
        }
        /// <summary>
        /// 语言切换命令
        /// </summary>
        protected override void RegisterLanguageHandle()
        {

        }

        private void bookMeetingClick(object j)
        {
            NoRoomTipVisibility = Visibility.Collapsed;
            NextStepEnable = true;
        }
        private void bookRoomClick(object j) 
        {
            // Read on each click, so the result follows the main view model's current data.
            var roomModelCollection = ViewModelLocator.GetInstance().MainVM.EnterpriseShowModels;
            // Rooms are taken to be the contacts of the second child of the first enterprise
            // entry; with fewer than two children or no contacts there, room booking is disabled.
            // A missing or empty collection also disables room booking.
            if (roomModelCollection == null || !roomModelCollection.Any() ||roomModelCollection[0].Contacts == null || roomModelCollection[0].Contacts.Count<2 ||roomModelCollection[0].Contacts[1].Contacts.Count == 0)
            {
                // Without rooms, the tip is shown and NextStepEnable is cleared. For example, a
                // first entry with a single child fails the Count<2 test and lands here.
                NoRoomTipVisibility = Visibility.Visible;
                NextStepEnable = false;
            }
            else
            {
                NoRoomTipVisibility = Visibility.Collapsed;
                NextStepEnable = true;
            }
        }
        private void winMove(object j)
        {
            // Moving and closing both address this window by the name SelectAppointTypeView
            // through WindowOprHelper.
            WindowOprHelper.MoveWindow("SelectAppointTypeView");
        }

        private void winClose(object j)
        {
            WindowOprHelper.CloseWindow("SelectAppointTypeView");
        }

        private void winClosing(object j)
        {

        }

        private void winLoaded(object j)
        {
            BookMeetingChecked = true;
            BookRoomChecked = false;
            NoRoomTipVisibility = Visibility.Collapsed;
            NextStepEnable = true;
        }

        private void comfirm(object j)
        {
            // The two checks are independent: if both flags are true, both windows open, and if
            // neither is, nothing opens and the window still closes.
            if (BookMeetingChecked)
            {
                //预约会议
                WindowOprHelper.CreateWindow("AppointmentMeetingView");
            }
            if (BookRoomChecked)
            {
                //预约会议室
                ViewModelLocator.GetInstance().BookRoomSelectTimeVM.IsEditBookInfo = false;
                WindowOprHelper.CreateWindow("BookRoomSelectTimeView");
            }
            winClose(null);
        }

    }
}
