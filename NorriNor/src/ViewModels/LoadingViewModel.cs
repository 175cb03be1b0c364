using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// The loading window shown while a screen waits.
    /// </summary>
    public class LoadingViewModel : BaseViewModel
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
