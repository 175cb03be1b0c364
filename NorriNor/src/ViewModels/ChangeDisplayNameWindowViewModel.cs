using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// The window that changes the name shown in a meeting.
    /// </summary>
    public class ChangeDisplayNameWindowViewModel : BaseViewModel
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
