/*
 * Backs the window where a user finishes setting a nickname and icon. NickName, Icon and
 * IconBtnOpacity are bindable and raise change notifications on every assignment. Each command
 * drops its argument and calls one static method of FinishNickNameViewModelService, which carries
 * the loading, closing, dragging, completing and icon-picking work. Building the view model needs
 * a running WPF Application, because the default icon is read from its resources in a field
 * initializer.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.ViewModels;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class FinishNickNameViewModel : BaseViewModel
    {
        private string nickName;
        /// <summary>
        /// The resource is looked up when the object is built. If the key is missing, FindResource
        /// throws. If the resource is some other image type, the as cast leaves Icon null.
        /// </summary>
        private System.Windows.Media.ImageSource icon = Application.Current.FindResource("SetIconPic") as System.Windows.Media.Imaging.BitmapImage;
        /// <summary>
        /// Held as an int, so when bound to an opacity it can only express fully hidden (0) or
        /// fully opaque (1) within the valid range.
        /// </summary>
        private int iconBtnOpacity = 1;

        public string NickName
        {
            get { return nickName; }
            set
            {
                nickName = value;
                base.RaisePropertyChanged("NickName");
            }
        }

        public System.Windows.Media.ImageSource Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                base.RaisePropertyChanged("Icon");
            }
        }

        public int IconBtnOpacity
        {
            get { return iconBtnOpacity; }
            set
            {
                iconBtnOpacity = value;
                base.RaisePropertyChanged("IconBtnOpacity");
            }
        }

        public ICommand WinLoadCommand { get; set; }
        public ICommand WinMoveCommand { get; set; }
        public ICommand WinCloseCommand { get; set; }
        public ICommand CompleteCommand { get; set; }
        public ICommand SetIconCommand { get; set; }

        protected override void InitializedAttribute()
        {
        }
        /// <summary>
        /// All five handlers ignore the command parameter, so the view's bindings need not supply
        /// one.
        /// </summary>
        protected override void InitializedCommand()
        {
            WinLoadCommand = new DelegateCommand<object>(WinLoad);
            WinCloseCommand = new DelegateCommand<object>(WinClose);
            WinMoveCommand = new DelegateCommand<object>(WinMove);
            CompleteCommand = new DelegateCommand<object>(Complete);
            SetIconCommand = new DelegateCommand<object>(SetIcon);
        }
        protected override void RegisterLanguageHandle()
        {

        }

        private void WinLoad(object j)
        {
            FinishNickNameViewModelService.WindLoad();
        }
        private void WinClose(object j)
		{
			FinishNickNameViewModelService.WinClose();
		}

		private void WinMove(object j)
		{
            FinishNickNameViewModelService.WinMove();
		}

		private void Complete(object j)
        {
            FinishNickNameViewModelService.Complate();
        }

		private void SetIcon(object j)
		{
            FinishNickNameViewModelService.SetIcon();
		}
	}
}
