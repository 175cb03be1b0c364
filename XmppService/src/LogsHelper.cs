/*
 * Writes timestamped log lines through a queue to a text file in a per-day folder under the local
 * application data folder. WriteLog only enqueues. One long-running background task, started when
 * the class is first used, drains the queue and appends each entry. LogInit has to create the
 * folder first, since the writer can create the file but not its directory.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace XmppService
{
    public class LogsHelper
    {
        private static readonly string LogDirPath;
        private static readonly string LogPath;
        private static readonly BlockingCollection<string> logQueue;
        private static readonly Task logTask;

        static LogsHelper()
        {
            // The date is taken once, at type initialization, so a process running past midnight
            // keeps writing into the folder of the day it started.
            LogDirPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Temp", "Log", "IxvovoSDK_Log", DateTime.Now.ToString("yyyyMMdd"));
            LogPath = Path.Combine(LogDirPath, "Log.txt");

            logQueue = new BlockingCollection<string>();

            // 启动后台任务处理日志写入
            logTask = Task.Factory.StartNew(ProcessLogQueue, TaskCreationOptions.LongRunning);
        }

        public static void LogInit()
        {
            try
            {
                if (!Directory.Exists(LogDirPath))
                {
                    Directory.CreateDirectory(LogDirPath);
                }

                if (!File.Exists(LogPath))
                {
                    using (File.Create(LogPath)) { }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Log initialization error: " + ex.Message);
            }
        }

        public static void WriteLog(string msg)
        {
            // The leading line break plus WriteLine's own line break leave a blank line before
            // each entry, which reads like 14:05:09: followed by a tab and the message.
            string logMsg = new StringBuilder()
                .Append("\r\n")
                .Append(DateTime.Now.ToString("HH:mm:ss"))
                .Append(":\t")
                .Append(msg)
                .ToString();

            // 将日志消息添加到队列中
            logQueue.Add(logMsg);
        }

        private static void ProcessLogQueue()
        {
            // foreach 循环会等待并阻塞，直到队列中有新数据进来
            foreach (var logMsg in logQueue.GetConsumingEnumerable())
            {
                try
                {
                    // The file is reopened in append mode for every entry. If that fails, the
                    // error is printed to the console, the entry is dropped and the loop goes on.
                    using (StreamWriter sw = new StreamWriter(LogPath, true))
                    {
                        sw.WriteLine(logMsg);
                        sw.Flush(); // 确保数据写入磁盘
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error writing log: " + ex.Message);
                }
            }
        }
    }
}
