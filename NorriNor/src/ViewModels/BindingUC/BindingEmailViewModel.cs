/*
 * Holds the state of the bind-email view: the entered password, whether the error tip shows and
 * whether the go-back button shows. The logic lives in static methods of
 * BindingEmailViewModelService. Loaded and Setup are typed on BindingEmailViewModel, so the view
 * has to pass this model as the command parameter, while GoBack accepts any object. IsShowGoBack
 * is set from outside, for example by BindingEmailManageViewModel before it switches to this view.
 */
using MToolKit.MVVM.Framework;
using NorriNor.Services;
using NorriNor.ViewModels.Services.BindingUC;
using System.Windows.Input;

namespace NorriNor.ViewModels.BindingUC
{
    /// <summary>
    /// 绑定邮箱视图模型
    /// </summary>
    public class BindingEmailViewModel : BaseViewModel
    {
        private string passwordValue;
        private bool isShowErrorTip;
        /// <summary>
        /// Stays false until another view model sets it; nothing in this class changes it.
        /// </summary>
        private bool isShowGoBack;

        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<BindingEmailViewModel>(BindingEmailViewModelService.Loaded);
            SetupCommand = new DelegateCommand<BindingEmailViewModel>(BindingEmailViewModelService.Setup);
            GoBackCommand = new DelegateCommand<object>(BindingEmailViewModelService.GoBack);
        }

        protected override void RegisterLanguageHandle()
        {

        }

        /// <summary>
        /// 密码值
        /// </summary>
        public string PasswordValue { get => passwordValue; set { passwordValue = value; RaisePropertyChanged("PasswordValue"); } }

        /// <summary>
        /// 是否显示错误提醒
        /// </summary>
        public bool IsShowErrorTip { get => isShowErrorTip; set { isShowErrorTip = value; RaisePropertyChanged("IsShowErrorTip"); } }


        /// <summary>
        /// 是否显示后退返回按钮
        /// </summary>
        public bool IsShowGoBack { get => isShowGoBack; set { isShowGoBack = value; RaisePropertyChanged("IsShowGoBack"); } }

        /// <summary>
        /// 设置命令
        /// </summary>
        public ICommand SetupCommand { get; set; }

        /// <summary>
        /// 加载命令
        /// </summary>
        public ICommand LoadedCommand { get; set; }

        /// <summary>
        /// 返回命令钮
        /// </summary>
        public ICommand GoBackCommand { get; set; }
    }
}
