/*
 * Completes the user profile with a nickname and an optional picture before the main window opens.
 * SetIcon lets the user pick a PNG or JPG, keeps its path in the static iconpath and shows a
 * preview. Complate validates the nickname and sends it with that path through
 * RendaLia.EditUserSettingAsync. On success, it opens MainView, copies the nickname and picture
 * into it, saves the login info, and closes the login and nickname windows. WinClose also kills a
 * process by name after closing this window.
 */
using MToolkit.Log;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using NorriNor.Controls.Base;
using NorriNor.Helpers;
using NorriNor.Services;
using static NorriNor.Helpers.WindowOprHelper;

namespace NorriNor.ViewModels.Services
{
    /// <summary>
    /// 完善修改昵称界面服务逻辑
    /// </summary>
    public class FinishNickNameViewModelService
    {
        /// <summary>
        /// 头像路径
        /// </summary>
        private static string iconpath = "";

        /// <summary>
        /// 界面加载初始化
        /// </summary>
        public static void WindLoad()
        {
            FinishNickNameViewModel viewModel = ViewModelLocator.GetInstance().FinishNickNameVm;
            // iconpath is not reset here, so a picture chosen on an earlier visit is still sent by
            // Complate.
            viewModel.NickName = string.Empty;
        }

        /// <summary>
        /// 移动界面
        /// </summary>
        public static void WinMove()
        {
            MoveWindow("FinishNickNameView");
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public static void WinClose()
        {
            CloseWindow("FinishNickNameView");

            //强行关掉进程
            User32Helper.KillProcessByName("IxvoVo");
        }

        /// <summary>
        /// 完成
        /// </summary>
        public static async void Complate()
        {
            FinishNickNameViewModel vm = ViewModelLocator.GetInstance().FinishNickNameVm;
            LoginViewModel loginvm = ViewModelLocator.GetInstance().LoginVM;
            // Checks run in order, and each failure shows a notice and stops: empty first, then
            // length 2 to 20, then equality with the account number. Example: "A" fails the length
            // check, and a nickname typed as the account number fails the last one.
            if (string.IsNullOrEmpty(vm.NickName))
            {
                NoticeView notice = new NoticeView(ResourceHelper.LoadLanFromKey("RegistView_NameNullTip"));
                notice.Show();
                return;
            }
            //昵称的做长度限制
            if (vm.NickName.Length > 20 || vm.NickName.Length < 2)
            {
                NoticeView notice = new NoticeView(ResourceHelper.LoadLanFromKey("RegistView_NameLengthErr"));
                notice.Show();
                return;
            }

            //判断当前设置昵称是否和账号一致
            if (vm.NickName == UserInfoDPLService.UserAccount.Number)
            {
                NoticeView notice = new NoticeView(ResourceHelper.LoadLanFromKey("FinishNickView_NameIsPhoneErr"));
                notice.Show();
                return;
            }

            //修改用户的头像和昵称
            bool setState = await NorriNor.Services.RendaLia.EditUserSettingAsync(Consts.CommonKey.MyIfSet, iconpath, vm.NickName, "", "", UserInfoDPLService.Jid);

            // On failure only a notice is shown, and this window stays open for another try.
            if (!setState)
            {
                NoticeView notice = new NoticeView(ResourceHelper.LoadLanFromKey("MainView_UserSettingFailTip"));
                notice.Show();
            }
            else
            {
                // If MainView already exists, the method returns here; nothing below runs and both
                // windows stay open.
                if (WindowOprHelper.IsExist("MainView")) return;
                //修改成功切换到主界面
                WindowOprHelper.CreateAndSetMain("MainView");
                MainViewModel mainVm = ViewModelLocator.GetInstance().MainVM;
                UserInfoDPLService.GetCurrentInfoModel().NickName = vm.NickName;
                mainVm.UserName = vm.NickName;

                //设置用户头像
                if (File.Exists(iconpath))
                {
                    // The file is read into memory and decoded with OnLoad caching before the
                    // stream is disposed, so the file is not held open. Freeze makes the image
                    // usable from any thread.
                    BitmapImage image = new BitmapImage();
                    var bytes = File.ReadAllBytes(iconpath);
                    using (MemoryStream ms = new MemoryStream(bytes))
                    {
                        image.BeginInit();
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.StreamSource = ms;
                        image.EndInit();
                        image.Freeze();
                    }
                    vm.Icon = image;
                    mainVm.PicBitmapImage = image;
                }
                else//否则设置为默认头像
                    mainVm.PicBitmapImage = Application.Current.FindResource("MainDefalutPic") as System.Windows.Media.ImageSource;

                //重新保存一次登录信息
                EventCenter.BasicMessageEvent.SaveCurrentLoginInfo();

                //关闭登录界面
                ViewModelLocator.GetInstance().LoginVM.IsCloseLoginView = false;
                WindowOprHelper.CloseWindow("LoginView");
                WindowOprHelper.CloseWindow("FinishNickNameView");
            }
        }
        /// <summary>
        /// 设置头像
        /// </summary>
        public static void SetIcon()
        {
            FinishNickNameViewModel vm = ViewModelLocator.GetInstance().FinishNickNameVm;            

            Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
            fileDialog.Filter = "(*.png)|*.png|(*.jpg)|*.jpg";
            // ShowDialog returns false on cancel, which leaves iconpath and the preview as they
            // were.
            if (fileDialog.ShowDialog().Value)
            {
                iconpath = fileDialog.FileName;

                BitmapImage image = new BitmapImage();
                var bytes = File.ReadAllBytes(iconpath);
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = ms;
                    image.EndInit();
                    image.Freeze();
                }
                vm.Icon = image;
                vm.IconBtnOpacity = 0;
            }
        }
    }
}
