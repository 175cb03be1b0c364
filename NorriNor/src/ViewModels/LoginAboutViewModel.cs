/*
 * Backs the login About window. The version text and three link URIs are bindable properties, and
 * loading, closing and dragging are forwarded to LoginAboutViewModelService. The link command
 * opens whichever Hyperlink arrives as its parameter using the default shell handler. Closing
 * removes the window's stored instance from WindowOprHelper.
 */
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;
using MToolKit.MVVM.Framework;
using System;
using System.Diagnostics;
using System.Windows.Documents;
using System.Windows.Input;

namespace NorriNor.ViewModels
{
    public class LoginAboutViewModel : BaseViewModel
    {
        /// <summary>
        /// Nothing in this class assigns these values; they arrive through the public properties.
        /// </summary>
        private string version;
        private Uri galvalix;
        private Uri privicypolicy;
        private Uri useragreement;

        public string Version
        {
            get { return version; }
            set
            {
                version = value;
                RaisePropertyChanged("Version");
            }
        }

        public Uri Galvalix
        {
            get => galvalix;
            set
            {
                galvalix = value;
                RaisePropertyChanged("Galvalix");
            }
        }

        public Uri Privicypolicy
        {
            get => privicypolicy;
            set
            {
                privicypolicy = value;
                RaisePropertyChanged("Privicypolicy");
            }
        }

        public Uri Useragreement
        {
            get => useragreement;
            set
            {
                useragreement = value;
                RaisePropertyChanged("Useragreement");
            }
        }

        public ICommand WinLoadCommand { get; set; }

        public ICommand WinCloseCommand { get; set; }

        public ICommand MouseLeftButtonDownCommand { get; set; }
        public ICommand LinkToGalvalixCommand { get; set; }
        public ICommand WinClosingCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            WinLoadCommand = new DelegateCommand<object>(WinLoad);
            WinCloseCommand = new DelegateCommand<object>(WinClose);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
            LinkToGalvalixCommand = new DelegateCommand<object>(LinkToGalvalix);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinLoad(object j)
        {
            LoginAboutViewModelService.WinLoad();
        }

        private void WinClose(object j)
        {
            LoginAboutViewModelService.CloseWin();
        }

        private void WinMove(object j)
        {
            LoginAboutViewModelService.MouseLeftButtonDown();
        }

        private void LinkToGalvalix(object j)
        {
            // Only a Hyperlink parameter does anything; null or any other type is ignored.
            Hyperlink tb = j as Hyperlink;
            if (tb != null)
                Process.Start(new ProcessStartInfo(tb.NavigateUri.AbsoluteUri) { UseShellExecute = true });
        }

        private void WinClosing(object j)
        {
            // Drops WindowOprHelper's stored LoginAboutView instance while the window is closing.
            WindowOprHelper.RemoveWindowInstance("LoginAboutView");
        }
    }
}
