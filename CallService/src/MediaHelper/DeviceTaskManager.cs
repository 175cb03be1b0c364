/*
 * Holds one unstarted task per device type until ExecuteStoredTasks starts them. All tasks share
 * one CancellationTokenSource. Replacing any type's task, or calling CancelAllTasks, cancels that
 * shared source for every pending task and then swaps in a fresh one. The lambda reads globalCts
 * when it runs, so an action receives the current source's token, not the one that was live when
 * it was added.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CallService.MediaHelper
{
    static class DeviceTaskManager
    {
        public enum DeviceType
        {
            Speaker = 0,
            Microphone = 1,
            Camera = 2,
        }

        private static readonly ConcurrentDictionary<DeviceType, Task> pendingTasks = new ConcurrentDictionary<DeviceType, Task>();
        private static CancellationTokenSource globalCts = new CancellationTokenSource();

        public static void AddTask(DeviceType type, Action<CancellationToken> action)
        {
            if (pendingTasks.TryRemove(type, out Task oldTask))
            {
                globalCts.Cancel();
                // The empty continuation makes Wait return instead of throwing when the old task
                // faulted or was canceled; the wait is capped at 50 ms.
                oldTask.ContinueWith(_ => { }).Wait(50);
            }

            // Replace the cancelled source so the new task is not created already cancelled.
            if (globalCts.IsCancellationRequested)
            {
                var old = globalCts;
                globalCts = new CancellationTokenSource();
                old.Dispose();
            }

            var task = new Task(() => action(globalCts.Token), globalCts.Token);

            // Removing through ICollection matches both key and value, so a finished task cannot
            // evict a newer task stored under the same type.
            task.ContinueWith(t =>
            {
                if (t.IsCompleted || t.IsFaulted || t.IsCanceled)
                {
                    ((ICollection<KeyValuePair<DeviceType, Task>>)pendingTasks).Remove(new KeyValuePair<DeviceType, Task>(type, t));
                }
            });
            pendingTasks.TryAdd(type, task);
        }

        public static void ExecuteStoredTasks()
        {
            foreach (var task in pendingTasks.Values)
            {
                // Tasks whose token was cancelled before starting are already Canceled, and
                // calling Start on them would throw, so only Created tasks are started.
                if (task.Status == TaskStatus.Created)
                {
                    task.Start();
                }
            }
        }

        public static void CancelAllTasks()
        {
            globalCts.Cancel();
            pendingTasks.Clear();
            var old = globalCts;
            globalCts = new CancellationTokenSource();
            old.Dispose();
        }
    }
}
