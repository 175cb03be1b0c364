using System.Collections.ObjectModel;

namespace NorriNor.Models
{
    /// <summary>
    /// The root node of the main window's contact tree ("personal address book (n)"): a contact
    /// item whose children are the contacts.
    /// </summary>
    public class BindingContactModel : ContactItemModel
    {
        public BindingContactModel()
        {
            Contactcollection = new ObservableCollection<ContactItemModel>();
        }
    }
}
