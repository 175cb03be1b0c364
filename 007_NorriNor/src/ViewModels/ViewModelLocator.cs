namespace NorriNor.ViewModels
{
    public class ViewModelLocator
    {
        #region 单例
        private ViewModelLocator()
        {
        }

        private static ViewModelLocator instance = null;
        private static readonly object locker = new object();
        /// <summary>
        /// Double-checked lock: the outer null test skips the lock once built, the inner test stops
        /// a second thread that waited on the lock from building another set.
        /// </summary>
        public static ViewModelLocator GetInstance()
        {
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        // The instance field is assigned before its view models are created, so a
                        // thread that passes the unlocked check during this block can get an
                        // instance whose properties are still null.
                        instance = new ViewModelLocator();
                        // Every view model is created once here and shared app-wide; views reach
                        // the same VideoSettingVM through this locator.
                        instance.CallVM = new CallViewModel();
                        instance.MainVM = new MainViewModel();
                        instance.LoginVM = new LoginViewModel();
                        instance.ContactVM = new ContactViewModel();
                        instance.RegisterVM = new RegisterViewModel();

                        instance.InviteVM = new InviteViewModel();
                        instance.IMVM = new IMViewModel();

                        instance.PhotoMessageVM = new PhotoMessageViewModel();
                        instance.PhotoWallVM = new PhotoWallViewModel();

                        instance.MapMessageVM = new MapMessageViewModel();
                        instance.AudioMessageVM = new AudioMessageViewModel();
                        instance.VideoMessageVM = new VideoMessageViewModel();
                        instance.UploadVM = new UploadViewModel();
                        instance.PayTypeVM = new PayTypeViewModel();

                        //设置
                        instance.SettingVM = new SettingViewModel();
                        instance.AccountSettingVM = new AccountSettingViewModel();
                        instance.AboutAppVM = new AboutAppViewModel();
                        instance.NetworkSettingVM = new NetworkSettingViewModel();
                        instance.ShortcutSettingVM = new ShortcutSettingViewModel();
                        instance.VideoSettingVM = new VideoSettingViewModel();
                        instance.AudioSettingVM = new AudioSettingViewModel();
                        instance.FileDealVM = new FileDealViewModel();
                    }
                }
            }
            return instance;
        }
        #endregion
        /// <summary>
        /// Setters are public, so any caller can swap a shared view model after construction.
        /// </summary>
        public CallViewModel CallVM { get; set; }
        public MainViewModel MainVM { get; set; }
        public LoginViewModel LoginVM { get; set; }
        public RegisterViewModel RegisterVM { get; set; }
        public ContactViewModel ContactVM { get; set; }
        public InviteViewModel InviteVM { get; set; }
        public IMViewModel IMVM { get; set; }
        public PhotoMessageViewModel PhotoMessageVM { get; set; }
        public PhotoWallViewModel PhotoWallVM { get; set; }
        public MapMessageViewModel MapMessageVM { get; set; }
        public AudioMessageViewModel AudioMessageVM { get; set; }
        public VideoMessageViewModel VideoMessageVM { get; set; }
        public UploadViewModel UploadVM { get; set; }
        public PayTypeViewModel PayTypeVM { get; set; }
        public SettingViewModel SettingVM { get; set; }
        public AccountSettingViewModel AccountSettingVM { get; set; }
        public AboutAppViewModel AboutAppVM { get; set; }
        public NetworkSettingViewModel NetworkSettingVM { get; set; }
        public ShortcutSettingViewModel ShortcutSettingVM { get; set; }
        public VideoSettingViewModel VideoSettingVM { get; set; }
        public AudioSettingViewModel AudioSettingVM { get; set; }
        public FileDealViewModel FileDealVM { get; set; }

    }
}
