using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorriNor.Helpers;
using NorriNor.Models;

namespace NorriNor.Services
{
    /// <summary>
    /// The signed-in user's call history: the rooms joined ("Conference"), the people called
    /// ("VideoCall") and the screens shared to ("Wireless"), newest first, one entry a number.
    /// It is kept per user and server in UserCallRecord.data beside the user's settings.
    /// </summary>
    public static class CallRecordDPLService
    {
        /// <summary>
        /// One stored entry.
        /// </summary>
        public class CallRecord
        {
            public string Type { get; set; }

            public string Number { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// For a share: "0" carried by a call, "1" into a room.
            /// </summary>
            public string ShareType { get; set; }

            public DateTime Time { get; set; }
        }

        private static readonly object _lock = new object();
        private static List<CallRecord> records = new List<CallRecord>();
        private static string recordPath;

        /// <summary>
        /// Loads the history of number on server (after sign-in).
        /// </summary>
        public static void ReadCallRead(string number, string server)
        {
            lock (_lock)
            {
                recordPath = GetPath(number, server);
                records = XmlHelper.Read<List<CallRecord>>(recordPath) ?? new List<CallRecord>();
            }
        }

        /// <summary>
        /// Puts number first in the history of type, with its name, and saves the history.
        /// </summary>
        public static void SaveCallRecord(string type, string name, string number, string server, string shareType = null)
        {
            if (string.IsNullOrEmpty(number)) return;
            lock (_lock)
            {
                records.RemoveAll(r => r.Type == type && r.Number == number);
                records.Insert(0, new CallRecord { Type = type, Number = number, Name = name ?? "", ShareType = shareType, Time = DateTime.Now });
                Save();
            }
        }

        /// <summary>
        /// The history of type, newest first; each call gives new items.
        /// </summary>
        public static List<CallRecordItemModel> GetRecordsByType(string type)
        {
            lock (_lock)
            {
                return records.Where(r => r.Type == type).Select(ToItem).ToList();
            }
        }

        /// <summary>
        /// The newest entry of type, or null.
        /// </summary>
        public static CallRecordItemModel GetLastRecord(string type)
        {
            lock (_lock)
            {
                var record = records.FirstOrDefault(r => r.Type == type);
                return record == null ? null : ToItem(record);
            }
        }

        /// <summary>
        /// Empties the history of type of number on server, and saves it.
        /// </summary>
        public static void DeleteCallRecord(string number, string server, string type)
        {
            lock (_lock)
            {
                recordPath = GetPath(number, server);
                records.RemoveAll(r => r.Type == type);
                Save();
            }
        }

        /// <summary>
        /// Forgets the loaded history of type, or all of it for "" (sign-out); the file stays.
        /// </summary>
        public static void ClearLastRecord(string type)
        {
            lock (_lock)
            {
                if (string.IsNullOrEmpty(type))
                    records = new List<CallRecord>();
                else
                    records.RemoveAll(r => r.Type == type);
            }
        }

        private static CallRecordItemModel ToItem(CallRecord record)
        {
            return new CallRecordItemModel { Number = record.Number, Name = record.Name };
        }

        private static string GetPath(string number, string server)
        {
            // The same folder as UserInfoDPLService's: the server without "http://".
            if (server != null && server.Contains("http://"))
                server = server.Substring(7);
            return PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\" + number + "\\" + server + "\\UserCallRecord.data";
        }

        private static void Save()
        {
            if (string.IsNullOrEmpty(recordPath)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(recordPath));
            XmlHelper.Write(records, recordPath);
        }
    }
}
