/*
 * Appends timestamped lines to a text file in a per-date folder under the user's Personal
 * (Documents) folder. Both paths are fixed once when the type is first used, so a process running
 * past midnight keeps writing into the first day's folder. LogInit must run before WriteLog,
 * because WriteLog swallows every write error, including a missing folder.
 */
namespace RendaLia.Helpers
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    

    public class LogsHelper
    {
        private static string LogDirPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/Ixvovo_Log/" + DateTime.Now.ToString("yyyyMMdd");
        private static string LogPath = LogDirPath + "/Log" + ".txt";
        /// <summary>
        /// Log初始化
        /// </summary>
        public static void LogInit()
        {
            if (!Directory.Exists(LogDirPath))
            {
                Directory.CreateDirectory(LogDirPath);
            }

            if (!File.Exists(LogPath))
            {
                // File.Create returns an open stream; closing it at once releases the handle so
                // WriteLog can open the file.
                File.Create(LogPath).Close();
            }

        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="msg">日志内容</param>
        public static void WriteLog(string msg)
        {
            StringBuilder logMsg = new StringBuilder(DateTime.Now.ToString("HH:mm:ss"));

            try
            {
                // Opens the file in append mode for each message and closes it again. A written
                // line looks like "09:05:31:\tmessage".
                using (StreamWriter sw = new StreamWriter(LogPath, true))
                {
                    logMsg.Append(":\t");
                    logMsg.Append(msg);
                    sw.WriteLine(logMsg.ToString());
                    sw.Flush();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
