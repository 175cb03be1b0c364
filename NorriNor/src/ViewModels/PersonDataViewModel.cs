/*
 * Backs the personal-data page. Nickname, account, phone, email, icon, enterprise state and an
 * error tip are bindable properties, and most actions are forwarded to PersonDataViewModelService.
 * Nickname editing keeps a snapshot in beforeEditNick, taken on load and when editing starts, so
 * Cancel can restore it. RegisterLanguageHandle refills the name and number from
 * UserInfoDPLService.UserAccount and turns editing off. The enterprise commands either open
 * JoinEnterpriseView or launch MainViewModel's CreateEnterpriseUri with the default shell handler.
 */
using NorriNor.Helpers;
using NorriNor.Services;
using NorriNor.ViewModels.Services;
using MToolKit.MVVM.Framework;
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace NorriNor.ViewModels
{
    public class PersonDataViewModel : BaseViewModel
    {
        private string nickname;
        private string myphone;
        private string myAccount;
        private string myEmail;
        private Uri linkuri = new Uri("http://www.vendor-site.example");
        private ImageSource icon;
        /// <summary>
        /// Its setter raises no change notification, so this holds state for code rather than
        /// acting as a binding target.
        /// </summary>
        string selectedPicPath;
        private bool canEditNickName;
        private Visibility nickNameErrvisibility = Visibility.Collapsed;
        private string enterpriseName;
        /// <summary>
        /// Visibility's default value is Visible (0), so the joined-enterprise area shows until
        /// something assigns this.
        /// </summary>
        private Visibility hasJoinEnterpriseVisibility;
        private Visibility isShowErrTip = Visibility.Collapsed;
        private string errTip;
        /// <summary>
        /// Snapshot of NickName that CancelCommand restores to undo an edit.
        /// </summary>
        private string beforeEditNick;

        public string NickName
        {
            get => nickname;
            set
            {
                nickname = value;

                RaisePropertyChanged("NickName");
            }
        }

        public string Myphone
        {
            get => myphone;
            set
            {
                myphone = value;
                RaisePropertyChanged("Myphone");
            }
        }

        public string MyAccount
        {
            get => myAccount;
            set { myAccount = value; RaisePropertyChanged("MyAccount"); }
        }

        public string MyEmail
        {
            get => myEmail;
            set
            {
                myEmail = value;
                RaisePropertyChanged("MyEmail");
            }
        }

        public ImageSource Icon
        {
            get => icon;
            set
            {
                icon = value;
                RaisePropertyChanged("Icon");
            }
        }

        public string SelectedPicPath
        {
            get
            {
                return selectedPicPath;
            }
            set
            {
                this.selectedPicPath = value;
            }
        }

        public bool CanEditNickName
        {
            get
            {
                return canEditNickName;
            }
            set
            {
                canEditNickName = value;
                RaisePropertyChanged("CanEditNickName");
            }
        }

        public Uri Linkuri
        {
            get => linkuri;
            set
            {
                linkuri = value;
                RaisePropertyChanged("Linkuri");
            }
        }

        public Visibility NickNameErrvisibility
        {
            get { return nickNameErrvisibility; }
            set { nickNameErrvisibility = value; RaisePropertyChanged("NickNameErrvisibility"); }
        }

        public string EnterpriseName
        {
            get { return enterpriseName; }
            set { enterpriseName = value; RaisePropertyChanged("EnterpriseName"); }
        }

        public Visibility HasJoinEnterpriseVisibility
        {
            get { return hasJoinEnterpriseVisibility; }
            set { hasJoinEnterpriseVisibility = value;RaisePropertyChanged("HasJoinEnterpriseVisibility"); }
        }
        public string ErrTip
        {
            get => errTip;
            set
            {
                errTip = value;
                RaisePropertyChanged("ErrTip");
            }
        }
        public Visibility IsShowErrTip
        {
            get => isShowErrTip;
            set
            {
                isShowErrTip = value;
                RaisePropertyChanged("IsShowErrTip");
            }
        }

        public ICommand SetIconCommand { get; set; }
        public ICommand ModifyNickNameCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand LogoutCommand { get; set; }
        public ICommand EditBoxLoseFocus { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }
        public ICommand OpenBindingViewCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand JoinEnterpriseCommand { get; set; }
        public ICommand CreateEnterpriseCommand { get; set; }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(WinLoad);
            
            SetIconCommand = new DelegateCommand<object>(SetIcon);
            ModifyNickNameCommand = new DelegateCommand<object>(EditNickName);
            LogoutCommand = new DelegateCommand<object>(Logout);

            EditBoxLoseFocus = new DelegateCommand<object>(EditboxLoseFocus);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(MouseLeftButtonDown);
            
            // DelegateCommand<string> hands the command parameter straight to the service method,
            // so the binding must supply a string.
            OpenBindingViewCommand = new DelegateCommand<string>(PersonDataViewModelService.OpenBindingView);
            // Restores the snapshot, leaves edit mode and hides the nickname error. For example,
            // changing "Ann" to "" and then cancelling shows "Ann" again.
            CancelCommand = new DelegateCommand<object>(j =>
            {
                NickName = beforeEditNick;
                CanEditNickName = false;
                NickNameErrvisibility = Visibility.Collapsed;
            });
            JoinEnterpriseCommand = new DelegateCommand<object>(obj => { WindowOprHelper.CreateWindow("JoinEnterpriseView"); });
            // CreateEnterpriseUri is read when the command runs, so its value at click time is
            // used. UseShellExecute = true opens it with the default handler.
            CreateEnterpriseCommand = new DelegateCommand<object>(obj => { Process.Start(new ProcessStartInfo(ViewModelLocator.GetInstance().MainVM.CreateEnterpriseUri.AbsoluteUri) { UseShellExecute = true }); });
        }

        protected override void InitializedAttribute()
        {
        }

        protected override void RegisterLanguageHandle()
        {
            // Name and number come straight from the account object. MyAccount and Myphone both
            // receive UserAccount.Number.
            NickName = UserInfoDPLService.UserAccount.UserName;
            MyAccount = UserInfoDPLService.UserAccount.Number;
            Myphone = UserInfoDPLService.UserAccount.Number;
            // Each time this runs, edit mode is switched off.
            CanEditNickName = false;
        }

        private void WinLoad(object j)
        {
            PersonDataViewModelService.Loaded();
            // The snapshot is taken after Loaded, so it reflects whatever the service load wrote
            // to NickName.
            beforeEditNick= NickName;
        }

        private void SetIcon(object j)
        {
            PersonDataViewModelService.SetIcon();
        }

        private void EditNickName(object j)
        {
            // Snapshot taken before the service enters editing, so Cancel reverts to the value
            // shown at that moment.
            beforeEditNick = NickName;
            PersonDataViewModelService.ModifyNickName(j);
        }

        private void Logout(object j)
        {
            PersonDataViewModelService.Logout();
        }

        private void EditboxLoseFocus(object j)
        {
            PersonDataViewModelService.TextBoxLoseFocus();
        }

        private void MouseLeftButtonDown(object j)
        {
            // The event parameter is passed through unchanged.
            PersonDataViewModelService.MouseLeftButtonDown(j);
        }
    }
}
