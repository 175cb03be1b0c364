using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NorriNor.ViewModels;
using Xunit;

namespace NorriNor.Tests.App
{
    /// <summary>
    /// The container registrations of the start: with them, the container builds every view model
    /// the locator names. Here WPF is absent, so a registration or a view model that needs WPF types
    /// to load is passed over; any other failure, such as a type the container was not told about,
    /// fails the test.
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

        private static bool RunsWithoutWpf(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e) when (NeedsWpf(e))
            {
                return false;
            }
        }

        [Fact]
        public void TheStartRegistrationsLetTheContainerBuildEachViewModelTheLocatorNames()
        {
            int registered = AppStartup.TypeRegistrations.Count(register => RunsWithoutWpf(register));
            Assert.True(registered > 0);

            var locator = new ViewModelLocator();
            int built = 0;
            var getters = typeof(ViewModelLocator).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name.StartsWith("get_")).ToList();
            Assert.True(getters.Count > 60);
            foreach (var getter in getters)
            {
                if (RunsWithoutWpf(() => Assert.NotNull(getter.Invoke(locator, null))))
                    built++;
            }
            Assert.True(built > 0);
        }
    }
}
