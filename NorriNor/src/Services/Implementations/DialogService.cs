/*
 * Shows modal dialogs on the WPF UI thread and turns their outcomes into values. A confirmation
 * box yields the dialog's bool? result, and the exit dialog's chosen action string is mapped to an
 * ExitAction.
 */
using System.Threading.Tasks;
using System.Windows;
using NorriNor.Controls.Base;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services.Interfaces;
using NorriNor.ViewModels;

namespace NorriNor.Services.Implementations
{
    public class DialogService : IDialogService
    {
        //添加新方法来提供异步版本
        public async Task<bool?> ShowConfirmationAsync(string title, string message, string confirmText, string cancelText, string ownerWindow = "")
        {
            var tcs = new TaskCompletionSource<bool?>();

            // Dispatcher.Invoke runs the lambda on the UI thread and blocks the caller until the
            // modal dialog closes, so the task source is already completed when it is awaited.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var dialog = new CustomOkCancelBox(
                title,
                message,confirmText,cancelText)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };

                // 设置父窗口
                if (!string.IsNullOrEmpty(ownerWindow))
                {
                    // The owner is looked up by window name; an empty name or an unknown window
                    // leaves the dialog without an owner.
                    var owner = WindowOprHelper.GetWindow(ownerWindow);
                    if (owner != null)
                        dialog.Owner = owner;
                }

                bool? result = dialog.ShowDialog();
                tcs.SetResult(result);
            });

            return await tcs.Task;
        }

        public ExitAction ShowExitConfirmationAsync()
        {
            var vm = new ConferencExitViewModel();
            var result = ShowCustomDialogAsync(vm);

            // 转换结果为枚举
            switch (result)
            {
                case "leave":
                    return ExitAction.LeaveConference;
                case "dissolve":
                    return ExitAction.DissolveConference;
                // Any other value, including "cancel" and null, becomes Cancel.
                default:
                    return ExitAction.Cancel;
            }
        }

        private string ShowCustomDialogAsync(ConferencExitViewModel viewModel)
        {
            string str = "VideoView";
            // 使用支持父窗口的方法创建对话框
            var success = WindowOprHelper.CreateDialogWindowWithOwner(
                "ConferencExitView",
                str,
                viewModel);

            // 根据对话框结果返回相应字符串
            return success ? viewModel.SelectedAction : "cancel";
        }
    }
}
