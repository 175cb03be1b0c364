/*
 * Fills the about window when it loads and handles closing and dragging it. The version label is
 * the software version prefixed with V. The agreement and privacy links are built by adding fixed
 * page paths to the configured server base URL, so they always point at the server that is
 * configured.
 */
using Newtonsoft.Json;
using NorriNor.Enums;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Models.JsonModel;
using NorriNor.Services;
using NorriNor.ViewModels;
using NorriNor.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using NorriNor.Services.IxvoVo;

namespace NorriNor.ViewModels.Services
{
    public class LoginAboutViewModelService
    {
        #region 窗体事件
        public static void WinLoad()
        {
           LoginAboutViewModel vm= ViewModelLocator.GetInstance().LoginAboutVm;
            
            vm.Version= "V" + GlobalModel.SoftWareVer;
            vm.Galvalix= new Uri("https://www.vendor.example/");
            vm.Useragreement = new Uri(SoftwareInfoModel.Instance.GetSysConfigUrl + "/protocol/user-agreement.html");
            vm.Privicypolicy = new Uri(SoftwareInfoModel.Instance.GetSysConfigUrl + "/protocol/privacy-policy.html");

        }
        /// <summary>
        /// 关闭
        /// </summary>
        public static void CloseWin()=> WindowOprHelper.CloseWindow("LoginAboutView");
        /// <summary>
        /// 窗体拖动
        /// </summary>
        public static void MouseLeftButtonDown()=> WindowOprHelper.MoveWindow("LoginAboutView");
        #endregion
    }
}
