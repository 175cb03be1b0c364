/*
 * A view model for a login window that holds the bindable state (user name, password, auto-login,
 * language list, error tip and visibility flags) and hands almost every user action to the static
 * AccountLoginViewModelService. Each property setter raises a change notification under the
 * property's own name, and some setters skip it when the value is unchanged. InitializedAttribute
 * fills the language list from the language package. InitializedCommand builds the commands and
 * subscribes to language-change events. Login reads UserValue and PasswordValue at the moment it
 * runs, so bindings must have pushed both values before the command fires.
 */
using System.Windows;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using System.Collections.ObjectModel;
using NorriNor.ViewModels.Services;
using NorriNor.Models;
using NorriNor.EventHandlers;

namespace NorriNor.ViewModels
{
    public class AccountLoginViewModel : BaseViewModel
    {
        /// <summary>
        /// The window starts hidden and becomes visible only when something assigns WinVisibility.
        /// </summary>
        private Visibility winVisibility = Visibility.Hidden;
        private bool isPrivate = false;
        private bool isOpenChooseLanguage = false;
        private LanguageMenuItemModel currentLanguage;
        private ObservableCollection<LanguageMenuItemModel> languageCollection;
        private string userValue;
        private string passwordValue;
        /// <summary>
        /// Auto-login is on by default until the user or a binding clears it.
        /// </summary>
        private bool isAutoLogin = true;

        /// <summary>
        /// Created eagerly so bindings never see null, but the setter can still replace the whole
        /// collection and raise a notification.
        /// </summary>
        private ObservableCollection<string> displayLastsetting = new ObservableCollection<string>();

        private bool userListTogChecked = false;

        /// <summary>
        /// Visible by default; the setter below raises a notification only when the value actually
        /// changes.
        /// </summary>
        private Visibility deleteVisibility = Visibility.Visible;

        public bool IsPrivate
        {
            get { return isPrivate; }
            set
            {
                isPrivate = value;
                RaisePropertyChanged("IsPrivate");
            }
        }
        public bool IsOpenChooseLanguage
        {
            get { return isOpenChooseLanguage; }
            set
            {
                isOpenChooseLanguage = value;
                RaisePropertyChanged("IsOpenChooseLanguage");
            }
        }
        public LanguageMenuItemModel CurrentLanguage
        {
            get { return currentLanguage; }
            set
            {
                // Assigning the current value again returns early, so no duplicate notification
                // reaches the view.
                if (currentLanguage == value)
                    return;

                currentLanguage = value;
                RaisePropertyChanged("CurrentLanguage");
            }
        }
        public ObservableCollection<LanguageMenuItemModel> LanguageCollection
        {
            get { return languageCollection; }
            set
            {
                if (languageCollection == value)
                    return;

                languageCollection = value;
                RaisePropertyChanged("LanguageCollection");
            }
        }
        public Visibility WinVisibility
        {
            get
            {
                return winVisibility;
            }
            set
            {
                winVisibility = value;
                RaisePropertyChanged(nameof(WinVisibility));
            }
        }
        public string UserValue
        {
            get { return userValue; }
            set
            {
                // String comparison is by value, so assigning identical text raises no
                // notification.
                if (userValue == value)
                    return;
                userValue = value; RaisePropertyChanged("UserValue");
            }
        }
        public string PasswordValue
        {
            get
            {
                return passwordValue;
            }
            set

            {
                // Unlike UserValue, this setter raises a notification even when the same password
                // is assigned again.
                passwordValue = value; RaisePropertyChanged("PasswordValue");
            }
        }
        public bool IsAutoLogin
        {
            get
            {
                return isAutoLogin;

            }
            set
            {
                isAutoLogin = value;
                RaisePropertyChanged("IsAutoLogin");
            }
        }

        public ObservableCollection<string> DisplayLastsetting
        {
            get { return displayLastsetting; }
            set
            {
                displayLastsetting = value;
                RaisePropertyChanged("DisplayLastsetting");
            }
        }
        public bool UserListTogChecked
        {
            get { return userListTogChecked; }
            set
            {
                userListTogChecked = value;
                RaisePropertyChanged("UserListTogChecked");
            }
        }
        public Visibility DeleteVisibility
        {
            get { return deleteVisibility; }
            set
            {
                if (deleteVisibility != value)
                {
                    deleteVisibility = value;
                    RaisePropertyChanged("DeleteVisibility");
                }
            }
        }

