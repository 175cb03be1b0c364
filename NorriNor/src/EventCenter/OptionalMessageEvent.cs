/*
 * Handles optional XMPP messages by type, using the OptionalMessageEventArg from XmppService.
 * Contact add, update and delete messages edit the main view model's contact collections and the
 * saved local contact list. A full contact list rebuilds those collections and fills in avatar
 * ids, and a configuration message fills the CommonKey address table and starts follow-up
 * requests. OptionalInfo parses the JSON content and runs the matching handler on a thread-pool
 * task, so changes to bound UI collections go through Application.Current.Dispatcher. The contact
 * handlers share MainViewModelService.LocalUserContact and, after a change, set its Version from
 * the message and save it. GetContacts needs CommonKey.MyIfBatch, which GetConfigInfo sets, and
 * waits briefly for it.
 */
using MToolkit.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Models.JsonModel.BasicMessage;
using NorriNor.Services;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;
using XmppService.EventArgs;
using XmppService.XmppEnum;

namespace NorriNor.EventCenter
{
    public class OptionalMessageEvent
    {
        /// <summary>
        /// 处理可选消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void OptionalInfo(object sender, OptionalMessageEventArg e)
        {
            // The handler returns at once and the message is processed on a thread-pool task, so
            // an exception thrown while parsing or handling stays on that task and never reaches
            // the event raiser.
            Task.Factory.StartNew(() =>
            {
                // Message types without a case here are ignored.
                switch (e.MessageType)
                {
                    case OptionalMessageEnum.ContactAdd:
                        {
                            // Content is turned into text with ToString and parsed as JSON; add,
                            // update and delete messages all use the RecvContactChangeModel shape.
                            ContactAdd(JsonConvert.DeserializeObject<RecvContactChangeModel>(e.Content.ToString()));
                        }
                        break;
                    case OptionalMessageEnum.ContactUpdate:
                        {
                            ContactUpdate(JsonConvert.DeserializeObject<RecvContactChangeModel>(e.Content.ToString()));
                        }
                        break;
                    case OptionalMessageEnum.ContactDelete:
                        {
                            ContactDelete(JsonConvert.DeserializeObject<RecvContactChangeModel>(e.Content.ToString()));
                        }
                        break;
                    case OptionalMessageEnum.GetContacts:
                        {
                            GetContacts(JsonConvert.DeserializeObject<RecvContactsModel>(e.Content.ToString()));
                        }
                        break;
                    case OptionalMessageEnum.GetWebToken:
                        {
                            // Only the Vwt field of the parsed token info is passed on.
                            GetWebToken(JsonConvert.DeserializeObject<XmppService.Model.WebTokenInfoModel>(e.Content.ToString()).Vwt);
                        }
                        break;
                    case OptionalMessageEnum.GetConfiguration:
                        {
                            // Configuration content is handed over without ToString; GetConfigInfo
                            // parses the JSON itself.
                            GetConfigInfo(e.Content);
                        }
                        break;
                    case OptionalMessageEnum.GetNoticeRBook:
                        {
                            GetNoticeRBookInfo(JsonConvert.DeserializeObject<NoticeRBookInfo>(e.Content.ToString()));
                        }
                        break;
                }
            });
        }

        #region 添加通讯录联系人
        /// <summary>
        /// 添加通讯录联系人
        /// </summary>
        /// <param name="contact"></param>
        private static void ContactAdd(RecvContactChangeModel contact)
        {
            // A change message whose Result is false leaves the view, the saved list and its
            // version untouched.
            if (!contact.Result)
            {
                return;
            }
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            // Invoke runs this block synchronously on the UI thread, because ContactCollection and
            // BindingContact are bound; the save below runs only after it returns, so the written
            // list already holds the new contact.
            Application.Current.Dispatcher.Invoke(() =>
            {
                vm.FadeTipText = ResourceHelper.LoadLanFromKey("MainView_AddContactSuc");
                vm.FadeTipVisibility = Visibility.Visible;
                // The new entry goes to the top of the flat list; its name comes from the current
                // user's ModifyUserInfo and its number from the message.
                vm.ContactCollection.Insert(0, new ContactItemModel() { Name = UserInfoDPLService.GetCurrentInfoModel().ModifyUserInfo.Name, MzNumber = contact.Number });
                // The grouped display is rebuilt from the flat list rather than patched, then its
                // first group is expanded.
                vm.BindingContact = MainViewModelService.GetShowCollction(vm.ContactCollection);
                vm.BindingContact[0].IsExplane = true;
                // LocalUserContact is what SaveContact writes, so the new contact is added there
                // as well as to the view.
                MainViewModelService.LocalUserContact.Contacts.Add(new ContactItemModel() { Name = UserInfoDPLService.GetCurrentInfoModel().ModifyUserInfo.Name, MzNumber = contact.Number });
                LogHelper.LogInfo("ListContactCount:" + MainViewModelService.LocalUserContact.Contacts.Count.ToString());
            });

            // The version is taken from the message, so the stored copy records the latest applied
            // change.
            MainViewModelService.LocalUserContact.Version = contact.Version;
            UserContactDPLService.SaveContact(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl, MainViewModelService.LocalUserContact);
        }
        #endregion

