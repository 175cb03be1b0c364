using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;
using MToolKit.MVVM.Framework;
using NorriNor.Behaviors;
using NorriNor.ViewModels;

namespace NorriNor.Views
{
    /// <summary>
    /// 会议/通话窗口
    /// A command that takes an EventCommandParameter gets the element that raised the event
    /// (Sender), the event's args (EventArgs) and that element's DataContext (Parameter: the view
    /// model, or the member of a tile).
    /// </summary>
    public partial class VideoView : Window
    {
        public VideoView()
        {
            InitializeComponent();
            Storyboard.SetTarget(((Storyboard)Resources["CloseDownMenu"]).Children[0], ToolBar);
            // Closing asks first (leave, dissolve or hang up) through the view model's dialog;
            // WindowOprHelper.CloseWindowAsync finds this behaviour on the window.
            if (ViewModel != null)
                Interaction.GetBehaviors(this).Add(new WindowCloseConfirmationBehavior { ViewModel = ViewModel });
        }

        private VideoViewModel ViewModel => DataContext as VideoViewModel;

        private static EventCommandParameter Args(object sender, EventArgs e)
        {
            return new EventCommandParameter { Sender = sender as DependencyObject, EventArgs = e, Parameter = (sender as FrameworkElement)?.DataContext };
        }

        private static void Run(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) => Run(ViewModel?.LoadedCommand, Args(this, e));

        private void Window_Closed(object sender, EventArgs e) => Run(ViewModel?.WinClosedCommand, null);

        private void Window_StateChanged(object sender, EventArgs e) => Run(ViewModel?.StateChangedCommand, Args(this, e));

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) => Run(ViewModel?.SizeChangedCommand, Args(this, e));

        private void Window_MouseMove(object sender, MouseEventArgs e) => Run(ViewModel?.MouseMoveCommand, null);

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Run(ViewModel?.EscCommand, null);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => Run(ViewModel?.WinMouseLeftButtonDownCommand, this);

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
                Run(ViewModel?.DoubleClickTitleCommand, Args(sender, e));
            else
                Run(ViewModel?.MouseLeftButtonDownCommand, null);
        }

        /// <summary>
        /// The encoder settings open on the fifth click on the meeting information (the command
        /// counts the clicks in its CanExecute).
        /// </summary>
        private void MeetingInfo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) => Run(ViewModel?.OpenEncoderSetWindowCommand, null);

        private void VideoArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
                Run(ViewModel?.DoubleClickCommand, null);
        }

        private void Tile_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
                Run(ViewModel?.CustomDoubleClickCommand, Args(sender, e));
        }

        private void CopyLink_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.CopyLinkCommand, Args(sender, e));

        private void ShareScreenClick_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.ShareScreenClickCommand, Args(sender, e));

        private void PageUp_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.PageUpCommand, Args(sender, e));

        private void AdaptiveLevel_Click(object sender, RoutedEventArgs e)
        {
            // The command looks the level up by its text.
            Run(ViewModel?.AdaptiveListChangedCommand, new EventCommandParameter { Sender = (DependencyObject)sender, EventArgs = e, Parameter = ((ContentControl)sender).Content });
        }

        private void MaxPreview_Loaded(object sender, RoutedEventArgs e) => Run(ViewModel?.ZoomableCanvasLoadedCommand, Args(sender, e));

        private void MaxPreview_PreviewMouseWheel(object sender, MouseWheelEventArgs e) => Run(ViewModel?.MaxPreviewMouseWheelCommand, Args(sender, e));

        private void MaxPreview_PreviewMouseDown(object sender, MouseButtonEventArgs e) => Run(ViewModel?.MaxPreviewMouseDownCommand, Args(sender, e));

        private void MaxPreview_PreviewMouseMove(object sender, MouseEventArgs e) => Run(ViewModel?.MaxPreviewMouseMoveCommand, Args(sender, e));

        private void MaxPreview_PreviewMouseUp(object sender, MouseButtonEventArgs e) => Run(ViewModel?.MaxPreviewMouseUpCommand, Args(sender, e));

        private void AdaptiveGrid_SizeChanged(object sender, SizeChangedEventArgs e) => Run(ViewModel?.AdaptiveSizeChangedCommand, Args(sender, e));

        private void ShareScreen_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => Run(ViewModel?.ShareScreenMouseLeftButtonDownCommand, Args(sender, e));

        private void ChatInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                Run(ViewModel?.InputTextEnterKeyCommand, Args(sender, e));
        }

        private void Emoji_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) => Run(ViewModel?.InputEmojiEnterKeyCommand, Args(sender, e));

        private void ToolBar_MouseEnter(object sender, MouseEventArgs e) => Run(ViewModel?.MouseEnterCommand, Args(sender, e));

        private void ToolBar_MouseLeave(object sender, MouseEventArgs e) => Run(ViewModel?.MouseLeaveCommand, Args(sender, e));

        private void Microphone_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.AudioMicrophoneEnableChangedCommand, Args(sender, e));

        private void Speaker_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.AudioSpeakerEnableChangedCommand, Args(sender, e));

        private void Camera_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.VideoDeviceEnableChangedCommand, Args(sender, e));

        private void Microphones_SelectionChanged(object sender, SelectionChangedEventArgs e) => Run(ViewModel?.AudioMicrophoneChangedCommand, Args(sender, e));

        private void Speakers_SelectionChanged(object sender, SelectionChangedEventArgs e) => Run(ViewModel?.AudioSpeakerChangedCommand, Args(sender, e));

        private void Cameras_SelectionChanged(object sender, SelectionChangedEventArgs e) => Run(ViewModel?.VideoDeviceChangedCommand, Args(sender, e));

        private void DeviceList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) => Run(ViewModel?.ListBoxClickCommand, null);

        private void AudioOptions_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => Run(ViewModel?.AudioOptionsMouseDownCommand, Args(sender, e));

        private void Invite_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.InviteCommand, Args(sender, e));

        private void ConferenceManage_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.ConferenceManageCommand, Args(sender, e));

        private void ChatView_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.ChatViewCommand, Args(sender, e));

        private void MeetingModel_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.MeetingModelClickCommand, Args(sender, e));

        private void InteractModel_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.InteractModelClickCommand, Args(sender, e));

        private void HideWin_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.CONFHideWinBtnClickCommand, Args(sender, e));

        private void ShowWin_Click(object sender, RoutedEventArgs e) => Run(ViewModel?.CONFHideShowBtnClickCommand, Args(sender, e));
    }
}
