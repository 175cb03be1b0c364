using System;
using System.Collections.Concurrent;

namespace CallService.Common
{
    /// <summary>
    /// Work that waits for the room join: one action per key (a later one replaces it), run once
    /// the join succeeds.
    /// </summary>
    internal class TaskManager
    {
        public static readonly TaskManager Instance = new TaskManager();

        private readonly ConcurrentDictionary<string, Action> tasks = new ConcurrentDictionary<string, Action>();

        private TaskManager() { }

        public void AddTask(string key, Action action)
        {
            tasks[key] = action;
        }

        /// <summary>
        /// Runs and removes every waiting action.
        /// </summary>
        public void RunTasks()
        {
            foreach (var key in tasks.Keys)
            {
                if (tasks.TryRemove(key, out var action))
                    action();
            }
        }
    }
}
