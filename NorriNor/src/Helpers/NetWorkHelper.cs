/*
 * Polls connectivity every two seconds on the WPF dispatcher. Each tick runs an HTTP GET on the
 * thread pool and treats any non-empty response as connected. NetWorkIsRuning holds the last known
 * state and starts at true, and NetWorkStausChangedEvent fires only when a poll flips that state.
 * So a first successful poll raises nothing, while a first failed poll reports a loss.
 * StartCheckNetwork must run before ReStart, which reuses the timer it creates.
 */
using System.Windows.Threading;
using System.Runtime.InteropServices;
using NorriNor.Models;
using System;
using NorriNor.Helpers.IxvoVo;
using NorriNor.EventHandlers;
using System.Threading.Tasks;

namespace NorriNor.Helpers
{
    public class NetWorkHelper
    {
        public delegate void NetWorkStausChangedHandler(NetWorkStatusChangedEventArg args);
        public static event NetWorkStausChangedHandler NetWorkStausChangedEvent;
        public static bool NetWorkIsRuning = true;
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private extern static bool InternetGetConnectedState(int Description, int ReservedValue);

        private static DispatcherTimer dispatcher;
        private static bool isPinging;
        public static bool PingNet()
        {
            var result = HttpHelper.Get(SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/getViiCfg/0", "", "", "application/json");
            return !string.IsNullOrEmpty(result);
        }


        public static void ReStart()
        {
            dispatcher.Stop();
            dispatcher.Start();
        }
        public static void StartCheckNetwork()
        {
            dispatcher = new DispatcherTimer();
            dispatcher.Interval = new TimeSpan(0, 0, 2);
            dispatcher.Tick += new EventHandler(Dispatcher_Tick);
            dispatcher.Start();
        }

        private static async void Dispatcher_Tick(object sender, EventArgs e)
        {
            // isPinging skips ticks while a slow request is still pending, so polls never overlap.
            // The flag is touched only on the dispatcher thread, because the await resumes there.
            if (isPinging) return;
            isPinging = true;
            bool isContent;
            try
            {
                isContent = await Task.Run(() => PingNet());
            }
            finally
            {
                isPinging = false;
            }
            if (isContent != NetWorkIsRuning)
            {
                NetWorkIsRuning = isContent;
                NetWorkStausChangedEvent?.Invoke(new NetWorkStatusChangedEventArg()
                {
                    IsContect = isContent
                });
            }


        }

        /// <summary>
        /// Raises the event directly without updating NetWorkIsRuning, so the next poll still
        /// compares against the old state.
        /// </summary>
        public static void OnNetWorkStausChangedEvent(bool isContect)
        {
            NetWorkStausChangedEvent?.Invoke(new NetWorkStatusChangedEventArg()
            {
                IsContect = isContect
            });
        }

    }

}
