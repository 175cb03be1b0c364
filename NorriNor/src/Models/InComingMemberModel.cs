/*
 * Bindable holder for the name of an incoming member, raising Name on every assignment.
 */
using MToolKit.MVVM.Framework;

namespace NorriNor.Models
{
    public class InComingMemberModel : ObservableObject
    {
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }
    }
}
