namespace NorriNor.ViewModels
{
    public class ViewModelLocator
    {
        #region 单例
        private ViewModelLocator()
        {
        }

        private static volatile ViewModelLocator instance = null;
        private static ViewModelLocator building = null;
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
                        if (building != null)
                        {
                            return building;
                        }
                        // The instance field is assigned only after its view models are created, so
                        // other threads wait on the lock until the locator is complete.
                        building = new ViewModelLocator();
                        // Every view model is created once here and shared app-wide; views reach
                        // the same VideoSettingVM through this locator.
                        building.CallVM = new CallViewModel();
                        building.MainVM = new MainViewModel();
                        building.LoginVM = new LoginViewModel();
                        building.ContactVM = new ContactViewModel();
                        building.RegisterVM = new RegisterViewModel();

                        building.InviteVM = new InviteViewModel();
                        building.IMVM = new IMViewModel();

                        building.PhotoMessageVM = new PhotoMessageViewModel();
                        building.PhotoWallVM = new PhotoWallViewModel();

                        building.MapMessageVM = new MapMessageViewModel();
                        building.AudioMessageVM = new AudioMessageViewModel();
                        building.VideoMessageVM = new VideoMessageViewModel();
                        building.UploadVM = new UploadViewModel();
                        building.PayTypeVM = new PayTypeViewModel();

                        //设置
                        building.SettingVM = new SettingViewModel();
                        building.AccountSettingVM = new AccountSettingViewModel();
                        building.AboutAppVM = new AboutAppViewModel();
                        building.NetworkSettingVM = new NetworkSettingViewModel();
                        building.ShortcutSettingVM = new ShortcutSettingViewModel();
                        building.VideoSettingVM = new VideoSettingViewModel();
                        building.AudioSettingVM = new AudioSettingViewModel();
                        building.FileDealVM = new FileDealViewModel();
                        instance = building;
                        building = null;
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
