/*
 * Defines four speed type values named after UDP, LAN or Wi-Fi Direct, ultrasonic and Bluetooth.
 */
using MToolKit.MVVM;
using System.Windows;
using System.Windows.Controls;
using NorriNor.Services;
using NorriNor.Services.Interfaces;

namespace NorriNor.ViewModels
{
    public enum SpeedType
    {
        UDP,
        LAN_WiFi_Direct,
        Ultrasonic,
        Bluetooth,
    }
}
