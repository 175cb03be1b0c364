/*
 * Gates phone rebinding behind the account password. Loaded clears the entry and the error tip.
 * Setup moves the shared BindingViewModel to the phone submission view only when the typed text
 * exactly equals the stored password; otherwise it raises the error tip. GoBack returns to the
 * phone management view.
 */
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.ViewModels.Services.BindingUC
{
    public class BindingPhoneViewModelService
    {
        public static void Loaded(BindingPhoneViewModel viewModel)
        {
            viewModel.IsShowErrorTip = false;
            viewModel.PasswordValue = string.Empty;
        }

        public static void Setup(BindingPhoneViewModel viewModel)
        {
            if (viewModel.PasswordValue.Equals(UserInfoDPLService.UserAccount.Password))
            {
                BindingViewModel bindingViewModel = ViewModelLocator.GetInstance().BindingViewModel;
                bindingViewModel.SelectedUserControl = WindowOprHelper.GetUserControl("SubmitBindingPhoneView");
            }
            else
            {
                // The tip stays shown until the next Loaded call, because Setup never clears it.
                viewModel.IsShowErrorTip = true;
            }
        }

        public static void GoBack(object obj)
        {
            BindingViewModel bindingViewModel = ViewModelLocator.GetInstance().BindingViewModel;
            bindingViewModel.SelectedUserControl = WindowOprHelper.GetUserControl("BindingPhoneManageView");
        }
    }
}
