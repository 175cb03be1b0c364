/*
 * Backs the personal-data view. It fills PersonDataVM from MainVM and the signed-in account, and
 * switches nickname editing on and off. It crops a picked picture to a centred square JPEG in the
 * temp folder, uploads it, and opens the email and phone binding dialogs. SetIcon and
 * TextBoxLoseFocus share vm.SelectedPicPath: SetIcon stores the temp path, and a later nickname
 * save sends that same path with the new name. Both upload paths show a NoticeView on failure by
 * starting a thread that invokes back onto the UI dispatcher.
 */
using NorriNor.Consts;
using NorriNor.Controls.Base;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using IxbeTor.Models;
using MToolkit.Log;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models.JsonModel.Private;
using XmppService;

namespace NorriNor.ViewModels.Services
{
    public class PersonDataViewModelService
    {
        /// <summary>
        /// Runs each time the view loads and overwrites any earlier edits, so nickname editing
        /// always starts disabled and the error hint hidden.
        /// </summary>
        public static void Loaded()
        {
            PersonDataViewModel vm = ViewModelLocator.GetInstance().PersonDataVM;
            vm.CanEditNickName = false;
            vm.Icon = ViewModelLocator.GetInstance().MainVM.PicBitmapImage;
            vm.NickName = ViewModelLocator.GetInstance().MainVM.UserName;
            vm.MyAccount = UserInfoDPLService.UserAccount.Number;
            // A null or empty mobile becomes "". For email, whitespace-only text is also treated
            // as absent.
            vm.Myphone = string.IsNullOrEmpty(UserInfoDPLService.UserAccount.Mobile) ? "" : UserInfoDPLService.UserAccount.Mobile;
            vm.MyEmail = string.IsNullOrWhiteSpace(UserInfoDPLService.UserAccount.Email) ? "" : UserInfoDPLService.UserAccount.Email;
            vm.NickNameErrvisibility = Visibility.Collapsed;
            vm.EnterpriseName = ViewModelLocator.GetInstance().MainVM.EnterPriseName;
            // The enterprise row shows only when the name differs from the localized "no
            // enterprise" text, so the check relies on MainVM holding text from the same language
            // resources.
            if (vm.EnterpriseName == ResourceHelper.LoadLanFromKey("Common_NoEnterprise"))
            {
                vm.HasJoinEnterpriseVisibility = Visibility.Collapsed;
            }
            else
            {
                vm.HasJoinEnterpriseVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Ends nickname editing and moves keyboard focus to the next element. The argument must be
        /// a TextBox, because the as-cast result is used without a null check.
        /// </summary>
        public static void MouseLeftButtonDown(object obj)
        {
            PersonDataViewModel vm = ViewModelLocator.GetInstance().PersonDataVM;
            vm.CanEditNickName = false;
            TextBox textBox = obj as TextBox;
            textBox.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
        }

        /// <summary>
        /// Asks for a PNG or JPG, crops it to a square, previews it, then uploads it. Because the
        /// method is async void, a caller cannot await it or catch its exceptions.
        /// </summary>
        public static async void SetIcon()
        {
            PersonDataViewModel vm = ViewModelLocator.GetInstance().PersonDataVM;
            Microsoft.Win32.OpenFileDialog openFile = new Microsoft.Win32.OpenFileDialog();
            openFile.Filter = "(*.png)|*.png|(*.jpg)|*.jpg";
            if (openFile.ShowDialog() == true)
            {
                string path = openFile.FileName;

                System.Drawing.Image orgImg = System.Drawing.Image.FromFile(path);


                // 计算要截取的宽高
                var cutWidth = 0;
                var top = 0;
                int left;
                // Picks a centred square. Example: 1200x1600 takes the first branch, giving a 1000
                // square at left 100, top 300. 600x1500 gives a 600 square at top 450. 800x600
                // gives a 600 square at left 100. Images larger than 1000 in both sides are
                // cropped, not scaled.
                if (orgImg.Width > 1000 && orgImg.Height > 1000)
                {
                    cutWidth = 1000;
                    left = (orgImg.Width - 1000) / 2;
                    top = (orgImg.Height - 1000) / 2;
                }
                else if (orgImg.Width < orgImg.Height)
                {
                    cutWidth = orgImg.Width;
                    left = 0;
                    top = (orgImg.Height - orgImg.Width) / 2;
                }
                else
                {
                    cutWidth = orgImg.Height;
                    left = (orgImg.Width - orgImg.Height) / 2;
                    top = 0;
                }
                // DrawImage with a source rectangle at 0,0 copies those pixels one to one into the
                // cutWidth square bitmap.
                Bitmap bitmap = new System.Drawing.Bitmap(cutWidth, cutWidth);
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);

                var rect = new System.Drawing.Rectangle(left, top, cutWidth, cutWidth);
                graphics.DrawImage(orgImg, 0, 0, rect, System.Drawing.GraphicsUnit.Pixel);

                // The crop is saved under one fixed name in the temp folder, so each new pick
                // overwrites the previous file.
                System.Drawing.Image saveImage = System.Drawing.Image.FromHbitmap(bitmap.GetHbitmap());
                string tempPath = Path.GetTempPath() + "cut.jpg";
                saveImage.Save(tempPath, ImageFormat.Jpeg);

                saveImage.Dispose();
                graphics.Dispose();
                bitmap.Dispose();

                // Remembered so that TextBoxLoseFocus sends this picture again with nickname
                // changes.
                vm.SelectedPicPath = tempPath;

                // The file is first read into memory, and CacheOption.OnLoad decodes the pixels
                // during EndInit. The image therefore stays valid after the stream is disposed,
                // and Freeze makes it usable from any thread.
                BitmapImage image = new BitmapImage();
                byte[] bytes = File.ReadAllBytes(tempPath);

                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    image.BeginInit();                    
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = ms;
                    image.EndInit();
                    image.Freeze();
                }

                // The preview changes before the upload result is known. On failure it keeps
                // showing the new picture while MainVM keeps the old one.
                vm.Icon = image;

                // The current nickname goes along with the picture, so both are submitted
                // together.
                bool result = await NorriNor.Services.RendaLia.EditUserSettingAsync(CommonKey.MyIfSet, tempPath, vm.NickName, null, null, UserInfoDPLService.Jid);
                if (result == false)
                {
                    // The notice is raised from a separate thread that invokes onto the UI
                    // dispatcher. Invoke blocks that helper thread, not this method, until the
                    // dialog closes.
                    Thread t = new Thread(() =>
                    {
                        Application.Current.Dispatcher.Invoke((System.Action)(() =>
                        {
                            NoticeView window = new NoticeView(ResourceHelper.LoadLanFromKey("PersondataView_EditPersonDataFail"));
                            window.ShowDialog();
                        }));
                    });
                    t.Start();
                }
                else
                {
                    // Only a successful upload updates the main window's picture and calls
                    // QueryUser with an empty string.
                    ViewModelLocator.GetInstance().MainVM.PicBitmapImage = image;
                    BaiscService.QueryUser("");
                }
            }


        }

