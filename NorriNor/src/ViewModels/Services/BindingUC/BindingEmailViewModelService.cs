/*
 * Gates changing the bound email behind the account password. Loaded clears the password field and
 * the error tip. Setup compares the typed text with the stored password and, on a match, makes the
 * shared BindingViewModel show the email submission view. GoBack returns it to the email
 * management view.
 */
using System.Windows;
using Newtonsoft.Json;
using NorriNor.Helpers;
using NorriNor.Helpers.IxvoVo;
using NorriNor.Models;
using NorriNor.Services;
using NorriNor.ViewModels.BindingUC;

namespace NorriNor.ViewModels.Services.BindingUC
{
    public class BindingEmailViewModelService
    {
        public static void Loaded(BindingEmailViewModel viewModel)
        {
            viewModel.IsShowErrorTip = false;
            viewModel.PasswordValue = string.Empty;
        }

        public static void Setup(BindingEmailViewModel viewModel)
        {
            // This is an ordinal, case-sensitive comparison, and a null PasswordValue would throw
            // here. Loaded prevents that by setting the field to empty.
            if (viewModel.PasswordValue.Equals(UserInfoDPLService.UserAccount.Password))
            {
                BindingViewModel bindingViewModel = ViewModelLocator.GetInstance().BindingViewModel;
                bindingViewModel.SelectedUserControl = WindowOprHelper.GetUserControl("SubmitBindingEmailView");
            }
            else
            {
                viewModel.IsShowErrorTip = true;
            }
        }

        public static void GoBack(object obj)
        {
            BindingViewModel bindingViewModel = ViewModelLocator.GetInstance().BindingViewModel;
            bindingViewModel.SelectedUserControl = WindowOprHelper.GetUserControl("BindingEmailManageView");
        }
    }
}
