using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// The main window's "fake sending" window (OpenFakeSendingViewCommand).
    /// </summary>
    public class FakeSendingViewModel : BaseViewModel
    {
        protected override void InitializedAttribute()
        {
        }

        protected override void InitializedCommand()
        {
        }

        protected override void RegisterLanguageHandle()
        {
        }
    }
}
