/*
 * View model that adds no state or commands of its own; its three overrides of the base class's
 * setup hooks are empty.
 */
using MToolKit.MVVM.Framework;

namespace NorriNor.ViewModels
{
    public class ConfInputPwdViewModel : BaseViewModel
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
