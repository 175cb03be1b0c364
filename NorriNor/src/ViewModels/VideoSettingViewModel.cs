/*
 * Holds the state of a camera settings view: the list of device names, the selected index, a
 * no-video flag, the preview frame, a mirror flag that defaults to true, and two integer transform
 * values. InitializedCommand creates LoadedCommand, which hands loading to the static
 * VideoSettingViewModelService. Device switching and capture setup are methods that also delegate
 * to that service. They pass along the selected index or the raw command parameter.
 */
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class VideoSettingViewModel : BaseViewModel
    {
        #region 属性
        public ICommand LoadedCommand { get; set; }
        public ICommand CloseDevCommand { get; set; }
        public ICommand CamChangedCommand { get; set; }
        public ICommand InitCaptureCommand { get; set; }



        /// <summary>
        /// Starts null, so the view lists no devices until it is assigned.
        /// </summary>
        private ObservableCollection<string> videoDeviceCollection;
        /// <summary>
        /// 视频设备名称列表
        /// </summary>
        public ObservableCollection<string> VideoDeviceCollection
        {
            get
            {
                return videoDeviceCollection;
            }
            set
            {
                videoDeviceCollection = value;
                RaisePropertyChanged("VideoDeviceCollection");
            }
        }

        /// <summary>
        /// Index into VideoDeviceCollection. CamSelectedChanged treats -1 as no selection.
        /// </summary>
        private int videoDeviceIndex;
        /// <summary>
        /// 视频设备索引
        /// </summary>
        public int VideoDeviceIndex
        {
            get
            {
                return videoDeviceIndex;
            }
            set
            {
                videoDeviceIndex = value;
                RaisePropertyChanged("VideoDeviceIndex");
            }
        }

        private bool isNoneVideo;
        /// <summary>
        /// 是否无视频
        /// </summary>
        public bool IsNoneVideo
        {
            get
            {
                return isNoneVideo;
            }
            set
            {
                isNoneVideo = value;
                RaisePropertyChanged("IsNoneVideo");
            }
        }

        private ImageSource frame;
        /// <summary>
        /// 视频图像
        /// </summary>
        public ImageSource Frame
        {
            get
            {
                return frame;
            }
            set
            {
                frame = value;
                RaisePropertyChanged("Frame");
            }
        }

        /// <summary>
        /// Mirroring starts on and stays on until something sets this to false.
        /// </summary>
        private bool isVideoMirror = true;
        /// <summary>
        /// 设置图像镜像
        /// </summary>
        public bool IsVideoMirror
        {
            get
            {
                return isVideoMirror;
            }
            set
            {
                isVideoMirror = value;
                RaisePropertyChanged("IsVideoMirror");
            }
        }
        private int initScalex;

        public int InitScalex
        {
            get { return initScalex; }
            set { initScalex = value; RaisePropertyChanged("InitScalex"); }
        }
        private int inittranslateX;

        public int InitTranslateX
        {
            get { return inittranslateX; }
            set { inittranslateX = value; RaisePropertyChanged("InitTranslateX"); }
        }
        #endregion
        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            LoadedCommand = new DelegateCommand<object>(WinLoad);
        }

        protected override void RegisterLanguageHandle()
        {
        }

        private void WinLoad(object j)
        {
            VideoSettingViewModelService.Loaded();
        }

        private void CloseDev(object j)
        {
        }

        private void CamSelectedChanged(object j)
        {
            // A WPF selector reports -1 when nothing is selected, for example while its item list
            // is being replaced. The service is called only for a real index.
            if (VideoDeviceIndex == -1)
                return;
            VideoSettingViewModelService.CamSelectedChanged(VideoDeviceIndex);
        }

        private void InitCampture(object j)
        {
            // Passes the command parameter through unchanged, so the service decides what that
            // parameter has to be.
            VideoSettingViewModelService.InitCapture(j);
        }

    }
}
