/*
 * Drives the personal-data step of registration: picking an avatar, checking nickname and
 * passwords, posting the registration and resetting the form. SetIcon records the chosen image
 * path in the static iconpath, and Regist reads that same field later to build a 70 by 70 PNG
 * avatar. Regist shows every check failure and server error through the login view model's ErrTip
 * and ErrtipVisibility, not on the personal-data view model. On success Regist switches the login
 * window's content to the success view and clears the stored account, code and token.
 */
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using RendaLia.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services.IxvoVo;
using NorriNor.Views;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace NorriNor.ViewModels.Services
{
    public class FinishPersonalDataViewModelService
    {
        
        /// <summary>
        /// Shared by SetIcon, which sets it, and Regist, which reads it; an empty path makes Regist
        /// send no avatar, because File.Exists returns false for it.
        /// </summary>
        static string iconpath = "";
        /// <summary>
        /// 设置头像图片（来自本地）
        /// </summary>
        public static void SetIcon()
        {
            var vm = ViewModelLocator.GetInstance().FinishPersonDataVm;
            OpenFileDialog op = new OpenFileDialog();

            op.Filter = "(*.png)|*.png|(*.jpg)|*.jpg";
            // ShowDialog returns bool?, and a cancelled dialog gives false, so the current icon
            // and iconpath stay as they were.
            if ((bool)op.ShowDialog())
            {
                var iconAdd = op.FileName;
                iconpath = iconAdd;
                BitmapImage bit = new BitmapImage();
                // The bytes are read first and decoded from a memory copy, so the image file
                // itself is not kept open by the bitmap.
                byte[] bytes = System.IO.File.ReadAllBytes(iconAdd);
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    bit.BeginInit();
                    // OnLoad decodes the whole image during EndInit, so the stream can be disposed
                    // when the using block ends; Freeze then makes the bitmap read-only so it can
                    // be used from other threads.
                    bit.CacheOption = BitmapCacheOption.OnLoad;
                    bit.StreamSource = stream;
                    bit.EndInit();
                    bit.Freeze();
                }
                vm.Icon = bit;
            }
        }
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so only one message shows at
        /// a time: nickname present, trimmed nickname 2 to 20 characters, both passwords present,
        /// each password 6 to 20 characters, then the two passwords equal. For example, a nickname
        /// of " a " trims to length 1 and gets the name-length message even when the passwords are
        /// also wrong.
        /// </summary>
        public static async void Regist(string phoneNumber, string authcode, string nickName, string pass, string passtwo,string token)
        {
            var RFvm= ViewModelLocator.GetInstance().RegisterFreeVM;
            var vm = ViewModelLocator.GetInstance().FinishPersonDataVm;
            var loginvm = ViewModelLocator.GetInstance().LoginVM;
            if (string.IsNullOrEmpty(nickName))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_NameNullTip");
                loginvm.ErrtipVisibility = Visibility.Visible;
                return;
            }
            if (nickName.Trim().Length < 2 || nickName.Trim().Length > 20)
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_NameLengthErr");
                loginvm.ErrtipVisibility = Visibility.Visible;
                return;
            }
            if (string.IsNullOrEmpty(pass))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_PasswordTip");
                loginvm.ErrtipVisibility = Visibility.Visible;
                return;
            }
            if (string.IsNullOrEmpty(passtwo))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_InputPwdAgain");
                loginvm.ErrtipVisibility = Visibility.Visible;
                return;
            }
            if (pass.Length < 6 || pass.Length > 20 || passtwo.Length < 6 || passtwo.Length > 20)
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("Common_PwdLengthErr");
                loginvm.ErrtipVisibility = Visibility.Visible;
                return;
            }
            if (!string.Equals(pass, passtwo))
            {
                loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_TwoPwdERR");
                loginvm.ErrtipVisibility = Visibility.Visible;
                return;
            }
                RegisterInfo info = new RegisterInfo();
                info.Phone = phoneNumber;
                // Only the encrypted form of the password goes into the request; the confirmation
                // field is never sent.
                info.Password = DesEncryptHelper.Encrypt(pass);
                info.NickName = nickName;
                // Drops the first character of the selected region number, so a value such as "+1"
                // is sent as "1"; the selection must hold at least one character or Substring
                // throws.
                info.AreaCode = RFvm.PhoneRegionSelectedNo.Substring(1);
                if (System.IO.File.Exists(iconpath))
                {
                    System.Drawing.Image source = new System.Drawing.Bitmap(iconpath);
                    // Scales the picture to exactly 70 by 70, whatever its aspect ratio; the
                    // callback and zero pointer are the arguments GetThumbnailImage takes when no
                    // abort is wanted.
                    System.Drawing.Image img = source.GetThumbnailImage(70, 70, () => false, IntPtr.Zero);
                    
                    byte[] arr;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The PNG written here is what BitMapToBytearr reads back from the
                        // stream's start, so arr ends up holding the thumbnail as PNG bytes.
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                        BitmapImage bmp = new BitmapImage();
                        bmp.BeginInit();
                        bmp.CacheOption = BitmapCacheOption.None;
                        bmp.StreamSource = ms;
                        bmp.DecodePixelHeight = 70;
                        bmp.EndInit();
                        arr = BitMapToBytearr(bmp);
                        img.Dispose();
                    }
                    // Sent as a data URI; when no image file exists, Icon is left unset in the
                    // request.
                    info.Icon = "data:image/png;base64," + Convert.ToBase64String(arr);
                    
                }
                info.Token = token; //token
                var phone = JsonConvert.SerializeObject(info);
                var url = SoftwareInfoModel.Instance.GetSysConfigUrl + "/restapi/v1/user/reg_v2";
                var result = await HttpHelper.PostAsync(url, phone, null, null, 3, null, default(System.Threading.CancellationToken), "完善个人资料", "application/json");
                // The response body is parsed as RecvRegSucModel, and its result string chooses
                // the branch below.
                RecvRegSucModel jsonResult = JsonConvert.DeserializeObject<RecvRegSucModel>(result);
                // Result codes not listed here, such as "3", produce no message and leave the form
                // as it is.
                switch (jsonResult.result)
                {
                    case "0": //注册成功
                                // On success the success view shows the username the server
                                // returned, and the account, auth code and token are cleared so
                                // they are not sent again.
                                ViewModelLocator.GetInstance().RegistSucVm.RegistNumber = jsonResult.username;
                                loginvm.SelectUctrol = WindowOprHelper.GetUserControl("RegistSucView");
                                vm.Account = string.Empty;
                                vm.AuthCode = string.Empty;
                                vm.Token = string.Empty;
                                break;
                    
                    case "1":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_AuthcodeErr");
                            loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "2":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_AccountHasExist");
                            loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "4":
                        loginvm.ErrTip =ResourceHelper.LoadLanFromKey("RegistView_EmailHasRegist");
                            loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "10":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_LackOfPhoneErr");
                            loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "11":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_LackOfAuthcode");
                            loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "12":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_LackOfPwd");
                            loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "13":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_LackOfEmail");
                            loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    case "14":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_PhoneInvalid");
                            loginvm.ErrtipVisibility = Visibility.Visible;    
                        break;
                    case "15":
                        loginvm.ErrTip = ResourceHelper.LoadLanFromKey("RegistView_EmailInvalid");
                            loginvm.ErrtipVisibility = Visibility.Visible;
                        break;
                    
                }
            
        }
        /// <summary>
        /// BitmapImage转换为byte[]
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        private static byte[] BitMapToBytearr(BitmapImage bmp)
        {
            byte[] bytearr = null;
            try
            {
                // Returns the bytes of the stream the bitmap was built from, not a new encoding of
                // its pixels; a null or empty stream gives null, and so does any exception.
                Stream smarts = bmp.StreamSource;
                if (smarts != null && smarts.Length > 0)
                {
                    // The stream is rewound first because saving the image left its position at
                    // the end.
                    smarts.Position = 0;
                    // Disposing the BinaryReader also closes the stream it wraps.
                    using (BinaryReader binaryReader = new BinaryReader(smarts))
                    {
                        bytearr = binaryReader.ReadBytes((Int32)smarts.Length);
                    }
                }
            }
            catch
            {
                return null;
            }
            return bytearr;
        }
        public static  void WinLoad()
        {
            var vm = ViewModelLocator.GetInstance().FinishPersonDataVm;
            // Each load resets the form to the default avatar resource and empty name and password
            // fields.
            vm.Icon = Application.Current.FindResource("SetIconPic") as BitmapSource;
            vm.NickName = "";
            vm.Password = "";
            vm.AgainPassword = "";

        }
    }
}
