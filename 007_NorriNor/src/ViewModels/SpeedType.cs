using Hardcodet.Wpf.TaskbarNotification;
using MToolKit.MVVM;
using MToolKit.Net;
using System.Windows;
using System.Windows.Controls;
using NorriNor.CoreObjcs;
using NorriNor.Services;
using NorriNor.Services.Interfaces;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// Ways to connect nearby devices; members are listed in declaration order, so their numeric
    /// values follow it.
    /// </summary>
    public enum SpeedType
    {
        UDP,
        LAN_WiFi_Direct,
        Ultrasonic,
        Bluetooth,
    }
}
