/*
 * Checks for an update and hands off to a separate updater program. CheckUpdateStatus must run
 * first. It stores the main application's folder, name and version in static fields, reads update
 * settings from an XML file in that folder, builds the request URL and keeps the server's
 * response. RunUpdateApp then copies the updater and its support files into a subfolder, encodes
 * the stored values as command-line arguments, ends running Update processes and starts the copied
 * Update.exe.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;

namespace UpdateLib
{
    public static class UpdateHelper
    {

        #region 成员和变量

        /// <summary>
        /// Subfolder of the main app's folder that receives the updater copies. Update.exe is
        /// started from there.
        /// </summary>
        public static string UpdateTemDirPath = "update";

        /// <summary>
        /// 复制文件到临时更新文件夹下
        /// </summary>
        private static List<string> updateFiles = new List<string> { "MToolKit.MVVM.dll", "Newtonsoft.Json.dll", "System.Windows.Interactivity.dll", "Update.exe", "UpdateLib.dll","UpdateSetting.xml" };

        /// <summary>
        /// Folder names copied along with their top-level files only, in addition to the listed
        /// files.
        /// </summary>
        private static List<string> updateDirs = new List<string> { "Global" };

        /// <summary>
        /// 主应用程序运行目录
        /// </summary>
        private static string mainAppRunDir = string.Empty;//主程序运行目录，而不是update所在的目录;

        /// <summary>
        /// 更新配置文件读取路径
        /// </summary>
        public static string UpdateSettingPath = "\\UpdateSetting.xml";

        /// <summary>
        /// 当前App名称
        /// </summary>
        private static string currentAppName = string.Empty;

        /// <summary>
        /// 当前App版本号
        /// </summary>
        private static string currentAppVer = string.Empty;

        /// <summary>
        /// 更新服务器返回的结果
        /// </summary>
        private static string requestResult = string.Empty;

        #endregion

        #region 业务逻辑

        /// <summary>
        /// 检查APP更新 - 下次启动才检查
        /// </summary>
        /// <param name="uri"> 请求的url</param>
        /// <param name="SourceName"> 请求来源 </param>
        /// <param name="appName"> 项目名 </param>
        /// <param name="appVer"> 应用程序版本号 </param>
        /// <param name="appRunPath"> 主程序运行文件夹 - 绝对路径</param>
        /// <returns></returns>
        public static bool CheckUpdateStatus(string uri, string SourceName, string appName, string appVer,string appRunPath)
        {
            // ReadSoft and RunUpdateApp read these fields later, so they must be set before the
            // settings are read.
            mainAppRunDir = appRunPath;
            currentAppName = appName;
            currentAppVer = appVer;

            UpdateSetting updateSetting = ReadSoft<UpdateSetting>();

            //请求更新
            requestResult = HttpHelper.Get(CombieUrl(updateSetting, appVer, uri, SourceName));
            // HttpHelper.Get returns an empty string on any error, so true means only that the
            // server replied with a non-empty body.
            if (!string.IsNullOrEmpty(requestResult))
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// 启动更新程序
        /// </summary>
        /// <param name="language"></param>
        public static void RunUpdateApp(string language)
        {
            // Relies on CheckUpdateStatus having set mainAppRunDir and requestResult. Without it,
            // the folder resolves to a relative "update" and the response sent on is empty.
            string updateDir = Path.Combine(mainAppRunDir, UpdateTemDirPath);

            //复制需要更新文件到更新目录
            FileHelper.CopyFile(mainAppRunDir, updateDir, updateFiles);
            FileHelper.CopyDir(mainAppRunDir, updateDir, updateDirs);//全局资源文件 - 各地语言相关

            // Arguments are space-separated: language, Base64 of the server response, app name,
            // version and Base64 of the run folder. Base64 text has no spaces, so the response and
            // the folder path each stay one argument. A space in the name, version or language
            // would split it into extra arguments.
            string pJsonVers = language + " " + Convert.ToBase64String(Encoding.Default.GetBytes(requestResult))
                + " " + currentAppName + " " + currentAppVer + " " + Convert.ToBase64String(Encoding.Default.GetBytes(mainAppRunDir));

            //杀死更新程序的进程
            Process[] updateAppProcesses = Process.GetProcessesByName("Update");
            // Every process named Update is ended so that the copy started below is the only one
            // running.
            if (updateAppProcesses.Count() > 0)
            {
                foreach (var process in updateAppProcesses)
                {
                    process.Kill();
                }
            }

            Process.Start(Path.Combine(updateDir, "Update.exe"), pJsonVers);
        }

        /// <summary>
        /// 泛型 - 读取更新配置文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private static T ReadSoft<T>()
        {
            var type = typeof(T);
            object t = Activator.CreateInstance(type);

            // This is plain string joining, so UpdateSettingPath must begin with a path separator,
            // e.g. "C:\app" + "\UpdateSetting.xml".
            var readPath = mainAppRunDir + UpdateSettingPath;

            if (!File.Exists(readPath))
            {
                // With no file, a default instance is returned. For UpdateSetting that means a
                // null UpdateUrl and a Scope of 0.
                return (T)t;
            }

            XmlDocument xml = new XmlDocument();
            xml.Load(readPath);

            // Walks the children of each top-level node, so only elements directly under the root
            // are read. Each element whose name matches a public field sets that field.
            foreach (XmlNode nodes in xml.ChildNodes)
            {
                foreach (XmlNode node in nodes.ChildNodes)
                {
                    var field = type.GetField(node.Name);
                    if (field != null)
                    {
                        // Int and float fields are parsed from the element text, and text that is
                        // not a number throws. Other fields receive the raw string.
                        if (field.FieldType == typeof(int))
                        {
                            field.SetValue(t, Convert.ToInt32(node.InnerText));
                        }
                        else if (field.FieldType == typeof(float))
                        {
                            field.SetValue(t, Convert.ToSingle(node.InnerText));
                        }
                        else
                        {
                            field.SetValue(t, node.InnerText);
                        }
                    }
                }
            }
            return (T)t;
        }

        /// <summary>
        /// 拼接请求更新的Url
        /// </summary>
        /// <param name="updateSetting"></param>
        /// <param name="appVer"></param>
        /// <param name="url"></param>
        /// <param name="appSource"></param>
        /// <returns></returns>
        private static string CombieUrl(UpdateSetting updateSetting, string appVer, string url, string appSource)
        {
            string combieUrl = "";
            if (!string.IsNullOrEmpty(url))
            {
                // Example: base U, source pc, version 1.2 and scope 3 give
                // U?app=pc&ver=1.2&scope=3.
                combieUrl = url + "?app=" + appSource + "&ver=" + appVer + "&scope=" + updateSetting.Scope;
            }
            else
            {
                // With no url argument, the configured UpdateUrl is the prefix and only ver and
                // scope are appended, so the query start must already be part of UpdateUrl.
                combieUrl = updateSetting.UpdateUrl + "&ver=" + appVer + "&scope=" + updateSetting.Scope;
            }
            return combieUrl;
        }
        
        /// <summary>
        /// 时间戳
        /// </summary>
        /// <returns></returns>
        private static string GetTimeStamp()
        {
            // Whole seconds since the Unix epoch in UTC, as a decimal string.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }
        #endregion

        /// <summary>
        /// 设置更新配置文件的读取路径
        /// </summary>
        /// <param name="path"></param>
        public static void SetUpdateSettingPath(string path)
        {
            // Takes effect on the next ReadSoft call, and the same leading-separator rule applies.
            UpdateSettingPath = path;
        }
    }
}
