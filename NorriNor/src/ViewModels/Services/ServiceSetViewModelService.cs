/*
 * Drives the server-settings window. WinLoad fills the shared ServiceSetViewModel from the
 * SoftwareInfoModel singleton. OkCommand checks the address and port, writes the settings to
 * Config\SoftwareInfo.dat, points CommonKey.ServerCommon and UserInfoDPLService.CurrentService at
 * the new server, and closes the window after a success notice. It then sets the private-login
 * flag by comparing the saved URL with the public list and writes the file a second time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using NorriNor.Consts;
using NorriNor.Controls.Base;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;

namespace NorriNor.ViewModels.Services
{
    public class ServiceSetViewModelService
    {
        /// <summary>
        /// Public server URLs. OkCommand treats a saved URL as a public login only when it equals
        /// one of these strings exactly; any other URL counts as private.
        /// </summary>
        private static List<string> publicAddress = new List<string>()
        {
            "http://meeting.example",
            "http://test.meeting.example"
        };

        public static void MouseLeftButtonDown()
        {
            WindowOprHelper.MoveWindow("ServiceSetView");
        }

        public static void Close()
        {
            WindowOprHelper.CloseWindow("ServiceSetView");
        }

        public static void WinLoad()
        {
            ServiceSetViewModel vm = ViewModelLocator.GetInstance().ServiceSetVm;
            // Only the first public URL is shown as the localized default-server label. Any other
            // saved URL, including the second public one, is shown as plain text.
            if (CommonKey.ServerCommon == "http://meeting.example")
            {
                vm.ServiceIp = ResourceHelper.LoadLanFromKey("ServiceSetting_DefalutService");
            }
            else
            {
                vm.ServiceIp = System.Net.IPAddress.TryParse(SoftwareInfoModel.Instance.GetSysConfigUrl, out _) == true ? SoftwareInfoModel.Instance.GetSysConfigUrl : SoftwareInfoModel.Instance.GetSysConfigUrl.Substring(7);
            }
            // The port box shows the saved port, or 5222 when none is saved.
            vm.Port = string.IsNullOrEmpty(SoftwareInfoModel.Instance.Port) ? "5222" : SoftwareInfoModel.Instance.Port;
        }

        public static void ListButtonClick()
        {
            ServiceSetViewModel vm = ViewModelLocator.GetInstance().ServiceSetVm;
            // Picking from the list can only select the default server. The box gets the localized
            // default label, which OkCommand recognises, and the list closes.
            vm.ServiceIp = ResourceHelper.LoadLanFromKey("ServiceSetting_DefalutService");
            vm.ServiceList = false;
        }

        public static void OkCommand()
        {
            ServiceSetViewModel vm = ViewModelLocator.GetInstance().ServiceSetVm;
            // A whitespace-only address or port counts as empty and shows the error tip without
            // saving anything.
            if (string.IsNullOrEmpty(vm.ServiceIp.Trim()) || string.IsNullOrEmpty(vm.Port.Trim()))
            {
                vm.ErrTipText = ResourceHelper.LoadLanFromKey("ServiceSetting_AdrsOrPortNullErrTip");
                vm.ErrtipVisibility = Visibility.Visible;
                return;
            }
            string filePath = AppDomain.CurrentDomain.BaseDirectory + @"Config\SoftwareInfo.dat";
            // Both language variants of the default-server label are accepted. The default URL and
            // port are then saved without any format check.
            if (vm.ServiceIp == "默认服务器" || vm.ServiceIp == "Default Server")
            {
                SoftwareInfoModel.Instance.SoftwareName = "IxvoVo";
                SoftwareInfoModel.Instance.GetSysConfigUrl = "http://meeting.example";
                SoftwareInfoModel.Instance.Port = "5222";
                XmlHelper.Write<SoftwareInfoModel>(SoftwareInfoModel.Instance, filePath);
                CommonKey.ServerCommon = SoftwareInfoModel.Instance.GetSysConfigUrl;
                UserInfoDPLService.CurrentService = SoftwareInfoModel.Instance.GetSysConfigUrl;
                // The success dialog is modal, so this returns only after the user dismisses it.
                // The private-login check below therefore runs after the window has closed.
                showSucAndClose();
            }
            else
            {
                string pattern = @"([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?$";
                if (!Regex.IsMatch(vm.ServiceIp, pattern))
                {
                    if (!System.Net.IPAddress.TryParse(vm.ServiceIp, out _))
                    {
                        vm.ErrTipText = ResourceHelper.LoadLanFromKey("ServiceSetting_AdrsFormatErrTip");
                        vm.ErrtipVisibility = Visibility.Visible;
                        return;
                    }
                }
                long port = 0;
                // A port that does not parse, or lies outside 1-65535, is rejected; an empty one
                // stands for 5222.
                if (vm.Port.Length > 0 && (!long.TryParse(vm.Port.Trim(), out port) || port > 65535 || port < 1))
                {
                    vm.ErrTipText = ResourceHelper.LoadLanFromKey("ServiceSetting_PortErrTip");
                    vm.ErrtipVisibility = Visibility.Visible;
                    return;
                }
                SoftwareInfoModel.Instance.SoftwareName = "IxvoVo";
                SoftwareInfoModel.Instance.GetSysConfigUrl = System.Net.IPAddress.TryParse(vm.ServiceIp, out _) == false ? SoftwareInfoModel.Instance.GetSysConfigUrl = "http://" + vm.ServiceIp : SoftwareInfoModel.Instance.GetSysConfigUrl = vm.ServiceIp;
                SoftwareInfoModel.Instance.Port = vm.Port;
                XmlHelper.Write<SoftwareInfoModel>(SoftwareInfoModel.Instance, filePath);
                CommonKey.ServerCommon = SoftwareInfoModel.Instance.GetSysConfigUrl;
                UserInfoDPLService.CurrentService = SoftwareInfoModel.Instance.GetSysConfigUrl;
                showSucAndClose();
            }

            //每次改变IP Port都判断下是否外网登录
            if (publicAddress.Contains(SoftwareInfoModel.Instance.GetSysConfigUrl))
            {
                // The flag goes both into the saved settings and into the login view model, so the
                // login screen sees the new server type at once.
                SoftwareInfoModel.Instance.IsPrivate = false;
                ViewModelLocator.GetInstance().LoginHomeVm.IsPrivate = false;

            }
            else
            {
                SoftwareInfoModel.Instance.IsPrivate = true;
                ViewModelLocator.GetInstance().LoginHomeVm.IsPrivate = true;
            }
            // Saved again with IsPrivate, so the next start knows a private server too.
            XmlHelper.Write<SoftwareInfoModel>(SoftwareInfoModel.Instance, filePath);
            
        }



        public static void ClearServiceIp()
        {
            ServiceSetViewModel vm = ViewModelLocator.GetInstance().ServiceSetVm;

            vm.ServiceIp = "";
        }

        /// <summary>
        /// Dispatcher.Invoke lets this run from any thread and blocks until the modal ShowDialog
        /// returns. So the settings window closes only after the notice is dismissed.
        /// </summary>
        static void showSucAndClose()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                NoticeView dia = new NoticeView(ResourceHelper.LoadLanFromKey("ServiceSetting_SetSucTip"));
                dia.ShowDialog();
            });
            WindowOprHelper.CloseWindow("ServiceSetView");
        }
    }
}
