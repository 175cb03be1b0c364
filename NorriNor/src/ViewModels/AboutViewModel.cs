/*
 * Backs an about window with version, number, phone and two link URIs as bindable properties, and
 * each setter raises a change notification. Both commands are created in InitializedCommand. Each
 * one only forwards to the static AboutViewModelService, which is given no reference to this view
 * model.
 */
using MToolKit.MVVM.Framework;
using System;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        private string softWareVertion;

        public string SoftWareVertion
        {
            get { return softWareVertion; }
            set { softWareVertion = value; RaisePropertyChanged(nameof(SoftWareVertion)); }
        }

        private string number;

        public string Number
        {
            get { return number; }
            set { number = value; RaisePropertyChanged(nameof(Number)); }
        }

        private string customServicePhone;

        public string CustomServicePhone
        {
            get { return customServicePhone; }
            set { customServicePhone = value; RaisePropertyChanged(nameof(CustomServicePhone)); }
        }

        private Uri privicypolicy;

        public Uri Privicypolicy
        {
            get { return privicypolicy; }
            set { privicypolicy = value; RaisePropertyChanged(nameof(Privicypolicy)); }
        }

        private Uri useragreement;

        public Uri Useragreement
        {
            get { return useragreement; }
            set { useragreement = value; RaisePropertyChanged(nameof(Useragreement)); }
        }

        private System.Windows.Visibility httpVisibility;

        public System.Windows.Visibility HttpVisibility
        {
            get { return httpVisibility; }
            // Unlike the other setters, this one notifies with a literal name instead of nameof,
            // so renaming the property also means editing this string.
            set { httpVisibility = value; RaisePropertyChanged("HttpVisibility"); }
        }

        /// <summary>
        /// 加载窗体命令
        /// </summary>
        public System.Windows.Input.ICommand WinLoadedCommand { get; set; }
        /// <summary>
        /// 加载超链接命令
        /// </summary>
        public System.Windows.Input.ICommand HyperlinkCommand { get; set; }


        protected override void InitializedAttribute()
        {
            
        }

        protected override void InitializedCommand()
        {
            // WinLoad ignores its command parameter. The hyperlink command passes its parameter
            // through unchanged to HyperlinkClick.
            WinLoadedCommand = new DelegateCommand<object>(WinLoad);
            HyperlinkCommand = new DelegateCommand<object>(LinkClick);
        }


        protected override void RegisterLanguageHandle()
        {

        }

        private void WinLoad(object j)
        {
            AboutViewModelService.WinLoaded();
        }
        private void LinkClick(object j)
        { 
            AboutViewModelService.HyperlinkClick(j);
        }

    }
}
