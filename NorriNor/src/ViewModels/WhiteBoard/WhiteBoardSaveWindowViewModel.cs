using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels.WhiteBoard
{
    /// <summary>
    /// Asks whether to save the whiteboard before it closes; IsNeedSnapShot saves a picture of
    /// the shared screen under the drawing as well.
    /// </summary>
    public class WhiteBoardSaveWindowViewModel : BaseViewModel
    {
        public WhiteBoardSaveWindowViewModel(bool isNeedSnapShot)
        {
            IsNeedSnapShot = isNeedSnapShot;
        }

        public bool IsNeedSnapShot { get; }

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
