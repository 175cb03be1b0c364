/*
 * Backs a conference-over window with two bindable strings, Title and Tip, whose setters raise
 * change notifications. All three commands ignore their argument. Load and exit hand off to static
 * methods of ConferenceOverNewViewModelService. The mouse-down command drags the window named
 * ConferenceOverNewView through WindowOprHelper.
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
    public class ConferenceOverNewViewModel : BaseViewModel
    {
		private string title;
		private string tip;

		/// <summary>
		/// Public and settable so another class can hold a DispatcherTimer here; no method in this
		/// class starts, stops or reads it.
		/// </summary>
		public DispatcherTimer Timer { get; set; }
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                base.RaisePropertyChanged("Title");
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
            // Each handler takes the command parameter as object and discards it, so the view may
            // bind any parameter or none.
            WindowLoadCommand = new DelegateCommand<object>(WinLoad);
            ExitConference = new DelegateCommand<object>(ExitMeeting);
            MouseLeftButtonDownCommand = new DelegateCommand<object>(WinMove);
        }
        protected override void RegisterLanguageHandle()
        {
           
        }

        private void WinLoad(object j)
        {
            ConferenceOverNewViewModelService.WinLoad();
        }

        private void ExitMeeting(object j)
        {
            ConferenceOverNewViewModelService.ExitConference();
        }

        private void WinMove(object j)
        {
            // The string picks which window moves, so it must match the name this view is
            // registered under in WindowOprHelper.
            WindowOprHelper.MoveWindow("ConferenceOverNewView");
        }
    }
}
