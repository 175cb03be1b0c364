/*
 * Backs a conference-over notice window with three bindable strings: the acknowledge button text,
 * the main title and a tip. Each setter raises a change notification under the property's own
 * name. The load and exit commands forward to static methods of ConferenceOverViewModelService.
 * The mouse-down command lets the user drag the window named ConferenceOverView.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using NorriNor.Helpers;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class ConferenceOverViewModel : BaseViewModel
    {
		private string knowBtnText;
		private string mainTitle;
		private string tip;
		/// <summary>
		/// Public timer slot without change notification; nothing in this class creates or runs it.
		/// </summary>
		public DispatcherTimer Timer { get; set; }
		public string KnowBtnText
        {
            get { return knowBtnText; }
            set
            {
                knowBtnText = value;
                // The notified name is a literal string, so renaming the property without renaming
                // this string silently stops the binding from refreshing.
                base.RaisePropertyChanged("KnowBtnText");
            }
        }

        public string MainTitle
        {
            get { return mainTitle; }
            set
            {
                mainTitle = value;
                base.RaisePropertyChanged("MainTitle");
            }
        }

		public string Tip
		{
			get { return tip; }
			set
			{
				tip = value;
				base.RaisePropertyChanged("Tip");
			}
		}

		public ICommand ExitConference { get; set; }  //离开会议
        public ICommand WindowLoadCommand { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            // Every handler discards its object argument, so the bound command parameter has no
            // effect.
            WindowLoadCommand = new DelegateCommand<object>(WinLoad);
            ExitConference = new DelegateCommand<object>(ExitMeeting);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinLoad(object j)
        {
            ConferenceOverViewModelService.WinLoad();
        }

        private void ExitMeeting(object j)
        {
            ConferenceOverViewModelService.ExitConference();
        }

        private void WinMove(object j)
        {
            // The name must match this view's registered window name, or the drag acts on a
            // different entry in WindowOprHelper.
            WindowOprHelper.MoveWindow("ConferenceOverView");
        }
    }
}