        #region 更新通讯录联系人
        /// <summary>
        /// 更新通讯录联系人
        /// </summary>
        /// <param name="contact"></param>
        private static void ContactUpdate(RecvContactChangeModel contact)
        {
            if (!contact.Result)
            {
                return;
            }
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            Application.Current.Dispatcher.Invoke(() =>
            {
                vm.FadeTipText = ResourceHelper.LoadLanFromKey("MainView_UpdateContactSuc");
                vm.FadeTipVisibility = Visibility.Visible;
                // Only the first display group, BindingContact[0], is searched. The item is edited
                // in place rather than replaced, and so is the saved list's entry, which is a
                // separate instance for a contact that ContactAdd added.
                ContactItemModel item = vm.BindingContact[0].Contactcollection.FirstOrDefault(p => p.MzNumber == contact.Number);
                ContactItemModel saved = MainViewModelService.LocalUserContact.Contacts.FirstOrDefault(p => p.MzNumber == contact.Number);
                // The new number and name come from the current user's ModifyUserInfo, not from
                // the message; the message number is used only to find the entries.
                item.MzNumber = UserInfoDPLService.GetCurrentInfoModel().ModifyUserInfo.NewNumber;
                item.Name = UserInfoDPLService.GetCurrentInfoModel().ModifyUserInfo.Name;
                if (saved != null)
                {
                    saved.MzNumber = item.MzNumber;
                    saved.Name = item.Name;
                }
                vm.BindingContact[0].IsExplane = true;
                // This inner Invoke is made from the UI thread and runs after the edits above.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // 如果搜索栏位非空，需要重新搜索通讯录
                    if (!string.IsNullOrEmpty(vm.CallNumber))
                    {
                        // Old results are cleared first. The local search over the first group,
                        // and the search over the first enterprise group when any exist, then
                        // refill them using the uppercased query, so "abc" is searched as "ABC".
                        vm.ConSearchResults.Clear();
                        MainViewModelService.searchLocalContacts(vm.BindingContact[0], vm.CallNumber.ToUpper());
                        if (vm.EnterpriseShowModels != null && vm.EnterpriseShowModels.Count > 0)
                            MainViewModelService.SearchEnterpriseContact(vm.EnterpriseShowModels[0], vm.CallNumber.ToUpper());
                    }
                });
            });