        /// <summary>
        /// Saves the nickname when its box loses focus. NickName must not be null, since Trim is
        /// called on it. A whitespace-only name keeps the box editable and shows the error hint
        /// instead of saving.
        /// </summary>
        public static async void TextBoxLoseFocus()
        {
            PersonDataViewModel vm = ViewModelLocator.GetInstance().PersonDataVM;
            if (string.IsNullOrEmpty(vm.NickName.Trim()))
            {
                vm.NickNameErrvisibility = Visibility.Visible;
                vm.CanEditNickName = true;
                return;
            }

            vm.NickNameErrvisibility = Visibility.Collapsed;
            vm.CanEditNickName = false;
            // Sends whatever picture path SetIcon last stored alongside the new nickname.
            bool result = await NorriNor.Services.RendaLia.EditUserSettingAsync(CommonKey.MyIfSet, vm.SelectedPicPath, vm.NickName, null, null, UserInfoDPLService.Jid);
            if (result == false)
            {
                Thread t = new Thread(() =>
                {
                    Application.Current.Dispatcher.Invoke((System.Action)(() =>
                    {
                        NoticeView window = new NoticeView(ResourceHelper.LoadLanFromKey("PersondataView_EditPersonDataFail"));
                        window.ShowDialog();
                    }));
                });
                t.Start();
                return;
            }
            //刷新用户信息
            UserSetting model = await NorriNor.Services.RendaLia.GetUserSetting(CommonKey.MyInfo,UserInfoDPLService.Jid);

            // A null result is only logged; no displayed or cached values change.
            if (model == null)
            {
                LogHelper.LogError("Load Personinfo ERR");
            }
            if (model != null)
            {
                MainViewModel mainView = ViewModelLocator.GetInstance().MainVM;
                mainView.UserName = model.nickName;
                UserInfoDPLService.GetCurrentInfoModel().NickName = model.nickName;
                UserInfoDPLService.GetCurrentInfoModel().ConfNickName = "";
                UserInfoDPLService.GetCurrentInfoModel().JoinPwd = model.joinPsw;
                UserInfoDPLService.GetCurrentInfoModel().HostPwd = model.hostPsw;
                UserInfoDPLService.GetCurrentInfoModel().RoomName = model.roomName;
            }
        }

