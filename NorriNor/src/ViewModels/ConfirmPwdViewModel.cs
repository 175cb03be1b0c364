/*
 * Backs the password reset step where the new password is typed twice. Account and AuthCode raise
 * no change notification, and nothing in this class assigns them, so they hold whatever another
 * caller set before this step. The next-step command passes them, with both typed passwords, to
 * ConfirmPwdViewModelService.UpdatePwd; this class does not compare the two entries itself.
 */
using MToolKit.MVVM.Framework;
using System.Windows.Input;
using NorriNor.Helpers;

namespace NorriNor.ViewModels
{
	public class ConfirmPwdViewModel : BaseViewModel
	{
		private string password;
		private string againPassword;
		private bool isPrivate;
		private string number;

		public string Account { get; set; }
		public string AuthCode { get; set; }
		public string Password
		{
			get { return password; }
			set
			{
				password = value;
				base.RaisePropertyChanged("Password");
			}
		}
		public string AgainPassword
		{
			get { return againPassword; }
			set
			{
				againPassword = value;
				base.RaisePropertyChanged("AgainPassword");
			}
		}
		public bool IsPrivate
		{
			get { return isPrivate; }
			set
			{
				isPrivate = value;
				base.RaisePropertyChanged("IsPrivate");
			}
		}
		public string Number
		{
			get { return number; }
			set
			{
				number = value;
				base.RaisePropertyChanged("Number");
			}
		}
		public ICommand GoBackCommand { get; set; }
		public ICommand NextStepCommand { get; set; }
		public ICommand LoadCommand { get; set; }

		protected override void InitializedAttribute()
		{
		}

		protected override void InitializedCommand()
		{
			GoBackCommand = new DelegateCommand<object>(GoBack);
			NextStepCommand = new DelegateCommand<object>(UpdatePwd);
			// Each load rereads IsPrivate from SoftwareInfoModel and blanks both password fields,
			// so a return to this step starts empty.
			LoadCommand = new DelegateCommand<object>(obj =>
			{
				IsPrivate = Models.SoftwareInfoModel.Instance.IsPrivate;
				Password = "";
				AgainPassword = "";
            });
		}

		protected override void RegisterLanguageHandle()
		{
		}

		private void GoBack(object j)
		{
			// Going back swaps the login view model's current control to the forgot-password view
			// instead of closing a window.
			ViewModelLocator.GetInstance().LoginVM.SelectUctrol = WindowOprHelper.GetUserControl("ForgotPasswordView");
		}

		private void UpdatePwd(object j)
		{
			ViewModels.Services.ConfirmPwdViewModelService.UpdatePwd(Account, AuthCode, Password, AgainPassword);
		}
	}
}
