/*
 * Keeps one open SQLite connection to a database file stored per user and per server under the
 * application data folder, and ensures the PastMeetings table exists each time it opens. Callers
 * construct it with a file name, run statements through the helpers, and dispose it to close the
 * connection. Every method uses that one connection, so none may be used after Dispose. Insert,
 * Exists and the delete helper bind values as parameters, while table and column names go into the
 * SQL text as given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Documents;
using NorriNor.Models;
using NorriNor.Services;

namespace NorriNor.Helpers
{
    public class SQLiteHelper : IDisposable
    {
        private SQLiteConnection _connection;

        public SQLiteHelper(string databasePath)
        {
            var recordPath = SoftwareInfoModel.Instance.GetSysConfigUrl;
            if (SoftwareInfoModel.Instance.GetSysConfigUrl.Contains("http://"))
                recordPath = SoftwareInfoModel.Instance.GetSysConfigUrl.Substring(7);
            string folderStorePath = PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\" + UserInfoDPLService.GetCurrentInfoModel().Number + "\\" + recordPath;
            if (!Directory.Exists(folderStorePath))
                Directory.CreateDirectory(folderStorePath);
            string dbFilePath = folderStorePath + "\\" + databasePath;
            // Existence is checked before Open because opening creates a missing file, after which
            // the check could no longer tell a new database from an existing one.
            bool dbExists = File.Exists(dbFilePath);
            _connection = new SQLiteConnection($"Data Source={dbFilePath};Version=3;");
            _connection.Open();
            if (!dbExists)
            {
                // 如果数据库不存在，则创建它并初始化表结构
                CreateDatabase();
            }
            // Runs on every construction, not only for new files, so an existing database that
            // lacks the table gets it. CREATE TABLE IF NOT EXISTS leaves an existing table
            // untouched.
            EnsureTableExists();
        }

        private void CreateDatabase()
        {
            // 如果数据库文件不存在，SQLiteConnection会自动创建它
        }

        private void EnsureTableExists()
        {
            var createTableQuery = @"
            CREATE TABLE IF NOT EXISTS PastMeetings (
                sessionId TEXT PRIMARY KEY,
                roomId TEXT,
                joinTime INTEGER,
                subject TEXT,
                initiator TEXT,
                cloudTime INTEGER
            )";
            ExecuteNonQuery(createTableQuery);
        }

        public void ExecuteNonQuery(string query)
        {
            using (SQLiteCommand command = new SQLiteCommand(query, _connection))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the query text as given, with no parameters, and returns a DataTable filled with
        /// all result rows.
        /// </summary>
        public DataTable ExecuteQuery(string query)
        {
            using (SQLiteCommand command = new SQLiteCommand(query, _connection))
            {
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    DataTable table = new DataTable();
                    adapter.Fill(table);
                    return table;
                }
            }
        }

        public bool Exists(string tableName, string columnName, object value)
        {
            var query = $"SELECT COUNT(1) FROM {tableName} WHERE {columnName} = @value";
            using (var command = new SQLiteCommand(query, _connection))
            {
                command.Parameters.AddWithValue("@value", value);
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        public void Insert(string tableName, Dictionary<string, object> data)
        {
            var columns = string.Join(",", data.Keys);
            var placeholders = new List<string>();
            var parameters = new List<SQLiteParameter>();
            int index = 0;
            foreach (var v in data.Values)
            {
                var paramName = $"@p{index++}";
                placeholders.Add(paramName);
                parameters.Add(new SQLiteParameter(paramName, v ?? DBNull.Value));
            }

            var query = $"INSERT INTO {tableName} ({columns}) VALUES ({string.Join(",", placeholders)})";
            using (var command = new SQLiteCommand(query, _connection))
            {
                command.Parameters.AddRange(parameters.ToArray());
                command.ExecuteNonQuery();
            }
        }

        public void DeletePastMeetingsBySessionIds(List<string> sessionIds)
        {
            if (sessionIds == null || sessionIds.Count == 0) return;

            // 创建参数化的SQL查询来防止SQL注入攻击
            var parameters = new List<SQLiteParameter>();
            var placeholders = new List<string>();

            for (int i = 0; i < sessionIds.Count; i++)
            {
                var paramName = $"@sessionId{i}";
                parameters.Add(new SQLiteParameter(paramName, sessionIds[i]));
                placeholders.Add(paramName);
            }

            var query = $"DELETE FROM PastMeetings WHERE sessionId IN ({string.Join(",", placeholders)})";

            using (var command = new SQLiteCommand(query, _connection))
            {
                command.Parameters.AddRange(parameters.ToArray());
                int rowsAffected = command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Calling Dispose again does nothing, because the field is set to null after the first
        /// call.
        /// </summary>
        public void Dispose()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
                _connection = null;
            }
        }
    }
}
