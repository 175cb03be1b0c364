/*
 * Holds the state of the phone binding screen: the entered password, an error tip flag and whether
 * a back button shows. The command logic lives in static BindingPhoneViewModelService methods.
 * Loaded and Setup receive the command parameter typed as BindingPhoneViewModel and act on that
 * instance, while GoBack takes an untyped parameter. IsShowGoBack is set from outside, for example
 * by BindingPhoneManageViewModel before it opens this screen.
 */
using MToolKit.MVVM;
using MToolKit.MVVM.Framework;
using System.Windows.Input;

using NorriNor.Services;
using NorriNor.Helpers.IxvoVo;

namespace NorriNor.ViewModels.BindingUC
{
    public class BindingPhoneViewModel : BaseViewModel
    {

        #region 自定义字段
        private string passwordValue;
        private bool isShowErrorTip;
        private bool isShowGoBack;
        #endregion

        protected sealed override void InitializedAttribute() { }

        protected sealed override void InitializedCommand()
        {
            // These handlers get this view model through the command parameter, not through a
            // captured reference, so the view must supply the parameter.
            LoadedCommand = new DelegateCommand<BindingPhoneViewModel>(ViewModels.Services.BindingUC.BindingPhoneViewModelService.Loaded);
            SetupCommand = new DelegateCommand<BindingPhoneViewModel>(ViewModels.Services.BindingUC.BindingPhoneViewModelService.Setup);
            GoBackCommand = new DelegateCommand<object>(ViewModels.Services.BindingUC.BindingPhoneViewModelService.GoBack);
        }

        protected sealed override void RegisterLanguageHandle() { }

        #region 自定义属性
        public string PasswordValue
        {
            get => passwordValue;
            set
            {
                passwordValue = value;
                RaisePropertyChanged(nameof(PasswordValue));
            }
        }

        public bool IsShowErrorTip
        {
            get => isShowErrorTip;
            set
            {
                isShowErrorTip = value;
                RaisePropertyChanged(nameof(IsShowErrorTip));
            }
        }

        public bool IsShowGoBack
        {
            get => isShowGoBack;
            set
            {
                isShowGoBack = value;
                RaisePropertyChanged(nameof(IsShowGoBack));
            }
        }

        public ICommand SetupCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand GoBackCommand { get; set; }
        #endregion

    }
}
