/*
 * Drives the join-enterprise window: the user types an enterprise number, and confirming posts a
 * join request built from the current user's info to the CommonKey.JoinEnterprise endpoint. The
 * data code in the response decides the outcome. Success codes open or close windows through
 * WindowOprHelper, and known error codes put a localized message in ErrTip and make it visible.
 * Loaded clears the number and hides the tip each time the window loads. Closing removes the
 * window instance stored under its name in WindowOprHelper.
 */
using MToolKit.MVVM.Framework;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Input;
using NorriNor.Consts;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Services;

namespace NorriNor.ViewModels.JoinEnterprise
{
    /// <summary>
    /// 加入企业
    /// </summary>
    public class JoinEnterpriseViewModel : BaseViewModel
    {
        private string enterpriseNo;
        private Visibility errtipVisibility;
        private string errTip;
        /// <summary>
        /// 企业编号
        /// </summary>
        public string EnterpriseNo
        {
            get { return enterpriseNo; }
            set { enterpriseNo = value; RaisePropertyChanged("EnterpriseNo"); }
        }

        /// <summary>
        /// 错误消息的显示状态
        /// </summary>
        public Visibility ErrtipVisibility
        {
            get { return errtipVisibility; }
            set { errtipVisibility = value; RaisePropertyChanged("ErrtipVisibility"); }
        }

        /// <summary>
        /// 错误消息文本
        /// </summary>
        public string ErrTip
        {
            get { return errTip; }
            set { errTip = value; RaisePropertyChanged("ErrTip"); }
        }

        /// <summary>
        /// 加载的事件处理
        /// </summary>
        public ICommand LoadedCommand { get; set; }

        /// <summary>
        /// 关闭的事件处理
        /// </summary>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// 确定的事件处理
        /// </summary>
        public ICommand ComfirmCommand { get; set; }

        /// <summary>
        /// 关闭的事件处理
        /// </summary>
        public ICommand ClosingCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            CloseCommand = new DelegateCommand<object>(close);
            ComfirmCommand = new DelegateCommand<object>(sendApply);

            LoadedCommand = new DelegateCommand<object>((obj) =>
            {
                // Resetting here, rather than in InitializedAttribute, clears the previous
                // attempt's number and message each time the window is loaded.
                ErrtipVisibility = Visibility.Collapsed;
                EnterpriseNo = "";
            });

            // Removes the JoinEnterpriseView instance registered with WindowOprHelper when the
            // window is closing.
            ClosingCommand = new DelegateCommand<object>((obj) =>
            {
                WindowOprHelper.RemoveWindowInstance("JoinEnterpriseView");
            });
        }

        protected override void RegisterLanguageHandle()
        {
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="obj"></param>
        private void close(object obj)
        {
            WindowOprHelper.CloseWindow("JoinEnterpriseView");
        }

        /// <summary>
        /// 发送申请
        /// </summary>
        /// <param name="obj"></param>
        private async void sendApply(object obj)
        {
            ApplyJoinEnterpriseModel model = new ApplyJoinEnterpriseModel();
            model.auditNumber = UserInfoDPLService.GetCurrentInfoModel().Number;
            model.orgCode = EnterpriseNo;
            model.auditSource = "PC";
            model.nickName = UserInfoDPLService.GetCurrentInfoModel().NickName;
            model.bindInfo = string.IsNullOrEmpty(UserInfoDPLService.GetCurrentInfoModel().Mobile) ? UserInfoDPLService.GetCurrentInfoModel().Email : UserInfoDPLService.GetCurrentInfoModel().Mobile;
            string result = await HttpHelper.PostAsync(CommonKey.JoinEnterprise, JsonConvert.SerializeObject(model), null, null, 3, null, default(System.Threading.CancellationToken), $"加入企业", "application/json");
            // A null or empty response skips all handling, so the window stays open with no
            // message.
            if (!string.IsNullOrEmpty(result))
            {
                RecvApplyResult recv = JsonConvert.DeserializeObject<RecvApplyResult>(result);
                // The error text is written to the JoinEnterpriseVM instance from ViewModelLocator
                // rather than to this object.
                JoinEnterpriseViewModel vm = ViewModelLocator.GetInstance().JoinEnterpriseVM;
                // data is compared as a string. Any code not listed, and 4006, leaves both the
                // window and the tip unchanged.
                switch(recv.data)
                {
                    // 200 opens the apply view and then closes this window.
                    case "200":
                        WindowOprHelper.CreateWindow("JoinEnterpriseApplyView");
                        WindowOprHelper.CloseWindow("JoinEnterpriseView");
                        break;
                    // 201 closes the window without opening the apply view.
                    case "201":
                        WindowOprHelper.CloseWindow("JoinEnterpriseView");
                        break;
                    // Codes 4002 to 4005 keep the window open and show a localized message,
                    // leaving EnterpriseNo as typed so the user can correct it.
                    case "4002":
                        vm.ErrTip = ResourceHelper.LoadLanFromKey("JoinEnterpriseView_Applying");
                        vm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "4003":
                        vm.ErrTip = ResourceHelper.LoadLanFromKey("JoinEnterpriseView_DeviceNoErr");
                        vm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "4004":
                        vm.ErrTip = ResourceHelper.LoadLanFromKey("JoinEnterpriseView_HasJoined");
                        vm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "4005":
                        vm.ErrTip = ResourceHelper.LoadLanFromKey("JoinEnterpriseView_EnterpriseNoErr");
                        vm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "4006":
                        break;
                }
            }
        }
    }
}
