/*
 * Fills the About view model when its window loads. The private-build flag decides whether the
 * links are shown, the version text is set, and the support phone is set. The user-agreement and
 * privacy-policy URIs are built from the configured server URL. HyperlinkClick opens a clicked
 * hyperlink's target through the shell.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using NorriNor.Helpers;
using NorriNor.Models;

namespace NorriNor.ViewModels.Services
{
    public class AboutViewModelService
    {

        public static void WinLoaded()
        {
            AboutViewModel viewModel = ViewModelLocator.GetInstance().AboutVM;
            if (SoftwareInfoModel.Instance.IsPrivate)
            {
                viewModel.HttpVisibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                viewModel.HttpVisibility = System.Windows.Visibility.Visible;
            }

            viewModel.SoftWareVertion = GetSoftWareVersion();
            viewModel.CustomServicePhone = "400-000-0000";
            
            var url = SoftwareInfoModel.Instance.GetSysConfigUrl;
            if (!SoftwareInfoModel.Instance.GetSysConfigUrl.Contains("http://"))
            {
                url = "http://" + SoftwareInfoModel.Instance.GetSysConfigUrl;
            }
            viewModel.Useragreement = new Uri(url + "/protocol/user-agreement.html");
            viewModel.Privicypolicy = new Uri(url + "/protocol/privacy-policy.html");
        }

        private static string GetSoftWareVersion()
        {
            return "V" + GlobalModel.SoftWareVer;
        }


        public static void HyperlinkClick(object j)
        {
            Hyperlink hyper = j as Hyperlink;
            if (hyper != null)
            {
                // UseShellExecute hands the URI to the shell's default handler; an argument that
                // is not a Hyperlink is ignored.
                Process.Start(new ProcessStartInfo(hyper.NavigateUri.ToString()) { UseShellExecute = true });
            }
        }
    }
}
