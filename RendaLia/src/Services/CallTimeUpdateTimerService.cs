/*
 * Measures how long a call has lasted and publishes the running time once a second as hh:mm:ss.
 * StartTimer creates the single one-second timer on first use and records the start time only when
 * the timer is not already running. StopTimer halts the timer without clearing anything, so
 * CallTime_Start and the last CallTime_Count stay readable for SendSuccessCallRecord in
 * RendaLiaDAL.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Linq;
using System.Text;
using System.Timers;
using RendaLia.EventHandlers;

namespace RendaLia.Services
{
    class CallTimeUpdateTimerService
    {
     
        static System.Timers.Timer _getStatistsTimer = null;
        static bool _isRuuning = false;

        public static DateTime CallTime_Start { get; set; } = new DateTime();

        public static TimeSpan CallTime_Count { get; set; } = new TimeSpan();

        public static void StartTimer()
        {
            if (_getStatistsTimer == null)
            {
                _getStatistsTimer = new System.Timers.Timer();
                // Elapsed fires on a thread-pool thread, so GetTimes and the event it publishes
                // run off the UI thread.
                _getStatistsTimer.Elapsed += new System.Timers.ElapsedEventHandler((s, e) => GetTimes());
                _getStatistsTimer.Interval = 1000;
                _getStatistsTimer.Enabled = true;
            }

            // The running flag keeps a second StartTimer from resetting CallTime_Start in the
            // middle of a call.
            if (!_isRuuning)
            {
                CallTime_Start = DateTime.Now;
                _getStatistsTimer.Start();
                _isRuuning = true;
            }
        }

        public static void StopTimer()
        {
            if (_isRuuning)
            {
                _getStatistsTimer.Stop();
                _isRuuning = false;
            }
        }

        private static void GetTimes()
        {
            // CallTime_Count changes only on each tick, so a reader sees a value up to about a
            // second old; the Hours part leaves out whole days.
            CallTime_Count = DateTime.Now - CallTime_Start;

            StringBuilder sb = new StringBuilder();

            sb.Append(string.Format("{0:00}:{1:00}:{2:00}", CallTime_Count.Hours, CallTime_Count.Minutes, CallTime_Count.Seconds));
            EventAggregator<Base_CallTimeUpdateEventArg>.Instance.Publish(null, new Base_CallTimeUpdateEventArg()
            {
                CurTime = sb.ToString()
            });
        }
    }
}
