/*
 * Holds the state of the screen-sharing picker: the list of shareable windows, the selected one,
 * the sound and smoothness options with their visibilities, and a scroll height. Loading,
 * scrolling and starting a share go to static SelectShareViewModleService methods that receive the
 * raw EventCommandParameter from the view. The close command first publishes an "EndSelectShare"
 * event carrying false and then lets the service close the window, while the closing event only
 * calls the service's Closing.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Windows.Input;
using NorriNor.ViewModels.Services;
using NorriNor.Models;
using System.Windows;
using System.Collections.ObjectModel;
using CallService.EventArgs;

namespace NorriNor.ViewModels
{
    public class SelectShareViewModel : BaseViewModel
    {
        public ICommand CloseCommand { get; set; }
        public ICommand ScrollChanged { get; set; }
        public ICommand WinLoadCommand { get; set; }

        public ICommand StartShareCommand { get; set; }

        public ICommand ClosingCommand { get; set; }

        private Window win;

        /// <summary>
        /// A plain holder with no change notification; nothing in this class assigns it.
        /// </summary>
        public Window Win
        {
            get { return win; }
            set { win = value; }
        }

        /// <summary>
        /// Starts empty. Replacing the collection raises AllWindows, while changes to its items
        /// notify through the collection.
        /// </summary>
        private ObservableCollection<WindowModel> allWindows = new ObservableCollection<WindowModel>();

        public ObservableCollection<WindowModel> AllWindows
        {
            get { return allWindows; }
            set { allWindows = value; RaisePropertyChanged("AllWindows"); }
        }

        /// <summary>
        /// Starts at 10 until the scroll handler or another caller sets it.
        /// </summary>
        private double scrollHeight = 10;

        public double ScrollHeight
        {
            get { return scrollHeight; }
            set { scrollHeight = value; RaisePropertyChanged("ScrollHeight"); }
        }

        private bool collectPcSound;

        public bool CollectPcSound
        {
            get { return collectPcSound; }
            set { collectPcSound = value; RaisePropertyChanged("CollectPcSound"); }
        }


        private bool videoSmoothnessFrist;

        public bool VideoSmoothnessFrist
        {
            get { return videoSmoothnessFrist; }
            set { videoSmoothnessFrist = value; RaisePropertyChanged("VideoSmoothnessFrist"); }
        }

        private Visibility showCollectPCSoundVisibility;

        public Visibility ShowCollectPCSoundVisibility
        {
            get { return showCollectPCSoundVisibility; }
            set { showCollectPCSoundVisibility = value;  RaisePropertyChanged("ShowCollectPCSoundVisibility"); }
        }

        private Visibility videoSmoothnessFristVisibility;

        public Visibility VideoSmoothnessFristVisibility
        {
            get { return videoSmoothnessFristVisibility; }
            set { videoSmoothnessFristVisibility = value;  RaisePropertyChanged("VideoSmoothnessFristVisibility"); }
        }

        private WindowModel selectWindow;

        public WindowModel SelectWindow
        {
            get { return selectWindow; }
            set { selectWindow = value;  RaisePropertyChanged("SelectWindow"); }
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
            CloseCommand = new DelegateCommand<object>(winclose);
            WinLoadCommand = new DelegateCommand<EventCommandParameter>(SelectShareViewModleService.WinLoaded);
            ScrollChanged = new DelegateCommand<EventCommandParameter>(SelectShareViewModleService.ScrollChanged);
            ClosingCommand = new DelegateCommand<object>(winClosing);
            StartShareCommand = new DelegateCommand<EventCommandParameter>(SelectShareViewModleService.StartShare);
        }
        /// <summary>
        /// 语言切换命令
        /// </summary>
        protected override void RegisterLanguageHandle()
        {

        }

        private void winclose(object j)
        {
            // Listeners on the EndSelectShare topic of the XmppService aggregator receive false,
            // with a null sender, before the service closes the window. The closing-event path
            // does not publish this.
            XmppService.EventAggregator.EventAggregator<BoolEventArg>.Instance.Publish(null, new BoolEventArg { Boolean = false }, "EndSelectShare");
            SelectShareViewModleService.WinClose();
        }
        private void winClosing(object j)
        {
            SelectShareViewModleService.Closing();
        }

    }
}
