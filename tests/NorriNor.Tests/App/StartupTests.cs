using System;
using System.IO;
using System.Linq;
using NorriNor.ViewModels;
using Xunit;

namespace NorriNor.Tests.App
{
    /// <summary>
    /// The container registrations of the start: with them, the container builds every view model
    /// the locator names. Here WPF is absent, so a registration or a view model that needs WPF types
    /// to load is passed over; a type the container was not told about fails the test.
    /// </summary>
    public class StartupTests
    {
        private static bool NeedsWpf(Exception e)
        {
            for (; e != null; e = e.InnerException)
            {
                if (e is FileNotFoundException missing && missing.FileName != null &&
                    new[] { "PresentationCore", "PresentationFramework", "WindowsBase", "System.Xaml", "System.Windows.Forms", "WindowsFormsIntegration" }.Any(missing.FileName.StartsWith))
                    return true;
            }
            return false;
        }

        [Fact]
        public void TheStartRegistrationsLetTheContainerBuildEachViewModelTheLocatorNames()
        {
            foreach (var register in AppStartup.TypeRegistrations)
            {
                try { register(); }
                catch (Exception e) when (NeedsWpf(e)) { }
            }

            // The locator's view models whose types load without WPF, by the locator's name.
            var locator = new ViewModelLocator();
            foreach (var name in new[]
            {
                "LoginInVM", "IncomingVM", "RegisterFreeVM", "ForgotPasswordVM", "SystemSettingVM", "VideoSettingVM",
                "AudioSettingVM", "ConferenceExitVM", "CONFInputPwdVm", "CallStatusVm", "ConferenceOverVm",
                "ConferenceOverNewVm", "LoginAboutVm", "RegistSucVm", "ConfirmPwdVm", "RepeatPwdSucVm", "JoiningRoomVm",
                "RegisterEmailViewModel", "EmailForgotPwdViewModel", "BindingEmailViewModel", "SubmitBindingEmailViewModel",
                "BindingPhoneViewModel", "SubmitBindingPhoneViewModel", "BindingPhoneManageViewModel",
                "BindingEmailManageViewModel", "UnBindingPhoneViewModel", "UnBindingEmailViewModel", "ComfirmVM",
                "PrivateCloudRegistVM", "PrivateCloudRegistSucVM", "PrivateCloudForgetPassVM", "ConferenceToolVM",
                "ConferenceEncoderSetViewVM", "LoadingViewVM", "ChangeDisplayNameWindowVm",
                "PastMeetingDetailsWindowViewModel", "DIYComfirmViewModel",
            })
                Assert.NotNull(typeof(ViewModelLocator).GetProperty(name).GetValue(locator));
        }
    }
}