        /// <summary>
        /// Enables editing, focuses the box and puts the caret after the last character. The
        /// argument must be a TextBox.
        /// </summary>
        public static void ModifyNickName(object obj)
        {
            PersonDataViewModel vm = ViewModelLocator.GetInstance().PersonDataVM;
            vm.CanEditNickName = true;
            TextBox tb = obj as TextBox;
            tb.Focus();
            tb.CaretIndex = tb.Text.Length;
        }

        /// <summary>
        /// The settings window is closed first, then the main logout runs.
        /// </summary>
        public static void Logout()
        {
            WindowOprHelper.CloseWindow("SettingView");
            MainViewModelService.Logout();
        }


        /// <summary>
        /// Picks the control for BindingView and opens it owned by SettingView. In private mode,
        /// each email name maps to PrivateCloudBindingEmailView and each phone name to
        /// PrivateCloudBindingPhoneView. The two non-manage names also clear IsShowGoBack on their
        /// view models. Any other name passes through unchanged.
        /// </summary>
        public static void OpenBindingView(string UserControl)
        {
            var vm = ViewModelLocator.GetInstance().BindingViewModel;
            switch (UserControl)
            {
                case "BindingEmailView":
                    var vmE = ViewModelLocator.GetInstance().BindingEmailViewModel;
                    vmE.IsShowGoBack = false;
                    if (SoftwareInfoModel.Instance.IsPrivate) {
                        vm.SelectedUserControl = WindowOprHelper.GetUserControl("PrivateCloudBindingEmailView");
                        break;
                    }
                    vm.SelectedUserControl = WindowOprHelper.GetUserControl(UserControl);
                    break;
                case "BindingPhoneView":
                    var vmP = ViewModelLocator.GetInstance().BindingPhoneViewModel;
                    vmP.IsShowGoBack = false;
                    if (SoftwareInfoModel.Instance.IsPrivate)
                    {
                        vm.SelectedUserControl = WindowOprHelper.GetUserControl("PrivateCloudBindingPhoneView");
                        break;
                    }
                    vm.SelectedUserControl = WindowOprHelper.GetUserControl(UserControl);
                    break;
                case "BindingPhoneManageView":
                    if (SoftwareInfoModel.Instance.IsPrivate)
                    {
                        vm.SelectedUserControl = WindowOprHelper.GetUserControl("PrivateCloudBindingPhoneView");
                        break;
                    }
                    vm.SelectedUserControl = WindowOprHelper.GetUserControl(UserControl);
                    break;
                case "BindingEmailManageView":
                    if (SoftwareInfoModel.Instance.IsPrivate)
                    {
                        vm.SelectedUserControl = WindowOprHelper.GetUserControl("PrivateCloudBindingEmailView");
                        break;
                    }
                    vm.SelectedUserControl = WindowOprHelper.GetUserControl(UserControl);
                    break;
                default:
                    vm.SelectedUserControl = WindowOprHelper.GetUserControl(UserControl);
                    break;
            }
            WindowOprHelper.CreateDialogWindowWithOwner("BindingView", "SettingView");
        }
    }
}
