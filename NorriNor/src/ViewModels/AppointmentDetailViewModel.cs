/*
 * Backs the appointment detail window: bindable meeting info, join link, time text, time zone, an
 * English flag and tip visibility. Nothing inside the class assigns the display properties other
 * than IsEnLanguage; they are meant to be set through the public setters. Window load, close, drag
 * and copy-link commands are forwarded to static methods of AppointmentDetailViewModelService.
 * Closing unregisters the window so it can be opened again.
 */
using MToolKit.MVVM;
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Input;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class AppointmentDetailViewModel : BaseViewModel
    {


        #region  Property

        /// <summary>
        /// 预约信息
        /// </summary>
        private AppointMeetingInfoModel currentMeetingInfo;

        /// <summary>
        /// 会议链接
        /// </summary>
        private string linkAddress;

        /// <summary>
        /// 会议时间
        /// </summary>
        private string meetingData;

        /// <summary>
        /// 会议时区
        /// </summary>
        private string meetingTimeZone;

        /// <summary>
        ///是否为英文
        /// </summary>
        private bool isEnLanguage;






        /// <summary>
        /// 提示
        /// </summary>
        private System.Windows.Visibility tipVisibility;



        #endregion

        #region  command

        /// <summary>
        /// 加载
        /// </summary>
        public ICommand WinLoadCommand { get; set; }


        /// <summary>
        /// 关闭
        /// </summary>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// 移动
        /// </summary>
        public ICommand WinMoveCommand { get; set; }

        /// <summary>
        /// 复制会议链接
        /// </summary>
        public ICommand CopyLinkCommand { get; set; }


        /// <summary>
        /// 窗口关闭
        /// </summary>
        public ICommand WinClosingCommand { get; set; }


        #endregion





        /// <summary>
        /// 预约信息
        /// </summary>
        public AppointMeetingInfoModel CurrentMeetingInfo
        {
            get { return currentMeetingInfo; }
            set
            {
                currentMeetingInfo = value;
                RaisePropertyChanged("CurrentMeetingInfo");
            }
        }

        /// <summary>
        /// 会议链接
        /// </summary>
        public string LinkAddress
        {
            get { return linkAddress; }
            set
            {
                linkAddress = value;
                RaisePropertyChanged("LinkAddress");
            }
        }

        /// <summary>
        /// 会议时间
        /// </summary>
        public string MeetingData
        {
            get { return meetingData; }
            set
            {
                meetingData = value;
                RaisePropertyChanged("MeetingData");
            }
        }

        /// <summary>
        /// 会议时区
        /// </summary>
        public string MeetingTimeZone
        {
            get { return meetingTimeZone; }
            set
            {
                meetingTimeZone = value;
                RaisePropertyChanged("MeetingTimeZone");
            }
        }

        /// <summary>
        ///是否为英文
        /// </summary>
        public bool IsEnLanguage
        {
            get { return isEnLanguage; }
            set
            {
                isEnLanguage = value;
                RaisePropertyChanged("IsEnLanguage");
            }
        }





        /// <summary>
        /// 提示
        /// </summary>
        public Visibility TipVisibility
        {
            // Visibility's default value is Visible, so the tip shows until something sets
            // TipVisibility.
            get { return tipVisibility; }
            set
            {
                tipVisibility = value;
                RaisePropertyChanged("TipVisibility");
            }
        }













        #region overrid fuction

        protected override void InitializedAttribute()
        {

        }


        protected override void InitializedCommand()
        {
            // Each command wraps a handler whose object parameter is ignored.
            WinMoveCommand = new DelegateCommand<object>(Move);
            CloseCommand = new DelegateCommand<object>(Close);
            WinLoadCommand = new DelegateCommand<object>(Load);
            CopyLinkCommand = new DelegateCommand<object>(CopyLink);
            WinClosingCommand = new DelegateCommand<object>(WinClosing);
        }

        protected override void RegisterLanguageHandle()
        {

        }

        #endregion

        #region private function
        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="j"></param>
        private void Load(object j)
        {
            // The language flag is set before the service load runs. Only the exact,
            // case-sensitive string "zh-cn" selects Chinese.
            if (SoftwareInfoModel.Instance.Language == "zh-cn")
                IsEnLanguage = false;
            else
                IsEnLanguage = true;
            AppointmentDetailViewModelService.WinLoad();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="j"></param>
        private void Close(object j)
        {
            AppointmentDetailViewModelService.WinClose();
        }
        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="j"></param>
        private void Move(object j)
        {
            AppointmentDetailViewModelService.WinMove();
        }

        private void CopyLink(object j)
        {
            // The link comes from the service, not from LinkAddress directly.
            AppointmentDetailViewModelService.CopyLink();
        }
        private void WinClosing(object j)
        {
            // Only removes the registration under "AppointmentDetailView"; unlike the booking
            // window, no visibility state is reset here.
            WindowOprHelper.RemoveWindowInstance("AppointmentDetailView");
        }
        #endregion
    }
}
