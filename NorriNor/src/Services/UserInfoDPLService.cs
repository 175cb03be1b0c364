/*
 * Keeps account data as XML files laid out per account number and server under IxvoVoData in the
 * application data folder. Static state ties the calls together: CurrentService chooses which
 * server's files LoadAllUserInfo reads into AllUserInfo, SetCurrentInfoModel picks the active
 * account from that list, and Save rebuilds the paths with InitPathes before writing the active
 * account back. The stored password passes through Md5Helper on write and is reversed on read.
 */
using MToolkit.Log;
using CallService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using NorriNor.Helpers;
using NorriNor.Models;

namespace NorriNor.Services
{
    class UserInfoDPLService
    {

        public static string Jid { get; set; }
        public static string Vwt { get; set; }

        /// <summary>
        /// Null until SetCurrentInfoModel runs; SaveUserInfo dereferences it, so calling Save first
        /// throws NullReferenceException.
        /// </summary>
        static NorriNor.Models.UserInfoModel currentUserInfo;

        /// <summary>
        /// Must be set before LoadAllUserInfo, whose Contains call runs outside the try.
        /// </summary>
        public static string CurrentService;

        private static string RootPath { get; set; }

        private static string UserPath { get; set; }
        private static string UserInfoPath { get; set; }
        private static string UserCallRecordPath { get; set; }

        public static UserAccountInfoModel UserAccount { get; set; } = new UserAccountInfoModel();

        /// <summary>
        /// Set to true by LoadUserCallRecord when the record file is missing; nothing here resets
        /// it.
        /// </summary>
        public static bool IsLoadAgain = false;


        public static List<UserInfoModel> AllUserInfo = new List<UserInfoModel>();
		public static List<NorriNor.Models.UserInfoModel> userInfos = new List<Models.UserInfoModel>();

		public static void LoadCallRecord( string Number, string Server)
        {
            InitPathes(Number, Server);
        }

        public static UserInfoModel GetCurrentInfoModel()
        {
            return currentUserInfo;
        }

        public static UserInfoModel GetLoginUserInfo(string Number)
        {
            // Searches only the cached list and returns null if the number is absent or nothing
            // has been loaded.
            return AllUserInfo.FirstOrDefault(x => x.Number == Number);
        }

        public static void SetCurrentInfoModel(string  Number)
        {
            LoadAllUserInfo();
            // If loading returned null, AllUserInfo still holds its earlier entries; an unknown
            // number gets a new model that carries just that number.
            currentUserInfo = AllUserInfo.FirstOrDefault(x=>x.Number == Number);
            if (currentUserInfo == null)
            {
                currentUserInfo = new UserInfoModel();
                currentUserInfo.Number = Number;
            }
            CallService.DeviceService.SetAecTypeProperty(currentUserInfo.AECIndex);
            if(!string.IsNullOrEmpty(currentUserInfo.Password))
            {
                // The stored password is reversed, so currentUserInfo carries the loaded value;
                // SaveUserInfo converts it back only for the write.
                currentUserInfo.Password = Md5Helper.Md5Decrypt(currentUserInfo.Password);
            }
        }


        public static void ClearAllUserInfo()
        {
            AllUserInfo.Clear();
        }

        //加载全部账号
        public static List<UserInfoModel> LoadAllUserInfo()
        {
            //去掉http，否则会报错
            if (CurrentService.Contains("http://"))
            {
                CurrentService = CurrentService.Substring(7);
            }
            try
            {
                if (System.IO.Directory.Exists(PathHelper.GetApplicationDataPath() + "\\IxvoVoData"))
                {
                    string[] users = System.IO.Directory.GetDirectories(PathHelper.GetApplicationDataPath() + "\\IxvoVoData");
                    AllUserInfo.Clear();
                    foreach (var user in users)
                    {
                        string path = user + "\\" + CurrentService + "\\UserInfo.data";
                        UserInfoModel model = XmlHelper.Read<UserInfoModel>(path);
                        if (model != null)
                        {
                            AllUserInfo.Add(model);
                        }
                    }
                    return AllUserInfo;
                }
                else
                {
                    LogHelper.LogError("IxvoVoData 文件夹不存在");
                    return null;
                }
            }
            catch(Exception E)
            {
                LogHelper.LogError("LoadUserLastsettingErr:" + E.Message);
                return null;
            }
        }

        public static void Save( string Number, string Server,bool saveCallRec = true)
        {
            // The folder is created before the write. With an empty Number, InitPathes returns
            // early and the write goes to the previously computed path.
            InitPathes( Number, Server);
            SaveFolder();
            SaveUserInfo();
        }

        /// <summary>
        /// 跨账号使用会话记录
        /// </summary>
        public static void SaveCallRecord(string Number, string Server)
        {
            InitPathes(Number, Server);
            SaveFolder();
        }

        private static void InitPathes( string Number, string Server)
        {
            //去掉http，否则会报错
            if(Server.Contains("http://"))
            {
                Server = Server.Substring(7);
            }
            
            if (string.IsNullOrEmpty(Number)) return;
            RootPath = PathHelper.GetApplicationDataPath() + "\\IxvoVoData\\";
            UserPath = RootPath + Number + "\\" + Server + "\\";
            UserInfoPath= UserPath + "UserInfo.data";
            UserCallRecordPath = UserPath + "UserCallRecord.data";
        }

        private static void SaveFolder()
        {
            if (!System.IO.Directory.Exists(UserPath))
            {
                System.IO.Directory.CreateDirectory(UserPath);
            }
        }

        private static void SaveUserInfo()
        {
            string plainPassword = currentUserInfo.Password;
            currentUserInfo.Password = Md5Helper.Md5Encrypt(plainPassword);
            try
            {
                XmlHelper.Write(currentUserInfo, UserInfoPath);
            }
            finally
            {
                // Restoring in finally keeps the in-memory password in its loaded form even if the
                // write throws.
                currentUserInfo.Password = plainPassword;
            }
        }

        private static void LoadUserCallRecord()
        {
            if(!System.IO.File.Exists(UserCallRecordPath))
            {
                IsLoadAgain = true;
            }
        }

        private static void SaveUserCallRecord()
        {
        }
    }
}
