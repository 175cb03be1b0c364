/*
 * Shows the number returned by a private-cloud registration and lets the user copy it or go on to
 * account login. The registration view model fills in MzNumber on success. Both commands act on
 * the shared LoginViewModel from ViewModelLocator.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MToolKit.MVVM.Framework;
using NorriNor.Helpers;

namespace NorriNor.ViewModels.PrivateCloud
{
    /// <summary>
    /// 私有化注册成功后显示的关键信息
    /// </summary>
    public class PrivateCloudRegistSucViewModel : BaseViewModel
    {
        private string mzNumber;
        public string MzNumber
        {
            get { return mzNumber; }
            set { mzNumber = value; RaisePropertyChanged("MzNumber"); }
        }
        public ICommand LoginCommand { get; set; }

        public ICommand CopyCommand { get; set; }
        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoginCommand = new DelegateCommand<object>(obj =>
            {
                LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;
                loginvm.SelectUctrol = WindowOprHelper.GetUserControl("AccountLoginView");
            });
            CopyCommand = new DelegateCommand<object>(obj =>
            {
                // Spaces are removed before copying, so "123 456 789" goes to the clipboard as
                // "123456789". The copy message appears in LoginVM's error tip.
                Clipboard.SetText(MzNumber.Replace(" ",""));
                ViewModelLocator.GetInstance().LoginVM.ErrTip = ResourceHelper.LoadLanFromKey("Conference_CopySuc");
                ViewModelLocator.GetInstance().LoginVM.ErrtipVisibility = Visibility.Visible;

            });
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
