/*
 * Backs the meeting password settings panel: the password being edited, a need-password flag, the
 * user's number and room name, and an edit-mode flag. The private beforePwd keeps the last
 * accepted password. ModifyCommand saves it on entering edit mode, CancelCommand writes it back,
 * and PwdLostfocus refreshes it when a non-empty password is required. CloseJoinPwd restores it
 * before the service closes the panel. Loading, focus loss and closing are delegated to
 * ConferenceSettingViewModelService.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
	public class ConferenceSettingViewModel : BaseViewModel
	{
		private string conferencePwd = "8888";
		/// <summary>
		/// Snapshot of the password used to undo edits; it stays null until Modify or a qualifying
		/// focus loss stores a value.
		/// </summary>
		private string beforePwd;
		private string myNumber;
		private bool isneedPwd;
		private Visibility pwsUnvaliedTipVisibility = Visibility.Collapsed;
		private string myRoomName;
		private bool isEditing;

		public string MyNumber
		{
			get { return myNumber; }
			set
			{
				myNumber = value;
				base.RaisePropertyChanged("MyNumber");
			}
		}

		/// <summary>
		/// 是否需要密码
		/// </summary>
		public bool IsneedPwd
		{
			get { return isneedPwd; }
			set
			{
				isneedPwd = value;
				base.RaisePropertyChanged("IsneedPwd");
			}
		}

		/// <summary>
		/// 会议密码
		/// </summary>
		public string ConferencePwd
		{
			get { return conferencePwd; }
			set
			{
				conferencePwd = value;
				base.RaisePropertyChanged("ConferencePwd");
			}
		}

		//自己会议室名
		public string MyRoomName
		{
			get { return myRoomName; }
			set
			{
				myRoomName = value;
				base.RaisePropertyChanged(nameof(MyRoomName));
			}
		}




		/// <summary>
		///  密码格式不正确提示
		/// </summary>
		public Visibility PwsUnvaliedTipVisibility
		{
			get { return pwsUnvaliedTipVisibility; }
			set
			{
				pwsUnvaliedTipVisibility = value;
				base.RaisePropertyChanged("PwsUnvaliedTipVisibility");
			}
		}
		/// <summary>
		/// 修改状态
		/// </summary>
		public bool IsEditing
		{
			get { return isEditing; }
			set
			{
				isEditing = value;
				base.RaisePropertyChanged(nameof(IsEditing));
			}
		}

		/// <summary>
		/// 加载
		/// </summary>
		public ICommand LoadedComand { get; set; }
		/// <summary>
		/// 会议室名文本框失去焦点
		/// </summary>
		public ICommand PwdLostFocus { get; set; }

		/// <summary>
		/// 关闭入会密码设置窗口
		/// </summary>
		public ICommand CloseJoinPwdCommand { get; set; }

		/// <summary>
		/// 取消
		/// </summary>
		public ICommand CancelCommand { get; set; }

		/// <summary>
		/// 修改
		/// </summary>
		public ICommand ModifyCommand { get; set; }

		protected override void InitializedAttribute()
		{
		}

		protected override void InitializedCommand()
		{
			LoadedComand = new DelegateCommand<EventCommandParameter>(Load);
			PwdLostFocus = new DelegateCommand<EventCommandParameter>(PwdLostfocus);
			CloseJoinPwdCommand = new DelegateCommand<object>(CloseJoinPwd);
			ModifyCommand = new DelegateCommand<object>(obj =>
			{
				IsEditing = true;
				// The value is read through the locator, not this instance; the two agree only
				// when the locator's ConferenceSettingVM is this object.
				beforePwd = ViewModelLocator.GetInstance().ConferenceSettingVM.ConferencePwd;
			});

			CancelCommand = new DelegateCommand<object>(obj =>
			{
				// If neither Modify nor a qualifying focus loss has run, beforePwd is still null,
				// and that null is written into the password.
				ViewModelLocator.GetInstance().ConferenceSettingVM.ConferencePwd = beforePwd;
				IsEditing = false;
			});
		}

		protected override void RegisterLanguageHandle()
		{

        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="j"></param>
        private void Load(object j)
		{
			ConferenceSettingViewModelService.Loaded();
		}

		/// <summary>
		/// 会议室名文本框失去焦点
		/// </summary>
		/// <param name="j"></param>
		private void PwdLostfocus(object j)
		{
			// The service runs first, so the snapshot takes whatever ConferencePwd holds after it.
			// With the flag off or an empty password, the earlier snapshot is kept.
			ConferenceSettingViewModelService.PwsLostFocus();
			if (IsneedPwd && !string.IsNullOrEmpty(ConferencePwd))
			{
				beforePwd = ConferencePwd;
			}
		}
		private void CloseJoinPwd(object j)
		{
			// The password is restored only when one is required and a snapshot exists. For
			// example, with the flag on, a typed "12" and a snapshot "34" become "34" again.
			if (IsneedPwd && !string.IsNullOrEmpty(beforePwd))
			{
				ConferencePwd = beforePwd;
			}
			// A required password ends edit mode (IsneedPwd true gives IsEditing false); turning
			// the password off leaves the panel editable.
			IsEditing = !IsneedPwd;
			ConferenceSettingViewModelService.CloseJoinPwd();
		}
	}
}
