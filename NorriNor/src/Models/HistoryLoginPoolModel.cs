/*
 * Keeps the in-memory list of saved logins behind one static instance and persists it to a single
 * XML file under the application data folder. LoadHistoryLoginList replaces the list from that
 * file, and AddHistoryLoginModel updates or appends an entry in memory only. SaveHistotyLoginList
 * writes the list back, so a save must follow an add for the change to survive a restart. Queries
 * and deletions consider only entries whose ServerAddress equals the current system config URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication.ExtendedProtection;
using MToolkit.Log;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.ViewModels;

namespace NorriNor.Models
{
    public class HistoryLoginPoolModel
    {
        private static readonly HistoryLoginPoolModel historyLoginModel;

        /// <summary>
        /// The static constructor builds the instance before first use, and GetInstance always
        /// hands back that same object.
        /// </summary>
        static HistoryLoginPoolModel()
        {
            historyLoginModel = new HistoryLoginPoolModel();
        }

        public static HistoryLoginPoolModel GetInstance()
        {
            return historyLoginModel;
        }

        private List<HistoryLoginModel> histories = new List<HistoryLoginModel>();

        public List<HistoryLoginModel> GetHistories()
        {
            // Entries of type None are hidden even when their server matches.
            return histories.FindAll(h => h.ServerAddress == SoftwareInfoModel.Instance.GetSysConfigUrl && h.Type != LoginType.None);
        }

        public List<HistoryLoginModel> GetHistoriesByType(LoginType type)
        {
            return GetHistories().FindAll(h => h.Type == type);
        }


        #region 历史登录列表
        /// <summary>
        /// 加载历史登录账户
        /// </summary>
        public List<HistoryLoginModel> LoadHistoryLoginList()
        {
            // The same file that SaveHistotyLoginList writes.
            string historyFolder = PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\HistoryLoginList.data";
            HistoryList historyLoginList = XmlHelper.Read<HistoryList>(historyFolder);
            // When XmlHelper returns null, the list already in memory is kept and returned
            // unchanged.
            if (historyLoginList != null)
            {
                histories = historyLoginList.LoginModellist; 
            }           
            return histories;
        }

        /// <summary>
        /// 删除历史登录账户
        /// </summary>
        public void DeleteAllLoginList(LoginType type)
        {
            // Removes only entries of this type for the current server, then saves at once;
            // entries for other servers stay in the file.
            int count = histories.RemoveAll(h => h.Type == type && h.ServerAddress==SoftwareInfoModel.Instance.GetSysConfigUrl);

            LogHelper.LogInfo("Clear Login Histoty Type:"+ type.ToString()+ " Count:"+ count.ToString());

            SaveHistotyLoginList();
        }

        /// <summary>
        /// 保存历史登录账户
        /// </summary>
        public void SaveHistotyLoginList()
        {
            var historyFolder = PathHelper.GetApplicationDataPath() + "\\IxvoVoData";
            if (!System.IO.Directory.Exists(historyFolder))
            {
                // The folder is created first so the file can be written on a first run.
                System.IO.Directory.CreateDirectory(historyFolder);

            }
            LogHelper.LogInfo("Save Login Histoty Path:" + historyFolder);

            HistoryList historyLoginList = new HistoryList();
            historyLoginList.LoginModellist = new List<HistoryLoginModel>();
            foreach (HistoryLoginModel historyLoginModel in histories)
            {
                // Entries with a null or empty Number are left out of the file, though they stay
                // in memory.
                if (!String.IsNullOrEmpty(historyLoginModel.Number))
                {
                    historyLoginList.LoginModellist.Add(historyLoginModel);
                    LogHelper.LogInfo("Save Login Histoty list add:" + historyLoginModel.Number);
                }
            }
            XmlHelper.Write(historyLoginList, historyFolder + "\\HistoryLoginList.data");
        }
        #endregion

        public void AddHistoryLoginModel(string number, string password, string mobile,string email, LoginType type)
        {
            // Matches on number and current server only, not type, so saving a number with one
            // LoginType and later with another updates the same entry, and its Type becomes the
            // second.
            HistoryLoginModel historyLoginModel = histories.FirstOrDefault(h => h.Number == number && h.ServerAddress== SoftwareInfoModel.Instance.GetSysConfigUrl);
            if (historyLoginModel != null)
            {
                historyLoginModel.Password = Md5Helper.Md5Encrypt(password);

                historyLoginModel.Mobile = mobile;

                historyLoginModel.Email = email;

                historyLoginModel.Type = type;

                // The remember-password choice is read from the phone login view model for every
                // login type.
                historyLoginModel.IsRememberPassword = ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword;
            }
            else
            {
                histories.Add(new HistoryLoginModel
                {
                    Number = number,
                    Password = Md5Helper.Md5Encrypt(password),
                    IsRememberPassword = ViewModelLocator.GetInstance().PhoneLoginVm.IsRememberPassword,
                    ServerAddress = SoftwareInfoModel.Instance.GetSysConfigUrl,
                    Mobile = mobile,
                    Email = email,
                    Type = type
                }); ;
            }
        }
    }
}
