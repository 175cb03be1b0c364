/*
 * Backs the conference exit dialog with four commands and a visibility flag for the secondary tip.
 * Dismiss, leave-meeting and cancel forward to static ConferenceExitViewModelService methods, and
 * close shuts the window by name. The command properties stay null until InitializedCommand
 * assigns them.
 */
using MToolKit.MVVM.Framework;
using System.Windows.Input;
using System.Windows;
using NorriNor.Helpers;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class ConferenceExitViewModel: BaseViewModel
    {
        /// <summary>
        /// 是否显示副提示
        /// </summary>
        private Visibility subTipVisibility = Visibility.Collapsed;
        public Visibility SubTipVisibility
        {
            get {
                return subTipVisibility;
            }
            set {
                subTipVisibility = value;
                // The setter notifies on every assignment, even when the value is unchanged, and
                // the string passed must match the property name for bound views to refresh.
                RaisePropertyChanged("SubTipVisibility");
            }
        }

        /// <summary>
        /// 解散
        /// </summary>
        public ICommand DisMisCommand { get; set; }

        /// <summary>
        /// 结束会议
        /// </summary>
        public ICommand OutMeetingCommand { get; set; }

        /// <summary>
        /// 取消 
        /// </summary>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// 关闭命令
        /// </summary>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// 初始化特性列表
        /// </summary>
        protected override void InitializedAttribute()
        {

        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {
            DisMisCommand= new DelegateCommand<object>(Dismis);
            OutMeetingCommand = new DelegateCommand<object>(OutMeeting);
            CancelCommand = new DelegateCommand<object>(Cancel);
            // Closing stays local to this view model rather than going through
            // ConferenceExitViewModelService like the other three commands.
            CloseCommand = new DelegateCommand<object>((obj)=> 
            {
                WindowOprHelper.CloseWindow("ConferencExitView");

            });
        }

        /// <summary>
        /// 注册多语言处理
        /// </summary>
        protected override void RegisterLanguageHandle()
        {

        }

        /// <summary>
        /// The command parameter is ignored here and in the two handlers below, so all of their
        /// behavior lives in the service.
        /// </summary>
        private void Dismis(object j) {

            ConferenceExitViewModelService.Dismis();
        }
        private void OutMeeting(object j) {
            ConferenceExitViewModelService.OutMeeting();
        }
        private void Cancel(object j) {
            ConferenceExitViewModelService.Cancel();
        }
    }
}
