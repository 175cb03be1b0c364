/*
 * Provides two elapsed-time stopwatches that push the time as an mm:ss or hh:mm:ss string about
 * once a second. SafeTimerState ticks on a thread-pool timer and posts each string to its
 * TimeUpdated event through the SynchronizationContext captured at construction. TimerState ticks
 * on a DispatcherTimer and calls a list of subscribed callbacks. Both compute elapsed time as now
 * minus a start time. A pause freezes the elapsed value, and the next Start moves the start time
 * forward by the length of the pause.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Windows.Threading;
using System.Linq;

namespace NorriNor.Helpers
{
    public class SafeTimerState : IDisposable
    {
        private readonly System.Threading.Timer _timer;
        /// <summary>
        /// Captured once in the constructor. When built on a UI thread, it is that thread's
        /// context; otherwise it is a plain SynchronizationContext, whose Post queues the handler
        /// on the thread pool.
        /// </summary>
        private readonly System.Threading.SynchronizationContext _syncContext;
        private DateTime _pauseTime; // 新增：暂停时的时间点
        public event Action<string> TimeUpdated;

        // 非线程安全状态
        private DateTime _startTime = DateTime.Now;
        private bool _isPaused = false;
        private TimeSpan _pausedElapsed = TimeSpan.Zero;
        private bool _isDisposed = false;

        public SafeTimerState()
        {
            // 强制使用UI线程上下文
            _syncContext = System.Threading.SynchronizationContext.Current ?? new System.Threading.SynchronizationContext();
            _timer = new System.Threading.Timer(TimerCallback, null, Timeout.Infinite, Timeout.Infinite); // 初始禁用
        }

        /// <summary>
        /// Calling Start while already running only restarts the tick schedule. Example: started at
        /// 10:00:00, paused at 10:00:30 and started again at 10:01:00, the start time moves by 30 s
        /// to 10:00:30, so at 10:01:05 the display shows 00:35.
        /// </summary>
        public void Start()
        {
            if (_isDisposed) return;

            if (_isPaused)
            {
                // 计算暂停了多久
                TimeSpan pauseDuration = DateTime.Now - _pauseTime;

                // 调整开始时间，跳过暂停的时长
                _startTime += pauseDuration;

                _isPaused = false;
            }

            // A due time of 0 fires the first update at once; after that it fires every 1000 ms.
            _timer.Change(0, 1000); // 开始定时任务
        }

        public void Pause()
        {
            if (_isDisposed || _isPaused) return;

            _isPaused = true;
            _pauseTime = DateTime.Now;  // 记录暂停开始时间
            _pausedElapsed = DateTime.Now - _startTime; // 保存当前计时状态

            _timer.Change(Timeout.Infinite, Timeout.Infinite); // 停止定时任务

            // 立即更新一次UI，确保暂停状态下显示正确的时间(暂停时间字符不跳动)
            UpdateTime();
        }

        /// <summary>
        /// Stops ticks without resetting the start time, so a later Start counts from the original
        /// start, including the stopped period.
        /// </summary>
        public void Stop()
        {
            if (_isDisposed) return;
            _timer.Change(Timeout.Infinite, Timeout.Infinite); // 停止
            _isPaused = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The _isDisposed check skips ticks that were already
        /// scheduled when Dispose ran.
        /// </summary>
        private void TimerCallback(object state)
        {
            if (_isDisposed) return;
            UpdateTime();
        }

        private void UpdateTime()
        {
            var timeStr = GetFormattedTime();

            // 确保在正确线程更新UI
            if (_syncContext != null)
            {
                _syncContext.Post(_ => TimeUpdated?.Invoke(timeStr), null);
            }
            else
            {
                // 降级方案
                TimeUpdated?.Invoke(timeStr);
            }
        }

        /// <summary>
        /// TimeSpan.Hours is the hour part without days. So 65 s gives 01:05, 3725 s gives
        /// 01:02:05, and whole days are not shown.
        /// </summary>
        private string GetFormattedTime()
        {
            var elapsed = _isPaused ? _pausedElapsed : (DateTime.Now - _startTime);
            return elapsed.Hours == 0 ?
                elapsed.ToString(@"mm\:ss") :
                elapsed.ToString(@"hh\:mm\:ss");
        }

        /// <summary>
        /// Sets the flag first, so callbacks that are already running or queued return early. A
        /// second call returns at once.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed) return;
            _isDisposed = true;
            _timer?.Change(Timeout.Infinite, Timeout.Infinite); // 停止所有定时任务
            _timer?.Dispose();
        }
    }

    /// <summary>
    /// The same stopwatch, driven by a DispatcherTimer whose Tick runs on the dispatcher of the
    /// thread that created it. Nothing is locked, so callers and ticks must share that thread.
    /// </summary>
    public class TimerState
    {
        private DateTime _pauseTime; // 新增：暂停时的时间点
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        private DateTime _startTime = DateTime.Now;
        private readonly List<Action<string>> _subscribers = new List<Action<string>>();

        private bool _isPaused = false; // 新增：暂停状态
        private TimeSpan _pausedElapsed = TimeSpan.Zero; // 新增：保存暂停时的计时状态

        public TimerState()
        {
            _timer.Interval = TimeSpan.FromSeconds(1);
            _timer.Tick += OnTimerTick;
        }

        // 核心定时器控制
        public void Start()
        {
            // Does nothing while already running. IsEnabled is false while paused, so Start after
            // a pause shifts the start time forward by the pause length.
            if (!_timer.IsEnabled)
            {
                if (_isPaused)
                {
                    // 计算暂停了多久
                    TimeSpan pauseDuration = DateTime.Now - _pauseTime;

                    // 调整开始时间，跳过暂停的时长
                    _startTime += pauseDuration;

                    _isPaused = false;
                }
                _timer.Start();
            }
        }

        public void Pause()
        {
            // Only a running, unpaused timer can pause. Unlike SafeTimerState, a Pause before
            // Start is ignored.
            if (_timer.IsEnabled && !_isPaused)
            {
                _isPaused = true;
                _pauseTime = DateTime.Now;  // 记录暂停开始时间
                _pausedElapsed = DateTime.Now - _startTime; // 保存当前计时状态
                _timer.Stop();

                // 立即更新一次UI，确保暂停状态下显示正确的时间(暂停时间字符不跳动)
                UpdateAll();
            }
        }

        public void Stop()
        {
            _timer.Stop();
            _isPaused = false;

        }

        /// <summary>
        /// Does not stop or start the timer: a running timer keeps ticking from zero, and
        /// subscribers receive 00:00 at once.
        /// </summary>
        public void Reset()
        {
            _startTime = DateTime.Now;
            _isPaused = false;
            _pausedElapsed = TimeSpan.Zero;
            UpdateAll();
        }

        // 新增：从指定时间继续计时
        public void ContinueFrom(TimeSpan elapsed)
        {
            // 计算假开始时间：当前时间UI 减去已经流逝的时间 
            _startTime = DateTime.Now - elapsed;
            // Example: an elapsed value of 5 minutes sets the start five minutes back, so the
            // first tick, one interval later, shows about 05:01. Start leaves a timer that is
            // already running alone, so in that case the new start time appears on its next tick.
            _isPaused = false;
            _pausedElapsed = TimeSpan.Zero;
            Start(); // 启动定时器
        }

        // 状态订阅管理
        public void Subscribe(Action<string> updateAction)
        {
            // Contains compares delegates by equality, so subscribing the same method on the same
            // target twice is ignored and the time is not pushed again. A new subscriber receives
            // the current string at once.
            if (!_subscribers.Contains(updateAction))
            {
                _subscribers.Add(updateAction);
                updateAction(GetFormattedTime()); // 立即推送当前状态
            }
        }

        public void Unsubscribe(Action<string> updateAction)
        {
            _subscribers.Remove(updateAction);
        }

        // 数据获取接口
        public TimeSpan GetElapsedTime()
        {
            // While paused, this returns the frozen snapshot. Otherwise, including after Stop, the
            // value keeps growing with the clock even though no ticks are sent.
            if (_isPaused)
            {
                return _pausedElapsed;
            }
            return DateTime.Now - _startTime;
        }

        public string GetCurrentTime() => GetFormattedTime();

        // 控制属性
        public bool IsRunning => _timer.IsEnabled;

        public bool IsPaused => _isPaused;  // 新增：暂停状态属性

        /// <summary>
        /// Setting the start time pushes the new time to subscribers at once, without waiting for a
        /// tick.
        /// </summary>
        public DateTime StartTime
        {
            get => _startTime;
            set
            {
                _startTime = value;
                UpdateAll();
            }
        }

        // 内部事件处理
        private void OnTimerTick(object sender, EventArgs e)
        {
            UpdateAll();
        }

        private void UpdateAll()
        {
            var timeStr = GetFormattedTime();
            // Iterates over a copy, so a subscriber can subscribe or unsubscribe during its
            // callback without breaking the loop.
            foreach (var subscriber in _subscribers.ToArray())
            {
                // 每个订阅者自行处理线程安全
                try { subscriber(timeStr); } catch { /* 忽略单个订阅者异常 */ }
            }
        }

        private string GetFormattedTime()
        {
            var elapsed = GetElapsedTime();
            return elapsed.Hours == 0
                ? elapsed.ToString(@"mm\:ss")
                : elapsed.ToString(@"hh\:mm\:ss");
        }

        // 资源清理
        public void Dispose()
        {
            // TimerState does not implement IDisposable, so this method must be called directly.
            // Afterwards no subscribers remain and ticks reach no handler.
            _timer.Stop();
            _timer.Tick -= OnTimerTick;
            _subscribers.Clear();
        }
    }
}
