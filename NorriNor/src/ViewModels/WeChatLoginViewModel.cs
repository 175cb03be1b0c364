/*
 * Backs the WeChat login window. It exposes the QR image, a flag for showing the QR code, the
 * browser control used for third-party login, and a status timer. Commands for cancel, browser
 * load and window move go to the static WeChatLoginViewModelService, and closing the window only
 * clears IsShowQR. A subscription to WeChat_RegisteredUserLoginEventHander turns each incoming
 * login event into a call to the service's Login, using the decrypted password.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using RendaLia.Helpers;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class WeChatLoginViewModel : BaseViewModel
    {
        #region 属性
        private BitmapSource frame;
        /// <summary>
        /// 登录二维码显示内容
        /// </summary>
        public BitmapSource Frame
        {
            get { return frame; }
            set { frame = value; RaisePropertyChanged("Frame"); }
        }

        private bool isShowQR;
        /// <summary>
        /// QrOrLoad
        /// </summary>
        public bool IsShowQR
        {
            get { return isShowQR; }
            set { isShowQR = value; RaisePropertyChanged("IsShowQR"); }
        }

        private WebBrowser browser;
        /// <summary>
        /// 三方账户登录使用的浏览器
        /// </summary>
        public WebBrowser Browser
        {
            get { return browser; }
            // The setter raises no change notification, so a binding does not see later
            // assignments.
            set { browser = value; }
        }


        /// <summary>
        /// 获取二维码状态定时器
        /// </summary>
        public DispatcherTimer timer { get; set; }





        public ICommand LoadedCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand WebBrowserLoadedCommand { get; set; }
        public ICommand WinClosedCommand { get; set; }
        #endregion
        /// <summary>
        /// 初始化属性
        /// </summary>
        protected override void InitializedAttribute()
        {

        }

        /// <summary>
        /// 初始化command
        /// </summary>
        protected override void InitializedCommand()
        {
            CancelCommand = new DelegateCommand<object>(Cancel);
            WebBrowserLoadedCommand = new DelegateCommand<object>(WebBrowserLoaded);
            // Closing only resets IsShowQR. The timer and browser are not touched here.
            WinClosedCommand = new DelegateCommand<object>(_ => IsShowQR = false);
            WindowMoveCommand = new DelegateCommand<object>(WindowMove);
            AccountLoginViewModel accountLoginViewModel = ViewModelLocator.GetInstance().AccountLoginVm;
            RegisterFreeViewModel registerFreeViewModel = ViewModelLocator.GetInstance().RegisterFreeVM;
            // Every login event published after this point reaches
            // WeChat_RegisteredUserLoginEventHander below.
            EventAggregator<WeChat_RegisteredUserLoginEventHander>.Instance.Event += WeChat_RegisteredUserLoginEventHander;
        }

        /// <summary>
        /// 国际化
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
        }

        /// <summary>
        /// 取消登录
        /// </summary>
        /// <param name="obj"></param>
        private void Cancel(object obj)
        {
            WeChatLoginViewModelService.Cancel();
        }

        public ICommand WindowMoveCommand { get; set; }


        /// <summary>
        /// 加载微信登录网页
        /// </summary>
        /// <param name="obj"></param>
        private void WebBrowserLoaded(object obj)
        {
            WeChatLoginViewModelService.Loaded();
        }

        private void WindowMove(object obj)
        {
            WeChatLoginViewModelService.WindowMove();
        }

        private void WeChat_RegisteredUserLoginEventHander(object arg1, WeChat_RegisteredUserLoginEventHander arg2)
        {
            // The event carries the password in encrypted form. It is decrypted with
            // DesEncryptHelper.UnEncrypt, and the account number is turned into a string before
            // both go to the service's Login.
            string password = DesEncryptHelper.UnEncrypt(arg2.Info.password);
            string number = arg2.Info.number.ToString();
            WeChatLoginViewModelService.Login(number, password);
        }

    }
}
