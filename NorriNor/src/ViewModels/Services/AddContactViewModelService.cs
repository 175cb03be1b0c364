/*
 * Validates the add-contact dialog. WinLoaded resets the error flags and IsOK. OK checks the name
 * and number, rejects a number already in the contact pool when no old number is set, then sets
 * IsOK and closes the window. Cancel closes it with IsOK false. IsOK and the normalized MzNumber
 * remain on the shared view model after the window closes.
 */
using System;
using System.Windows;
using NorriNor.Controls.Base;
using NorriNor.Helpers;
using NorriNor.Models;
using NorriNor.ViewModels;
using NorriNor.Views;

namespace NorriNor.ViewModels.Services
{
    public class AddContactViewModelService
    {
        public static void WinLoaded()
        {
            AddContactViewModel vm = ViewModelLocator.GetInstance().AddContactVM;
            vm.NameErrVisibility = Visibility.Collapsed;
            vm.NumberErrVisibility = Visibility.Collapsed;
            vm.IsOK = false;
        }

        public static void OK()
        {
            AddContactViewModel vm = ViewModelLocator.GetInstance().AddContactVM;

            string number = StrHelper.GetNumber(vm.MzNumber);
            // Spaces are removed before the length check, so "A B" counts as a two-character name
            // but " A " fails.
            if (string.IsNullOrEmpty(vm.Name) || vm.Name.Replace(" ", "").Length < 2)
            {
                vm.ErrtipVisibility = Visibility.Visible;
                vm.ErrTip = ResourceHelper.LoadLanFromKey("AddContactView_NameErrorTip");
            }
            else if (string.IsNullOrEmpty(vm.MzNumber))
            {
                vm.ErrtipVisibility = System.Windows.Visibility.Visible;
                vm.ErrTip = ResourceHelper.LoadLanFromKey("AddContactView_NumberNulTip");
            }
            else
            {
                // Only when OldMzNumber is empty is the normalized number checked against the
                // contact pool; with an old number set, a number already in the pool is accepted.
                if (string.IsNullOrEmpty(vm.OldMzNumber))
                {
                    if (ContactPoolModel.GetInstance().GetContactByNumber(number) != null)
                    {
                        vm.NumberErrVisibility = Visibility.Visible;
                        NoticeView notice = new NoticeView(ResourceHelper.LoadLanFromKey("MainView_AddContactFailTip"));
                        notice.Show();
                        return;
                    }
                }

                vm.IsOK = true;
                WindowOprHelper.CloseWindow("AddContactView");
                // On the success path MzNumber is replaced by the normalized number, after the
                // window has been asked to close.
                vm.MzNumber = number;
            }

        }
        public static void Cancel()
        {
            AddContactViewModel vm = ViewModelLocator.GetInstance().AddContactVM;
            vm.IsOK = false;
            WindowOprHelper.CloseWindow("AddContactView");
        }


        public static void MouseLeftButtonDown()
        {
            WindowOprHelper.MoveWindow("AddContactView");
        }


    }
}
