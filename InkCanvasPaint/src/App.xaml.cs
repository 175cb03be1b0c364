using System.Windows;

using InkCanvasPaint.Views;

namespace InkCanvasPaint
{
    /// <summary>
    /// The screen pen's start: the app runs InkCanvasPaint.exe from its own folder while a screen is
    /// shared, and ends it by process name. The program closes with its window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
