/*
 * Decides whether one recording toolbar item is shown from the current RecordingStateEnum and the
 * item's header flag text, so that each item appears only in the recording state where it applies.
 */
using System.Linq;
using System.Windows;
using System.Windows.Data;
using NorriNor.Enums;

namespace NorriNor.Converters
{
    class RecordingToolBarVisibilityConvert : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any null value collapses the item before the casts below are reached.
            if (values != null && values.Count(v => v == null) > 0)
                return Visibility.Collapsed;
            if (values[0] == DependencyProperty.UnsetValue) return Visibility.Collapsed;
            if (values[1] == DependencyProperty.UnsetValue) return Visibility.Collapsed;
            // The values must be a RecordingStateEnum and a string; other types make these casts
            // throw.
            RecordingStateEnum recordingState = (RecordingStateEnum)values[0];
            string recordingHeaderFlag = (string)values[1];
            Visibility vis = Visibility.Visible;
            if (recordingHeaderFlag == "录制")
            {
                // The first flag's item shows only while nothing is being recorded.
                if (recordingState != RecordingStateEnum.NotRecording)
                    vis = Visibility.Collapsed;
            }
            else if (recordingHeaderFlag == "恢复录制")
            {
                // This item shows only while recording is paused.
                if (recordingState != RecordingStateEnum.Paused)
                    vis = Visibility.Collapsed;
            }
            else if (recordingHeaderFlag == "结束录制")
            {
                // This item shows only during an active recording.
                if (recordingState != RecordingStateEnum.Recording)
                    vis = Visibility.Collapsed;
            }
            else if (recordingHeaderFlag == "录制中")
            {
                // This item is also tied to an active recording.
                if (recordingState != RecordingStateEnum.Recording)
                    vis = Visibility.Collapsed;
            }
            else if (recordingHeaderFlag == "录制暂停")
            {
                // Like the second flag, this item shows only in the Paused state.
                if (recordingState != RecordingStateEnum.Paused)
                    vis = Visibility.Collapsed;
            }
            else
            {
                // Unknown header texts are never shown. Matching is exact, so a text that differs
                // in any character ends up here.
                vis = Visibility.Collapsed;
            }
            return vis;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
