/*
 * Forwards call statistics on the UI thread to the member network state manager, but only while a
 * window named VideoView exists.
 */
using CallService.EventArgs;
using System.Windows;
using NorriNor.Helpers;
using NorriNor.Models;

namespace NorriNor.EventCenter
{
    public static class CallStatsEvents
    {
        public static void UpdataCallStats(CallStatsEventArg arg)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (WindowOprHelper.IsExist("VideoView"))
                {
                    MemberNetStateManager.Instance.UpdateAndAdd(arg);
                }
            });
        }
    }
}
