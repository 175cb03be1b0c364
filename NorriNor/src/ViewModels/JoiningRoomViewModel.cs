/*
 * Drives the progress dialog shown while a meeting join is under way. Its load, close and closed
 * events are forwarded to JoiningRoomViewModelService, and dragging goes through WindowOprHelper.
 * JoinTip is the displayed text, and JoinRoomViewModel may set it before the dialog opens.
 * CloseButtonEnable and IsCancel are reset on every load, so each attempt starts with an enabled
 * close button and the cancel flag cleared.
 */
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;
using MToolKit.MVVM.Framework;
using System.Windows.Input;
using System.Windows.Threading;

namespace NorriNor.ViewModels
{
    public class JoiningRoomViewModel : BaseViewModel
    {
        /// <summary>
        /// A public field rather than a property, so it cannot raise change notification. Nothing
        /// in this class creates or starts it.
        /// </summary>
        public DispatcherTimer Joinroomtimer;

        public bool CloseButtonEnable
        {
            get => closeButtonEnable;
            set
            {
                closeButtonEnable = value;
                RaisePropertyChanged("CloseButtonEnable");
            }
        }

        /// <summary>
        /// Unlike the other properties, IsCancel raises no change notification, so bindings to it
        /// will not refresh.
        /// </summary>
        public bool IsCancel
        {
            get => isCancel;
            set => isCancel = value;
        }

        private bool closeButtonEnable;
        private bool isCancel;


        public string JoinTip
        {
            get => joinTip;
            set
            {
                joinTip = value;
                RaisePropertyChanged("JoinTip");
            }
        }

        private string joinTip;

        public ICommand CloseCommand { get; set; }
        public ICommand WinClosedCommand { get; set; }
        public ICommand WinMoveCommand { get; set; }
        public ICommand WinLoadCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            WinMoveCommand = new DelegateCommand<object>(WinMove);
            CloseCommand = new DelegateCommand<object>(Close);
            WinLoadCommand = new DelegateCommand<object>(WinLoad);
            WinClosedCommand = new DelegateCommand<object>(WinClosed);
        }

        private void WinClosed(object obj)
        {
            JoiningRoomViewModelService.WinClosed();
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinMove(object j)
        {
            WindowOprHelper.MoveWindow("JoiningRoomView");
        }

        private void Close(object j)
        {
            JoiningRoomViewModelService.Close();
        }

        private void WinLoad(object j)
        {
            CloseButtonEnable = true;
            IsCancel = false;
            // Fills in the default only when the tip is null or empty, so text set by the opener
            // beforehand survives loading.
            if (string.IsNullOrEmpty(JoinTip)) JoinTip = ResourceHelper.LoadLanFromKey("JoiningRoomView_Joining");
            JoiningRoomViewModelService.WinLoad();
        }
    }
}