            // The saved list was edited in place above, so saving it here keeps the update.
            MainViewModelService.LocalUserContact.Version = contact.Version;
            UserContactDPLService.SaveContact(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl, MainViewModelService.LocalUserContact);
        }
        #endregion

        #region 删除通讯录联系人
        /// <summary>
        /// 删除通讯录联系人
        /// </summary>
        /// <param name="contact"></param>
        private static void ContactDelete(RecvContactChangeModel contact)
        {
            if (!contact.Result)
            {
                return;
            }
            MainViewModel vm = ViewModelLocator.GetInstance().MainVM;
            // With no contact collection loaded yet, nothing is removed and neither the version
            // nor the saved list is updated.
            if (vm.ContactCollection != null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    vm.FadeTipText = ResourceHelper.LoadLanFromKey("MainView_DeleteContactSuc");
                    vm.FadeTipVisibility = Visibility.Visible;
                    // FirstOrDefault gives null when the number is absent; removing null removes
                    // nothing, and the display is still rebuilt and expanded.
                    vm.ContactCollection.Remove(vm.ContactCollection.FirstOrDefault(p => p.MzNumber == contact.Number));
                    vm.BindingContact = MainViewModelService.GetShowCollction(vm.ContactCollection);
                    vm.BindingContact[0].IsExplane = true;
                    // The saved list is searched by number on its own, since its items are
                    // separate instances from the view's.
                    MainViewModelService.LocalUserContact.Contacts.Remove(MainViewModelService.LocalUserContact.Contacts.FirstOrDefault(p => p.MzNumber == contact.Number));
                    // 如果搜索栏位非空，需要重新搜索通讯录
                    if (!string.IsNullOrEmpty(vm.CallNumber))
                    {
                        vm.ConSearchResults.Clear();
                        MainViewModelService.searchLocalContacts(vm.BindingContact[0], vm.CallNumber.ToUpper());
                        if (vm.EnterpriseShowModels != null && vm.EnterpriseShowModels.Count > 0)
                            MainViewModelService.SearchEnterpriseContact(vm.EnterpriseShowModels[0], vm.CallNumber.ToUpper());
                    }
                });

                MainViewModelService.LocalUserContact.Version = contact.Version;
                UserContactDPLService.SaveContact(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl, MainViewModelService.LocalUserContact);
            }
        }
        #endregion

        #region 获取联系人列表
        /// <summary>
        /// 获取联系人列表
        /// </summary>
        /// <param name="recvContacts"></param>
        private static async void GetContacts(RecvContactsModel recvContacts)
        {
            // As an async void method this cannot be awaited by its caller; any failure is caught
            // below and only its message text is logged.
            try
            {
                List<ContactModel> contactList = recvContacts.Contacts;
                MainViewModel vm = ViewModelLocator.GetInstance().MainVM;

                ObservableCollection<ContactItemModel> collection = new ObservableCollection<ContactItemModel>();

                // 如果联系人通讯录不为空，将其赋值给ViewModel中的通讯录集合
                if (contactList != null && contactList.Count != 0)
                {
                    // There is one slot per received contact. Slots of skipped "#" entries stay
                    // null, so indices line up with contactList, not with collection; for example,
                    // [A, "#", B] gives [A's number, null, B's number].
                    string[] strNumber = new string[contactList.Count];
                    for (int i = 0; i < contactList.Count; i++)
                    {
                        // Entries whose name or number is "#" are left out of the collection.
                        if(contactList[i].Name != "#" && contactList[i].Number != "#")
                        {
                            collection.Add(new ContactItemModel(contactList[i].Name, contactList[i].Number, true));
                            strNumber[i] = contactList[i].Number;
                        }
                    }

                    // A list whose only entry is "#" (skipped above) skips the avatar lookup, the
                    // pool update, the rebind and the save.
                    if (strNumber.Length != 1 || strNumber[0] != null)
                    {
                        // num counts waits. While MyIfBatch is empty the loop sleeps 300 ms and
                        // counts up, giving up after five waits (about 1.5 s) with no avatar ids.
                        // Once the address is known, num is set to 5, so exactly one batch request
                        // is made and the loop ends.
                        int num = 0;
                        while (true)
                        {
                            if (!string.IsNullOrEmpty(CommonKey.MyIfBatch))
                            {
                                num = 5;
                                // All numbers, null slots included, are sent in one batch along
                                // with the user's Jid; the reply is JSON text.
                                var resultInfo = await Services.RendaLia.GetOtherInfoBatch(CommonKey.MyIfBatch, UserInfoDPLService.Jid, strNumber);
                                string resultInfo1 = resultInfo;
                                if (!string.IsNullOrEmpty(resultInfo1))
                                {
                                    var resultInfo2 = JsonConvert.DeserializeObject<ContactAvatarInfoModel>(resultInfo1);
                                    if (resultInfo2?.Data?.Count() > 0)
                                    {
                                        foreach (ContactAvatarInfoModel.ContactAvatarInfo info in resultInfo2.Data)
                                        {
                                            foreach (ContactItemModel contactItemModel in collection)
                                            {
                                                // A record applies to every collection entry whose
                                                // number equals its Mobile or its Number; an
                                                // AvatarId holding the text "null" is not copied.
                                                if ((info.Mobile == contactItemModel.MzNumber || info.Number == contactItemModel.MzNumber) && info.AvatarId != "null")
                                                {
                                                    contactItemModel.AvatarId = info.AvatarId;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                num++;
                                await Task.Delay(300);
                            }
                            if (num >= 5)
                            {
                                break;
                            }
                        }

                        // The pool is updated whether or not any avatar ids were found.
                        ContactPoolModel.GetInstance().SetAllContact(collection);
                        // The freshly built collection is both the pool's full list and the list
                        // that adds, deletes and updates work on.
                        vm.ContactCollection = collection;
                        ContactPoolModel.GetInstance().SetDisplayContactItems(vm.ContactCollection);
                        // 对集合按照字母排序
                        vm.BindingContact = MainViewModelService.GetShowCollction(collection);
                        // The saved list is replaced as a whole with a ToList snapshot of the
                        // collection and the received version, then saved under the account
                        // number.
                        MainViewModelService.LocalUserContact = new LocalUserContactModel()
                        {
                            Version = recvContacts.Version,
                            Contacts = collection.ToList(),
                        };
                        UserContactDPLService.SaveContact(UserInfoDPLService.UserAccount.Number, SoftwareInfoModel.Instance.GetSysConfigUrl, MainViewModelService.LocalUserContact);
                    }
                }
                else
                {
                    // An empty received list replaces nothing and saves nothing; it only builds an
                    // empty grouped view when none is shown yet.
                    if (vm.BindingContact.Count == 0)
                    {
                        vm.BindingContact = MainViewModelService.GetShowCollction(collection);
                    }
                }
            }
            catch(Exception e)
            {
                string str = e.Message;
                LogHelper.LogError(str);
            }
            
        }
        #endregion

        #region 获取WebToken
        /// <summary>
        /// 获取WebToken
        /// </summary>
        /// <param name="webToken"></param>
        private static void GetWebToken(string webToken)
        {
            // The same token is stored in both the user info service and RendaLia.
            UserInfoDPLService.Vwt = webToken;
            Services.RendaLia.Vwt = webToken;
        }
        #endregion

        #region 获取通道地址
        /// <summary>
        /// 获取通道地址
        /// </summary>
        /// <param name="info"></param>
        private static void GetConfigInfo(string info)
        {
            // If the content parses to null, every CommonKey address keeps its previous value, but
            // the socket restart and follow-up requests below still run.
            var result = JsonConvert.DeserializeObject<SysConfigRep>(info);
            if (result != null)
            {
                #region 通道地址
                CommonKey.ServerCommon = result.server_url.server_common;
                CommonKey.RegisterCommon = CommonKey.ServerCommon + "/restapi/v1/user/";

                CommonKey.InvoicePrintServerCommon = result.server_url.page_invoice_print;//发票打印
                CommonKey.PayServerCommon = result.server_url.page_pay_apply;//充值页面

                CommonKey.GetIconAddress = result.server_url.url_res_img;//获取图片地址
                CommonKey.DataReportAddress = result.server_url.url_data_report;//数据上报地址
                CommonKey.RoomBook = result.sys_config.api_qry_roombook;//查询会议室
                CommonKey.MyInfo = result.sys_config.api_qry_myIf_v2;//查询个人信息
                CommonKey.DelBook = result.sys_config.api_roombook_del;//删除预约会议
                CommonKey.ExitBook = result.sys_config.api_exit_roombook;//退出预约会议
                CommonKey.Upgrade = result.server_url.url_upgrade;//minipackage
                CommonKey.ShareCodeApply= result.sys_config.api_share_apply;//分享码申请
                CommonKey.ShareAddress= result.sys_config.url_room_share;//分享码地址
                CommonKey.EnterpriseContact = result.sys_config.api_get_addrbook;//获取企业通讯录
                // Setting MyIfBatch ends the wait loop in GetContacts.
                CommonKey.MyIfBatch= result.sys_config.api_qry_myIfBatch;//获取用户头像
                CommonKey.RoombookSet= result.sys_config.api_roombook_set;//预约会议
                CommonKey.MyIfSet= result.sys_config.api_set_myif;//修改个人信息
                CommonKey.SyncPastMeetings= result.sys_config.api_qry_sync_cnf_log;//历史会议列表
                CommonKey.PastMeetingDetails= result.sys_config.api_qry_cnf_details;//历史会议详情
                CommonKey.DeletePastMeetings= result.sys_config.api_del_sync_cnf_log;//删除历史会议记录
                CommonKey.DownloadConfDetails= result.sys_config.api_download_cnf_details;//下载会议详情
                CommonKey.RoomBookInfo= result.sys_config.api_qry_roombook_schedule_v2;//查询会议室信息
                CommonKey.JoinEnterprise= result.sys_config.api_join_addrbook;//加入企业通讯录
                CommonKey.ExitEnterprise= result.sys_config.api_quit_addrbook;//退出/解散企业通讯录
                if(result.server_url.server_common.Contains("http://"))
                {
                    CommonKey.LoginServerCommon= result.server_url.server_common.Remove(0, 7);
                }
                #endregion
            }
            // The socket is closed and reopened to the data report address on a background task,
            // so an address from this message takes effect.
            Task.Factory.StartNew(() =>
            {
                Services.RendaLia.UninitSocket();
                Services.RendaLia.InitTCP(CommonKey.DataReportAddress);
            });
            // Invoke returns when the async lambda reaches its first await; the enterprise contact
            // fetch starts first, then booking info is loaded for the main view model.
            Application.Current.Dispatcher.Invoke(new Action(async () =>
            {
                MainViewModelService.GetEnterpriseContact();
                await MainViewModelService.GetBookConfInfosAsync(ViewModelLocator.GetInstance().MainVM);
            }));
        }
        #endregion

        private static void GetNoticeRBookInfo(NoticeRBookInfo info)
        {
            // Booking notices are passed to MainViewModelService unchanged.
            MainViewModelService.NoticeRBookChanged(info);
        }
    }
}
