/*
 * Backs an exit dialog that records how the user chose to leave and then shuts the window. Each
 * command first sets SelectedAction to "leave", "dissolve" or "cancel", and then calls CloseDialog
 * on the window registered as ConferencExitView. DialogResult is true for leave and dissolve, and
 * false for cancel and close. A caller that opened the dialog can therefore read DialogResult for
 * whether to act and SelectedAction for which action to take.
 */
using MToolKit.MVVM.Framework;
using System.Runtime.Serialization.Formatters;
using System.Security.Policy;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;

namespace NorriNor.ViewModels
{
	public class ConferencExitViewModel : BaseViewModel
	{
		private string _selectedAction;
		public string SelectedAction
		{
			get => _selectedAction;
			set => _selectedAction = value;
		}

		public ICommand DisMisCommand { get; set; }
		public ICommand OutMeetingCommand { get; set; }
		public ICommand CancelCommand { get; set; }
		/// <summary>
		/// 关闭
		/// </summary>
		public ICommand CloseCommand { get; set; }

		protected override void InitializedAttribute()
		{
		}

		protected override void InitializedCommand()
		{
			OutMeetingCommand = new DelegateCommand<object>(_ => SelectAction("leave"));
			DisMisCommand = new DelegateCommand<object>(_ => SelectAction("dissolve"));
			CancelCommand = new DelegateCommand<object>(_ =>
			{
				SelectedAction = "cancel";
				CloseDialog(false);
			});

			CloseCommand = new DelegateCommand<object>(obj =>
			{
				SelectedAction = "cancel";
				CloseDialog(false);
			});
		}

		protected override void RegisterLanguageHandle()
		{
		}

		private void SelectAction(string action)
		{
			SelectedAction = action;
			CloseDialog(true);
		}

		/// <summary>
		/// The result is set on the window before the helper closes it, so the value is already in
		/// place when a modal show call returns. GetWindow's result is used without a check, so the
		/// named window must exist when a command fires.
		/// </summary>
		private void CloseDialog(bool dialogResult)
		{
			Window window = WindowOprHelper.GetWindow("ConferencExitView");
			window.DialogResult = dialogResult;

			WindowOprHelper.CloseWindow("ConferencExitView");
		}
	}
}
