/*
 * Backs the server-settings window. It holds the server address, port and error-tip state that the
 * view binds to, and turns each of the window's seven commands into a call on the static
 * ServiceSetViewModelService or WindowOprHelper. InitializedCommand wires those commands and also
 * subscribes to language-change events, so the default-server label can follow the current
 * language. The address starts as the localized default-server label rather than an address, and
 * the port starts as the string "5222". Neither value is checked here.
 */
using MToolKit.MVVM.Framework;
using NorriNor.EventHandlers;
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;
using System.Windows;

namespace NorriNor.ViewModels
{
    public class ServiceSetViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts as the localized default-server label, not an address. LangChanged relies on this
        /// text to recognise an address the user has not changed.
        /// </summary>
        private string serviceIp = ResourceHelper.LoadLanFromKey("ServiceSetting_DefalutService");
        /// <summary>
        /// ServiceIp属性
        /// </summary>
        public string ServiceIp
        {
            get
            {
                return serviceIp;
            }
            set
            {
                serviceIp = value;
                RaisePropertyChanged("ServiceIp");
            }
        }

        /// <summary>
        /// Kept as a string so the view can bind it to a text box directly. Nothing here checks
        /// that it parses as a number.
        /// </summary>
        private string port = "5222";
        /// <summary>
        /// Port属性
        /// </summary>
        public string Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
                RaisePropertyChanged("Port");
            }
        }

        private string errTipText;
        /// <summary>
        /// ErrTipText属性
        /// </summary>
        public string ErrTipText
        {
            get
            {
                return errTipText;
            }
            set
            {
                errTipText = value;
                RaisePropertyChanged("ErrTipText");
            }
        }
        private bool serviceList = false;

        /// <summary>
        /// ServiceList属性
        /// </summary>
        public bool ServiceList
        {
            get { return serviceList; }
            set { serviceList = value; RaisePropertyChanged("ServiceList"); }
        }
        private Visibility errtipVisibility = Visibility.Collapsed;
        /// <summary>
        /// ErrtipVisibility属性
        /// </summary>
        public Visibility ErrtipVisibility
        {
            get { return errtipVisibility; }
            set { errtipVisibility = value; RaisePropertyChanged("ErrtipVisibility"); }
        }


        public System.Windows.Input.ICommand MouseLeftButtonDowmCommand { get; set; }

        public System.Windows.Input.ICommand CloseCommand { get; set; }

        public System.Windows.Input.ICommand DefaultServiceBtnClickCommand { get; set; }

        public System.Windows.Input.ICommand WinLoadCommand { get; set; }

        public System.Windows.Input.ICommand OkCommand { get; set; }

        public System.Windows.Input.ICommand ClearIpCommand { get; set; }

        public System.Windows.Input.ICommand WinClosingCommand { get; set; }

        protected override void InitializedAttribute()
        {

        }


        protected override void InitializedCommand()
        {
            MouseLeftButtonDowmCommand = new DelegateCommand<object>(MouseLeftButtonDown);
            CloseCommand = new DelegateCommand<object>(WinClose);
            DefaultServiceBtnClickCommand = new DelegateCommand<object>(DefalutService);
            WinLoadCommand = new DelegateCommand<object>(Winload);
            OkCommand = new DelegateCommand<object>(Ok);
            ClearIpCommand = new DelegateCommand<object>(ClearTip);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
            // Lets the default-server label follow language switches. The handler is LangChanged
            // below.
            EventAggregator<LanguageChangedEventArg>.Instance.Event += LangChanged;
        }

        private void LangChanged(object arg1, LanguageChangedEventArg arg2)
        {
            // The address is replaced only when it still equals one of the two known default
            // labels, Chinese or English, so an address the user typed is kept. For example, with
            // the address "默认服务器", a language switch sets it to whatever the resource key now
            // yields. Label text other than these two literals is not recognised.
            if (ServiceIp == "默认服务器" || ServiceIp == "Default server")
            {
                ServiceIp = ResourceHelper.LoadLanFromKey("ServiceSetting_DefalutService");
            }
        }

        protected override void RegisterLanguageHandle()
        {

        }


        private void MouseLeftButtonDown(object j)
        {
            ServiceSetViewModelService.MouseLeftButtonDown();
        }

        private void WinClose(object j)
        {
            ServiceSetViewModelService.Close();
        }

        private void DefalutService(object j)
        {
            ServiceSetViewModelService.ListButtonClick();
        }

        private void Winload(object j)
        {
            ServiceSetViewModelService.WinLoad();
        }

        private void Ok(object j)
        {
            ServiceSetViewModelService.OkCommand();
        }


        private void ClearTip(object j)
        {
            ServiceSetViewModelService.ClearServiceIp();
        }

        private void WinClosing(object j)
        {
            // Runs while the window is closing and removes the stored instance under
            // "ServiceSetView", the same name the helper uses for this window.
            WindowOprHelper.RemoveWindowInstance("ServiceSetView");
        }
    }
}
