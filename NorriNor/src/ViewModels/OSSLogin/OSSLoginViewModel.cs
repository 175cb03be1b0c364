/*
 * Runs the object-storage login view, which has two input modes chosen by a checkbox: checked
 * means the user enters an email, unchecked means a domain name. Toggling the box, or a language
 * change, sets the matching ChkText and clears the field of the other mode. Each text change
 * recomputes LoginEnable from the active mode's field only. Login makes no network call; it checks
 * the email format in checked mode and always ends by showing one of three localized messages
 * through the OssLoginVm instance from ViewModelLocator.
 */
using System.Text.RegularExpressions;
using System.Windows;
using MToolKit.MVVM.Framework;
using System.Windows.Input;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using Newtonsoft.Json;

namespace NorriNor.ViewModels.OSSLogin
{
    /// <summary>
    /// 对象储存登陆视图模型
    /// </summary>
    public class OSSLoginViewModel:BaseViewModel
    {
        private string chkText;
        private bool chkIsChecked;

        /// <summary>
        /// Starts collapsed so no error tip shows before Login first runs.
        /// </summary>
        private Visibility errtipVisibility = Visibility.Collapsed;
        private string errtip;
        private string emailText;
        private string domainNameText;
        private bool loginEnable;
        public string ChkText { get => chkText; set { chkText = value; RaisePropertyChanged("ChkText"); } }
        public bool ChkIsChecked { get => chkIsChecked; set { chkIsChecked = value; RaisePropertyChanged("ChkIsChecked"); } }

        /// <summary>
        /// 错误提示信息的可视性
        /// </summary>
        public Visibility ErrtipVisibility
        {
            get
            {
                return errtipVisibility;
            }

            set
            {
                errtipVisibility = value;
                RaisePropertyChanged("ErrtipVisibility");
            }
        }

        /// <summary>
        /// 错误提示信息
        /// </summary>
        public string ErrTip
        {
            get
            {
                return errtip;
            }

            set
            {
                errtip = value;
                RaisePropertyChanged("ErrTip");
            }
        }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string EmailText { get => emailText; set { emailText = value; RaisePropertyChanged("EmailText"); } }

        /// <summary>
        /// 域名
        /// </summary>
        public string DomainNameText { get => domainNameText; set { domainNameText = value; RaisePropertyChanged("DomainNameText"); } }

        /// <summary>
        /// 按钮是否可用
        /// </summary>
        public bool LoginEnable { get => loginEnable; set { loginEnable = value; RaisePropertyChanged("LoginEnable"); } }

        /// <summary>
        /// 载入命令
        /// </summary>
        public ICommand WinLoadCommand { get; set; }
        /// <summary>
        /// 返回命令
        /// </summary>
        public ICommand GoBackCommand { get; set; }

        /// <summary>
        /// 登陆命令
        /// </summary>
        public ICommand LoginCommand { get; set; }

        /// <summary>
        /// 输入框的值发生变化
        /// </summary>
        public ICommand ChkClickCommand { get; set; }

        /// <summary>
        /// 文本值发生变化
        /// </summary>
        public ICommand TextChangedCommnand { get; set; }

        /// <summary>
        /// 初始化属性
        /// </summary>
        protected override void InitializedAttribute()
        {
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {
            // Each window load returns to email mode with both fields empty. LoginEnable is not
            // touched here and changes only when TextChangedCommnand runs.
            WinLoadCommand = new DelegateCommand<object>(obj =>
            {
                ChkIsChecked = true;
                ChkText = ResourceHelper.LoadLanFromKey("OSSLoginView_KnowIp");
                EmailText = "";
                DomainNameText = "";
            });

            // Reads ChkIsChecked as it stands when the command runs, so the binding must already
            // have updated it. Checked clears DomainNameText; unchecked clears EmailText.
            ChkClickCommand = new DelegateCommand<object>(obj =>
            {
                if (ChkIsChecked)
                {
                    ChkText = ResourceHelper.LoadLanFromKey("OSSLoginView_KnowIp");
                    DomainNameText = "";
                }
                else
                {
                    ChkText = ResourceHelper.LoadLanFromKey("OSSLoginView_NotKnowIp");
                    EmailText = "";
                }
            });

            // Only the active field counts: with the box unchecked, a filled EmailText and an
            // empty DomainNameText give LoginEnable false.
            TextChangedCommnand = new DelegateCommand<object>(obj =>
            {
                if (ChkIsChecked)
                {
                    LoginEnable = string.IsNullOrEmpty(EmailText) ? false : true;
                }
                else
                {
                    LoginEnable = string.IsNullOrEmpty(DomainNameText) ? false : true;
                }
            });

            GoBackCommand = new DelegateCommand<object>(obj =>
            {
                ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("LoginHome");
            });

            LoginCommand = new DelegateCommand<object>(Login);
            // Subscribes to the static language-changed event each time InitializedCommand runs;
            // the handler repeats the checkbox logic so that ChkText follows the new language.
            EventAggregator<LanguageChangedEventArg>.Instance.Event += Instance_Event;
        }

        /// <summary>
        /// Takes the same branch as ChkClickCommand, so a language change also clears the field of
        /// the inactive mode.
        /// </summary>
        private void Instance_Event(object arg1, LanguageChangedEventArg arg2)
        {
            if (ChkIsChecked)
            {
                ChkText = ResourceHelper.LoadLanFromKey("OSSLoginView_KnowIp");
                DomainNameText = "";
            }
            else
            {
                ChkText = ResourceHelper.LoadLanFromKey("OSSLoginView_NotKnowIp");
                EmailText = "";
            }
        }

        /// <summary>
        /// 更改语言
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="obj"></param>
        private void Login(object obj)
        {
            // Messages are written to the OssLoginVm instance from ViewModelLocator, which need
            // not be this object.
            OSSLoginViewModel vm = ViewModelLocator.GetInstance().OssLoginVm;
            if (ChkIsChecked)
            {
                Regex emailRegcon = new Regex(@"^[A-Za-z\d]+([-_.][A-Za-z\d]+)*@([A-Za-z\d]+[-.])+[A-Za-z\d]{2,4}$");
                if (emailRegcon.IsMatch(EmailText))
                {
                    vm.ErrTip = ResourceHelper.LoadLanFromKey("OSSLoginView_NotFindDomainNameTip");
                }
                else
                {
                    vm.ErrTip = ResourceHelper.LoadLanFromKey("OSSLoginView_EmailErrTip");
                }
            }
            else
            {
                vm.ErrTip = ResourceHelper.LoadLanFromKey("OSSLoginView_CannotLinkServer");
            }

            // Reached on every path, so each Login shows one of the three messages.
            vm.ErrtipVisibility = Visibility.Visible;
        }
    }
}
