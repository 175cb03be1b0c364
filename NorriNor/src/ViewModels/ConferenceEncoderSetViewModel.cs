using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    /// <summary>
    /// The hidden encoder settings window of the meeting screen (opened by clicking five times).
    /// </summary>
    public class ConferenceEncoderSetViewModel : BaseViewModel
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
