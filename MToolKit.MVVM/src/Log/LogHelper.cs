using System;
using System.IO;

namespace MToolkit.Log
{
    /// <summary>
    /// Writes the program's log, one file a day under the user's local application data.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object s_lock = new object();

        public static string LogFolder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            AppDomain.CurrentDomain.FriendlyName, "Log");

        public static void LogInfo(string message)
        {
            Write("INFO", message);
        }

        public static void LogError(string message)
        {
            Write("ERROR", message);
        }

        public static void LogError(Exception ex)
        {
            Write("ERROR", ex?.ToString());
        }

        private static void Write(string level, string message)
        {
            try
            {
                lock (s_lock)
                {
                    Directory.CreateDirectory(LogFolder);
                    var file = Path.Combine(LogFolder, DateTime.Now.ToString("yyyyMMdd") + ".log");
                    File.AppendAllText(file, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{Environment.NewLine}");
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
