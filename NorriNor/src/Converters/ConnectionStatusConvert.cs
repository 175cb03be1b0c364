/*
 * Turns a ConnectionStatusEnum value into a Chinese status text for a one-way WPF binding. It
 * covers the ICE connection states, the HTTP publish and play states, and the reconnect states,
 * with a placeholder text for anything else.
 */
using System;
using System.Windows.Data;
using NorriNor.Enums;

namespace NorriNor.Converters
{
    class ConnectionStatusConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed straight to the enum, so a null binding value throws here
            // instead of reaching the default branch.
            ConnectionStatusEnum type = (ConnectionStatusEnum)value;
            switch (type)
            {
                case ConnectionStatusEnum.IceConnectionNew:
                    return "开始建立连接";
                case ConnectionStatusEnum.IceConnectionChecking:
                    return "连接中";
                case ConnectionStatusEnum.IceConnectionConnected:
                    return "连接成功";
                case ConnectionStatusEnum.IceConnectionCompleted:
                    return "连接完成";
                case ConnectionStatusEnum.IceConnectionFailed:
                    return "连接失败";
                case ConnectionStatusEnum.IceConnectionDisconnected:
                    return "连接断开";
                case ConnectionStatusEnum.IceConnectionClosed:
                    return "连接关闭";
                case ConnectionStatusEnum.IceConnectionMax:
                    return "最大连接数";
                case ConnectionStatusEnum.HttpPublishStreaming:
                    return "http推流中";
                case ConnectionStatusEnum.HttpPublishStreamFailed:
                    return "推流三次失败";
                case ConnectionStatusEnum.HttpPlayStream:
                    return "http拉流中";
                case ConnectionStatusEnum.HttpPlayStreamIpOrPortIsNull:
                    return "拉流时ip或端口为null";
                case ConnectionStatusEnum.HttpPlayStreamFailed:
                    return "拉流三次失败";
                case ConnectionStatusEnum.Reconnecting:
                    return "正在重连";
                case ConnectionStatusEnum.StopReconnect:
                    return "重试3次，停止重连";
                // Any enum value not listed above, including values that have no named member,
                // shows this placeholder text.
                default:
                    return "空";
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack throws, so a binding that pushes the text back to the source fails at
            // this point.
            throw new NotImplementedException();
        }
    }
}
