/*
 * Backs the add-contact dialog: name and number fields, a prior number, and visibility flags for a
 * general error tip and per-field errors, all bound with change notifications. Every command
 * handler calls the static AddContactViewModelService with no arguments. Closing only removes the
 * window's registration. The error visibilities start Collapsed, so no error shows until something
 * sets them Visible.
 */
using MToolKit.MVVM.Framework;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class AddContactViewModel : BaseViewModel
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChanged(nameof(Name)); }
        }

        private string mzNumber;

        public string MzNumber
        {
            get { return mzNumber; }
            set { mzNumber = value; RaisePropertyChanged(nameof(MzNumber)); }
        }

        private string oldMzNumber;

        public string OldMzNumber
        {
            get { return oldMzNumber; }
            set { oldMzNumber = value; RaisePropertyChanged(nameof(OldMzNumber)); }
        }

        private bool isOk;

        public bool IsOK
        {
            get { return isOk; }
            // This setter raises no change notification, so a binding on IsOK is not refreshed
            // when the value changes.
            set { isOk = value; }
        }

        /// <summary>
        /// Starts Collapsed so the error tip stays hidden until it is set Visible.
        /// </summary>
        private System.Windows.Visibility errtipVisibility = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility ErrtipVisibility
        {
            get { return errtipVisibility; }
            set { errtipVisibility = value; RaisePropertyChanged(nameof(ErrtipVisibility)); }
        }

        private string errTip;

        public string ErrTip
        {
            get { return errTip; }
            set { errTip = value; RaisePropertyChanged(nameof(ErrTip)); }
        }

        private System.Windows.Visibility nameErrVisibility = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility NameErrVisibility
        {
            get { return nameErrVisibility; }
            set { nameErrVisibility = value; RaisePropertyChanged(nameof(NameErrVisibility)); }
        }

        private System.Windows.Visibility numberErrVisibility = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility NumberErrVisibility
        {
            get { return numberErrVisibility; }
            set { numberErrVisibility = value; RaisePropertyChanged(nameof(NumberErrVisibility)); }
        }

        /// <summary>
        /// 键盘按下命令
        /// </summary>
        public System.Windows.Input.ICommand KeyDownCommand { get; set; }
        /// <summary>
        /// 窗体加载命令
        /// </summary>
        public System.Windows.Input.ICommand WinLoadedCommand { get; set; }
        /// <summary>
        /// Ok按钮命令
        /// </summary>
        public System.Windows.Input.ICommand OkCommand { get; set; }

        /// <summary>
        /// 取消按钮命令
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand { get; set; }

        /// <summary>
        /// 鼠标按下窗体命令
        /// </summary>
        public System.Windows.Input.ICommand MouseLeftButtonDowm { get; set; }

        /// <summary>
        /// 窗体关闭命令
        /// </summary>
        public System.Windows.Input.ICommand WinClosingCommand { get; set; }

        protected override void InitializedAttribute()
        {
            
        }

        protected override void InitializedCommand()
        {
            // Each handler below ignores its command parameter and calls the service without
            // arguments.
            WinLoadedCommand = new DelegateCommand<object>(WinLoad);
            OkCommand = new DelegateCommand<object>(Ok);
            CancelCommand = new DelegateCommand<object>(Cancel);
            // The view binds to the name MouseLeftButtonDowm as spelled here, so renaming the
            // property breaks that binding.
            MouseLeftButtonDowm = new DelegateCommand<object>(WinMove);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
        }


        protected override void RegisterLanguageHandle()
        {

        }

        private void WinLoad(object j)
        {
            AddContactViewModelService.WinLoaded();
        }

        private void Ok(object j)
        {
            // OK and Cancel leave all work to the service. Nothing in this class checks Name or
            // MzNumber before the call.
            AddContactViewModelService.OK();
        }

        private void Cancel(object j)
        {
            AddContactViewModelService.Cancel();
        }

        private void WinMove(object j)
        {
            AddContactViewModelService.MouseLeftButtonDown();
        }

        private void WinClosing(object j)
        {
            // Only removes the window registered under the key AddContactView. No service call is
            // made, and the field values stay in this instance.
            WindowOprHelper.RemoveWindowInstance("AddContactView");
        }
    }
}
