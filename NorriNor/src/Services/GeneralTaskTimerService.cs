using System;
using System.Threading;
using MToolkit.Log;

namespace NorriNor.Services
{
    /// <summary>
    /// Runs a task now and then again every interval until stopped; a run that fails (returns
    /// false or throws) is tried again after a short delay, a given number of times.
    /// </summary>
    public class GeneralTaskTimerService
    {
        private readonly TimeSpan _interval;
        private readonly int _retryCount;
        private readonly int _retryDelayMilliseconds;
        private readonly string _taskName;
        private Func<bool> _syncMethod;
        private Timer _timer;
        private volatile bool _isStopped;

        /// <param name="intervalMinutes">运行间隔（分钟）</param>
        /// <param name="retryCount">失败后的重试次数</param>
        /// <param name="retryDelayMilliseconds">重试前等待的毫秒数</param>
        /// <param name="taskName">任务名称，用于日志</param>
        public GeneralTaskTimerService(int intervalMinutes, int retryCount, int retryDelayMilliseconds, string taskName)
        {
            _interval = TimeSpan.FromMinutes(intervalMinutes);
            _retryCount = retryCount;
            _retryDelayMilliseconds = retryDelayMilliseconds;
            _taskName = taskName;
        }

        public void SetSyncMethod(Func<bool> syncMethod)
        {
            _syncMethod = syncMethod;
        }

        public void StartTimer()
        {
            _isStopped = false;
            _timer?.Dispose();
            _timer = new Timer(_ => Run(), null, TimeSpan.Zero, _interval);
        }

        public void StopTimer()
        {
            _isStopped = true;
            _timer?.Dispose();
            _timer = null;
        }

        private void Run()
        {
            for (int attempt = 0; attempt <= _retryCount && !_isStopped; attempt++)
            {
                if (attempt > 0)
                    Thread.Sleep(_retryDelayMilliseconds);
                try
                {
                    if (_syncMethod == null || _syncMethod())
                        return;
                    LogHelper.LogInfo(_taskName + " 失败，第" + (attempt + 1) + "次");
                }
                catch (Exception e)
                {
                    LogHelper.LogError(_taskName + " " + e.Message);
                }
            }
        }
    }
}
