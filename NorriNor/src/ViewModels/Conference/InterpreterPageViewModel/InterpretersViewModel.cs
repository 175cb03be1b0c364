using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels.Conference.InterpreterPageViewModel
{
    /// <summary>
    /// The interpreters' page of the meeting screen, showing at most MemberDisplayLimit members.
    /// </summary>
    public class InterpretersViewModel : BaseViewModel
    {
        public InterpretersViewModel(int memberDisplayLimit)
        {
            MemberDisplayLimit = memberDisplayLimit;
        }

        public int MemberDisplayLimit { get; }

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
