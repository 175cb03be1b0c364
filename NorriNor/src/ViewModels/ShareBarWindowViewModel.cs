/*
 * View model for a share bar window that starts out expanded and collapses itself two seconds
 * after creation unless the pointer is hovering over it by then. Changing State is the only path
 * that flips the paired Top/Bottom visibilities, and collapsing also clears the hover flag. Popup
 * flags feed a combined IsAnyPopupOpen, and the pause command locks itself out for one second
 * after each use.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NorriNor.Models.Conference;

namespace NorriNor.ViewModels
{
    public class ShareBarWindowViewModel : BaseViewModel
    {
        private WindowState _windowState;
        private bool _isHovered;
        /// <summary>
        /// Cancelled when a newer countdown starts or when Expand runs; a cancelled delay still
        /// runs its continuation, which then sees IsCanceled and does nothing.
        /// </summary>
        private CancellationTokenSource _autoCollapseCts;
        /// <summary>
        /// These defaults match the Expanded state, which _windowState already holds as the enum's
        /// zero value, so the visibilities start consistent without calling UpdateVisibility.
        /// </summary>
        private Visibility _topVisibility = Visibility.Visible;
        private Visibility _bottomVisibility = Visibility.Collapsed;
        private bool _isPopupOpen;
        private bool _isMenuPopupOpen;
        private bool _isTooltipPopupOpen;
        private bool _isDialogPopupOpen;
        private bool _isPause;
        public enum WindowState
        {
            Expanded,
            Collapsed
        }

        public ShareBarWindowViewModel(ObservableCollection<MemberInfoModel> Members)
        {
            this.Members = Members;
            // The countdown starts before the commands are assigned; hovering within the two
            // seconds is what keeps the bar expanded.
            StartAutoCollapseTimer();

            ExpandCommand = new DelegateCommand<object>(_ => State = WindowState.Expanded);
            IsHoveredCommand = new DelegateCommand<object>(_ => IsHovered = true);
            CollapseCommand = new DelegateCommand<object>(_ => State = WindowState.Collapsed);
            // ChangeShareState later casts PauseCommand back to DelegateCommand<bool>, which only
            // works because it is created with that type here.
            PauseCommand = new DelegateCommand<bool>(ChangeShareState, PauseCanExecute);
        }

        /// <summary>
        /// Read by PauseCanExecute; ChangeShareState sets it to false for one second.
        /// </summary>
        bool _isCommandEnabled = true;
        private bool PauseCanExecute(bool arg)
        {
            return _isCommandEnabled;
        }

        /// <summary>
        /// Works as a one-second lockout: the command is disabled, the bound control is told to
        /// requery CanExecute, and after 1000 ms both steps are repeated with the flag set back to
        /// true. As an async void handler it returns to its caller at the await.
        /// </summary>
        private async void ChangeShareState(bool obj)
        {
            _isCommandEnabled = false;
            ((DelegateCommand<bool>)this.PauseCommand).RaiseCanExecuteChanged();
            await Task.Delay(1000);
            _isCommandEnabled = true;
            ((DelegateCommand<bool>)this.PauseCommand).RaiseCanExecuteChanged();
        }

        public WindowState State
        {
            get => _windowState;
            set
            {
                // Only a real change notifies and recomputes visibility, so setting the current
                // state again also leaves IsHovered as it is.
                if (_windowState != value)
                {
                    _windowState = value;
                    RaisePropertyChanged(nameof(State));
                    UpdateVisibility();
                }
            }
        }


        public bool IsHovered
        {
            get => _isHovered;
            set
            {
                if (_isHovered != value)
                {
                    _isHovered = value;
                    RaisePropertyChanged(nameof(IsHovered));
                }
            }
        }

        public Visibility TopVisibility
        {
            get => _topVisibility;
            set
            {
                if (_topVisibility != value)
                {
                    _topVisibility = value;
                    RaisePropertyChanged(nameof(TopVisibility));
                }
            }
        }

        public Visibility BottomVisibility
        {
            get => _bottomVisibility;
            set
            {
                if (_bottomVisibility != value)
                {
                    _bottomVisibility = value;
                    RaisePropertyChanged(nameof(BottomVisibility));
                }
            }
        }

        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set
            {
                if (_isPopupOpen != value)
                {
                    _isPopupOpen = value;
                    RaisePropertyChanged(nameof(IsPopupOpen));
                }
            }
        }

        public bool IsMenuPopupOpen
        {
            get => _isMenuPopupOpen;
            set
            {
                if (_isMenuPopupOpen != value)
                {
                    _isMenuPopupOpen = value;
                    RaisePropertyChanged(nameof(IsMenuPopupOpen));
                    // IsAnyPopupOpen has no backing field, so each setter it reads from must raise
                    // its notification too.
                    RaisePropertyChanged(nameof(IsAnyPopupOpen));
                }
            }
        }

        public bool IsTooltipPopupOpen
        {
            get => _isTooltipPopupOpen;
            set
            {
                if (_isTooltipPopupOpen != value)
                {
                    _isTooltipPopupOpen = value;
                    RaisePropertyChanged(nameof(IsTooltipPopupOpen));
                    RaisePropertyChanged(nameof(IsAnyPopupOpen));
                }
            }
        }

        public bool IsDialogPopupOpen
        {
            get => _isDialogPopupOpen;
            set
            {
                if (_isDialogPopupOpen != value)
                {
                    _isDialogPopupOpen = value;
                    RaisePropertyChanged(nameof(IsDialogPopupOpen));
                    RaisePropertyChanged(nameof(IsAnyPopupOpen));
                }
            }
        }

        /// <summary>
        /// IsPopupOpen is not part of this check, so only the menu, tooltip and dialog flags affect
        /// it.
        /// </summary>
        public bool IsAnyPopupOpen => IsMenuPopupOpen || IsTooltipPopupOpen || IsDialogPopupOpen;

        public ObservableCollection<MemberInfoModel> Members { get; }


        /// <summary>
        /// Searched again on every read and null when no member has IsSelf set; no change
        /// notification is raised for it when Members changes.
        /// </summary>
        public MemberInfoModel Self => Members.FirstOrDefault(m => m.IsSelf);


        public bool IsPause
        {
            get => _isPause;
            set
            {
                if (_isPause != value)
                {
                    _isPause = value;
                    RaisePropertyChanged(nameof(IsPause));
                }
            }
        }
        public ICommand ExpandCommand { get; }
        public ICommand IsHoveredCommand { get; }
        public ICommand CollapseCommand { get; }
        public ICommand PauseCommand { get; }
        public Action UpdatePosition { get; set; }


        /// <summary>
        /// The delay continuation runs on the thread pool because of TaskScheduler.Default, so
        /// IsHovered is checked there and only the State assignment is sent to the UI thread. For
        /// example, if hovering starts at 1.5 s, the check at 2 s finds IsHovered true and the bar
        /// stays expanded.
        /// </summary>
        private void StartAutoCollapseTimer()
        {
            // Cancels any earlier countdown so at most one pending collapse is left uncancelled.
            _autoCollapseCts?.Cancel();
            _autoCollapseCts = new CancellationTokenSource();

            Task.Delay(TimeSpan.FromSeconds(2), _autoCollapseCts.Token)
                .ContinueWith(t =>
                {
                    if (!t.IsCanceled && !IsHovered)
                    {
                        // 使用UI线程访问属性
                        Application.Current.Dispatcher.Invoke(() =>
                            State = WindowState.Collapsed);
                    }
                }, TaskScheduler.Default);
        }
        private void Expand()
        {
            // Stops a pending auto-collapse; IsHovered is set before State so a continuation
            // already past its check still finds the hover flag set.
            _autoCollapseCts?.Cancel();
            IsHovered = true;
            State = WindowState.Expanded;
        }

        private void UpdateVisibility()
        {
            switch (_windowState)
            {
                case WindowState.Expanded:
                    TopVisibility = Visibility.Visible;
                    BottomVisibility = Visibility.Collapsed;
                    break;
                case WindowState.Collapsed:
                    TopVisibility = Visibility.Collapsed;
                    BottomVisibility = Visibility.Visible;
                    // Clearing hover on collapse means the next expand starts unhovered.
                    IsHovered = false;
                    break;
            }
        }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
