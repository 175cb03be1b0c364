/*
 * Decides whether the share-screen control is shown from six bound values: a requested Visibility,
 * the connection state, whether the master is in the menu, the slave and viewer roles, and the
 * MeetingOperation. Each unset value falls back to a default. Role and meeting rules may hide the
 * control; otherwise the requested Visibility is returned as given.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using NorriNor.Enums;
using NorriNor.ViewModels;

namespace NorriNor.Converters
{
    public class ShowShareScreenConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Fewer than six values hides the control.
            if (values.Length < 6)
                return Visibility.Collapsed;
            var staticShareScreenVisRequest = values[0] == DependencyProperty.UnsetValue
                ? Visibility.Collapsed
                : (Visibility)values[0];
            // Unlike the other flags, an unset connection state counts as connected.
            var isConnect = values[1] == DependencyProperty.UnsetValue || (bool)values[1];
            var masterInMenu = values[2] == DependencyProperty.UnsetValue ? false : (bool)values[2];
            var slave = values[3] == DependencyProperty.UnsetValue ? false : (bool)values[3];
            var viewer = values[4] == DependencyProperty.UnsetValue ? false : (bool)values[4];
            var operation = values[5] == DependencyProperty.UnsetValue
                ? MeetingOperation.Normal
                : (MeetingOperation)values[5];
            // The control stays hidden until ViewModelLocator has a video view model.
            var videoVM = ViewModelLocator.GetInstance().VideoVM;
            if (videoVM == null)
                return Visibility.Collapsed;
            if (isConnect)
            {
                // When connected with the master in the menu, only the SpeakerOthers state hides
                // the control.
                if (masterInMenu)
                {
                    if (operation.CurrentState == OperationState.SpeakerOthers)
                        return Visibility.Collapsed;
                }
                else
                {
                    // Otherwise, whiteboard sharing hides the control outside a normal meeting,
                    // and slaves and viewers never see it.
                    if (operation.CurrentState != OperationState.NormalMeeting)
                    {
                        if (operation.IsWhiteboardSharing)
                            return Visibility.Collapsed;
                    }

                    if (slave || viewer)
                        return Visibility.Collapsed;
                }
            }
            else
            {
                // When not connected, the control is hidden for slaves and viewers.
                if (slave || viewer)
                    return Visibility.Collapsed;
            }

            return staticShareScreenVisRequest;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
