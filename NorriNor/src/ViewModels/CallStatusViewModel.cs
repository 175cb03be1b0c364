/*
 * Backs a call-status window with three commands: two forward close and left-mouse-down events to
 * a static service, and the closing command drops the window's entry from a helper that tracks
 * window instances. It keeps no state of its own, so all effects come from those service and
 * helper calls.
 */
using MControls;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Windows;
using NorriNor.Helpers;
using NorriNor.Views;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels.Services;

namespace NorriNor.ViewModels
{
    public class CallStatusViewModel : BaseViewModel
    {
        public System.Windows.Input.ICommand WinClose { get; set; }
        public System.Windows.Input.ICommand MouseLeftButtonDownCommand { get; set; }

        public System.Windows.Input.ICommand WinClosingCommand { get; set; }



        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
            this.WinClose = new DelegateCommand<Object>(Close);
            // WinMove ignores its argument, but the command is typed for EventCommandParameter, so
            // the bound value must be of that type.
            this.MouseLeftButtonDownCommand = new DelegateCommand<EventCommandParameter>(WinMove);
            this.WinClosingCommand = new DelegateCommand<Object>(WinClosing);
        }

        protected override void RegisterLanguageHandle()
        {
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        private void Close(Object j)
        {
            Services.CallStatusViewmodelService.WinClosed();
        }

        private void WinMove(Object j)
        {
            Services.CallStatusViewmodelService.MouseleftButtonDownCommand();
        }
        /// <summary>
        /// 窗口关闭
        /// </summary>
        private void WinClosing(Object j)
        {
          // The fixed key "CallStatusView" is used, so renaming the view class does not change
          // which entry is removed.
          WindowOprHelper.RemoveWindowInstance("CallStatusView");
        }
    }
}