        /// <summary>
        /// These commands stay null until InitializedCommand assigns them.
        /// </summary>
        public ICommand LanguageChangedCommand { get; set; }
        public ICommand WinLoadedCommand { get; set; }
        public ICommand LoginCommand { get; set; }
        public ICommand RegisterFreeCommand { get; set; }
        public ICommand ForgotPasswordCommand { get; set; }
        public ICommand UserListChangedCommand { get; set; }
        public ICommand UserTextChangedCommand { get; set; }
        public ICommand TogClickCommand { get; set; }
        public ICommand ClearUserNumCommand { get; set; }
        public ICommand GoToHomeCommand { get; set; }
        public ICommand UseAccountPwdLoginCommand { get; set; }
        public ICommand DeleteRecordCommand { get; set; }
        private string errTip;
        public string ErrTip
        {
            get { return errTip; }
            set
            {
                errTip = value;
                RaisePropertyChanged("ErrTip");
            }
        }
        private Visibility errvisibility;
        public Visibility ErrVisiblity
        {
            get { return errvisibility; }
            set
            {
                errvisibility = value;
                // The string must match the property name exactly, including its spelling, or the
                // binding to ErrVisiblity will not update; a rename must change both.
                RaisePropertyChanged("ErrVisiblity");
            }
        }
        protected override void InitializedAttribute()
        {
            // Title comes from BaseViewModel.
            Title = "IxvoVo";
            // A new collection is assigned first, which notifies the view; the items added after
            // it reach the view through the ObservableCollection's own change events.
            LanguageCollection = new ObservableCollection<LanguageMenuItemModel>();
            foreach (var item in MToolKit.MVVM.Framework.LanguageHelper.ReadLanguagePackage())
            {
                // Each package entry maps its Key to Key and its Name to Display.
                LanguageCollection.Add(new LanguageMenuItemModel
                {
                    Key = item.Key,
                    Display = item.Name
                });
            }
        }


        protected override void InitializedCommand()
        {
            UseAccountPwdLoginCommand = new DelegateCommand<object>(UseAccountPwdLogin);
            WinLoadedCommand = new DelegateCommand<object>(WinLoad);
            LoginCommand = new DelegateCommand<object>(Login);
            RegisterFreeCommand = new DelegateCommand<object>(RegistFree);
            ForgotPasswordCommand = new DelegateCommand<object>(ForgotPwd);
            UserListChangedCommand = new DelegateCommand<object>(UserListChanged);
            // This command is typed for EventCommandParameter, but the handler takes object and
            // does not use the parameter.
            UserTextChangedCommand = new DelegateCommand<EventCommandParameter>(UserTextChanged);
            // The service method is bound directly, with no wrapper in this class.
            TogClickCommand = new DelegateCommand<object>(AccountLoginViewModelService.ToggelButtonClick);
            ClearUserNumCommand = new DelegateCommand<object>(ClearUserText);
            GoToHomeCommand = new DelegateCommand<object>(GoBack);
            DeleteRecordCommand = new DelegateCommand<object>(DeleteHistoryList);
            // The handler is registered on the singleton aggregator for LanguageChangedEventArg.
            EventAggregator<LanguageChangedEventArg>.Instance.Event += MainViewLanguageChangedEvent;

        }

        private void WinLoad(object j)
        {
            AccountLoginViewModelService.WinLoaded();
        }
        private void MainViewLanguageChangedEvent(object arg1, LanguageChangedEventArg arg2)
        {
        }
        private void UseAccountPwdLogin(object j)
        {
            AccountLoginViewModelService.UsePhoneLogin();
        }
        private void GoBack(object j)
        {
            AccountLoginViewModelService.GotoHome();
        }
        private void Login(object j)
        {
            // Nothing here checks for null or empty input; both values are passed on exactly as
            // they are.
            AccountLoginViewModelService.Login(UserValue, PasswordValue);

        }

        private void RegistFree(object j)
        {
            AccountLoginViewModelService.RegisterFree();

        }

        private void ForgotPwd(object j)
        {
            // The flag on LoginVM is set before ForgotPassword runs, so it is already in place
            // when the service is called.
            ViewModelLocator.GetInstance().LoginVM.IsEmailForgetPwd = true;
            AccountLoginViewModelService.ForgotPassword();

        }

        private void ClearUserText(object j)
        {
            AccountLoginViewModelService.ClearUserNumText();
        }

        private void UserListChanged(object j)
        {
            // The command parameter is passed on unchanged.
            AccountLoginViewModelService.UserListChanged(j);
        }

        private void UserTextChanged(object j)
        {
            // The command parameter is ignored, and the service is called with no arguments.
            AccountLoginViewModelService.UserTextChanged();
        }

        private void DeleteHistoryList(object j)
        {
            AccountLoginViewModelService.DeleteHistoryList();
        }
        protected override void RegisterLanguageHandle()
        {
        }
    }
}
